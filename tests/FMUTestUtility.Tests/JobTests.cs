using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace FMUTestUtility.Tests
{
    /// <summary>
    /// Each job of the main window, through the printer classes as FrmMain joins them, against
    /// the device stand-in
    /// </summary>
    public class JobTests : IClassFixture<DeviceFixture>
    {
        private const int TimeOut = DeviceFixture.TimeOut;
        private readonly DeviceFixture device;

        public JobTests(DeviceFixture device)
        {
            this.device = device;
        }

        /// <summary>
        /// Sign files go into the fixture's folder under unique names, so Dispose removes them;
        /// ASCII matches the bytes the expected hashes are computed from.
        /// </summary>
        private FileText NewFileText(string text)
        {
            string path = Path.Combine(device.Folder, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, text, Encoding.ASCII);
            return new FileText(path);
        }

        private SummaryStatusREP SummaryStatus(FMUPrinter printer)
        {
            // The cast throws InvalidCastException if the reply to Z_SIGN_COUNT comes back as any
            // other type.
            return (SummaryStatusREP)printer.SendBuffer(Command.Z_SIGN_COUNT, null, 0, TimeOut);
        }

        [Fact]
        public void SendCommand_GivesTheTypedReply()
        {
            // The test expects the text after the first two fields, its slash included, to come
            // back as the first header item's text.
            byte[] data = Encoder.GetBytes("1/0/HEAD/LINE", false);
            UDPPrinter printer = device.NewUDPPrinter();
            printer.SendBuffer(Command.SetHeader, data, data.Length, TimeOut);

            HeadREP head = Assert.IsType<HeadREP>(printer.SendBuffer(Command.GetHeader, null, 0, TimeOut));
            Assert.Equal("HEAD/LINE", head.Header.Items[0].Text);
        }

        [Fact]
        public void SignFile_OverSerial_SignsTheTextAndELine()
        {
            SerialPrinter printer = new SerialPrinter(device.SerialPort, 115200);
            // The string is split after "\x1F" because C# would otherwise read the following hex
            // letters E into the escape. The expected signature is the uppercase SHA-1 hex of the
            // text with the E-line appended and the token dropped. BitConverter gives "AB-CD-…"
            // and Replace strips the dashes.
            string signature = printer.SignFile(NewFileText("Line one\r\nLine two\r\n\x1F" + "E-LINE"), TimeOut);

            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.ASCII.GetBytes("Line one\r\nLine two\r\nE-LINE"));
                Assert.Equal(BitConverter.ToString(hash).Replace("-", ""), signature);
            }
        }

        [Fact]
        public void Refeed_SignsWithTheRefeedFlag()
        {
            device.NewUDPPrinter().SignFile(NewFileText("Refeed text\x1F" + "E"), TimeOut, true);
            device.AssertPrinted("RECEIPT (REFEED)");
        }

        [Fact]
        public void PrintZReport_ClosesTheDayAndRefusesAnEmptyDayWhenTheCallbackSaysNo()
        {
            UDPPrinter printer = device.NewUDPPrinter();
            // One receipt is signed first so the day has data and the Z with a null callback has
            // something to close.
            printer.SignFile(NewFileText("Z text\x1F" + "E"), TimeOut);
            int lastZ = int.Parse(SummaryStatus(printer).LastZClosureNumber);

            printer.PrintZReport(TimeOut, null);
            SummaryStatusREP after = SummaryStatus(printer);
            // For example, if lastZ was 7, the counter now reads "8" and the day's signature count
            // is back to "0".
            Assert.Equal((lastZ + 1).ToString(), after.LastZClosureNumber);
            Assert.Equal("0", after.DialyNumberOfSignatures);

            // Assert.Throws matches the exact type, so the job must throw a plain Exception, not a
            // subclass; the unchanged counter shows the refused Z wrote nothing.
            Exception ex = Assert.Throws<Exception>(() => printer.PrintZReport(TimeOut, () => false));
            Assert.Equal("Empty Z Data", ex.Message);
            Assert.Equal(after.LastZClosureNumber, SummaryStatus(printer).LastZClosureNumber);
        }

        [Fact]
        public void PrintXReport_PrintsTheDayTotals()
        {
            device.NewUDPPrinter().PrintXReport(TimeOut);
            device.AssertPrinted("X REPORT");
        }

        [Fact]
        public void ReadFM_ByZRangeAndByDateRange_JoinsSeveralFrames()
        {
            UDPPrinter printer = device.NewUDPPrinter();
            // The callback returning true lets each of the ten Zs close an empty day, giving ten
            // consecutive closures from first to first+9.
            int first = int.Parse(SummaryStatus(printer).LastZClosureNumber) + 1;
            for (int i = 0; i < 10; i++)
                printer.PrintZReport(TimeOut, () => true);

            string byZ = printer.ReadFM(first, first + 9, TimeOut);
            string[] lines = byZ.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.True(byZ.Length > 512);
            // Each CRLF line of the joined reply starts with its Z number, so this checks that all
            // ten records arrived, in order, with none repeated.
            Assert.Equal(Enumerable.Range(first, 10).Select(z => z.ToString()), lines.Select(l => l.Split('/')[0]));

            // Today's date range also covers Zs that earlier tests closed, so the Z-range text
            // need only appear inside it.
            string byDate = printer.ReadFM(DateTime.Today, DateTime.Today, TimeOut);
            Assert.Contains(byZ, byDate);
        }

        /// <summary>
        /// A device that sends one fiscal-memory frame and then goes silent
        /// </summary>
        private class SilentAfterOneFramePrinter : FMUPrinter
        {
            /// <summary>
            /// Write discards everything, and Read hands out the one frame and then null on each
            /// later call, so the reader sees the device fall silent after a frame.
            /// </summary>
            private class OneFrameConnector : Connector
            {
                private byte[] frame = Encoder.GetBytes("FM00" + "00000001" + "0004" + "1/Z/", false);

                public override bool Active { get { return true; } }
                public override void Open() { }
                public override void Close() { }
                public override void Write(byte[] buffer, int offset, int count) { }

                public override byte[] Read()
                {
                    byte[] datas = frame;
                    frame = null;
                    return datas;
                }
            }

            public SilentAfterOneFramePrinter()
            {
                Connect = new OneFrameConnector();
            }

            /// <summary>
            /// Every command is answered Success without any I/O, so ReadFM gets past its command
            /// step and goes on to wait for frames.
            /// </summary>
            public override BaseResponse SendBuffer(Command command, byte[] buffer, int count, int timeOut)
            {
                return new BaseResponse { Code = RetCode.Success };
            }
        }

        [Fact]
        public void ReadFM_TimesOutWhenTheDeviceFallsSilentAfterAFrame()
        {
            // The task with a 10 s Wait keeps a hang from blocking the run. Wait wraps the job's
            // exception in an AggregateException, whose inner exception must be TimeoutException.
            Task<string> read = Task.Run(() => new SilentAfterOneFramePrinter().ReadFM(1, 2, 0));
            AggregateException ex = Assert.Throws<AggregateException>(() => read.Wait(10000));
            Assert.IsType<TimeoutException>(ex.InnerException);
        }

        [Fact]
        public void PrintFM_PrintsTheClosuresOfTheRange()
        {
            UDPPrinter printer = device.NewUDPPrinter();
            printer.PrintZReport(TimeOut, () => true);
            string z = SummaryStatus(printer).LastZClosureNumber;

            // "z/z" asks for the range from closure z to closure z, which is one closure.
            byte[] data = Encoder.GetBytes(z + "/" + z, false);
            printer.SendBuffer(Command.PRINT_ZTOZFM, data, data.Length, TimeOut);
            device.AssertPrinted(string.Format("FM PRINT {0} - {0}", z));
            // The printed record begins with the Z number and today's date as ddMMyy.
            device.AssertPrinted(string.Format("[FMU] {0}/{1:ddMMyy}/", z, DateTime.Today));
        }

        [Fact]
        public void ReadFiles_WritesTheFilesOfEachReceiptAndOfTheZ()
        {
            UDPPrinter printer = device.NewUDPPrinter();
            // This first Z closes whatever earlier tests left open, so the Z at the next step
            // holds only this test's receipt, and its null callback is not faced with an empty
            // day.
            printer.PrintZReport(TimeOut, () => true);
            printer.SignFile(NewFileText("Files line\r\nsecond/line\r\n\x1F" + "E-LINE"), TimeOut);
            printer.PrintZReport(TimeOut, null);
            int z = int.Parse(SummaryStatus(printer).LastZClosureNumber);
            string folder = Path.Combine(device.Folder, "files");

            printer.ReadFiles(folder, z, TimeOut);
            string[] files = Directory.GetFiles(folder, "*.txt", SearchOption.AllDirectories);
            // The letter before ".txt" is taken from each name (five characters from the end). The
            // expected files are a to e plus s, and the _a file holds the receipt text without its
            // E-line.
            Assert.Equal(new[] { "a", "b", "c", "d", "e", "s" }, files.Select(f => f.Substring(f.Length - 5, 1)).OrderBy(t => t));
            Assert.Equal("Files line\r\nsecond/line\r\n", File.ReadAllText(files.Single(f => f.EndsWith("_a.txt"))));
        }

        [Fact]
        public void UDPPrinter_SyncsAfterAResetAndTheCommandStillSucceeds()
        {
            UDPPrinter first = device.NewUDPPrinter();
            UDPPrinter second = device.NewUDPPrinter();
            first.ReSync(TimeOut);

            // Each printer's sequence number is unknown to the device after the other's sync.
            Assert.IsType<StatusREP>(second.SendBuffer(Command.STATUS, null, 0, TimeOut));
            Assert.IsType<StatusREP>(first.SendBuffer(Command.STATUS, null, 0, TimeOut));
        }
    }
}
