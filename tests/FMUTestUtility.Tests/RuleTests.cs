/*
 * Checks the rules the jobs rely on without any device: how FileText splits a sign file, how
 * ProtocolHelper unpacks serial and UDP replies, and the device error messages. NewFileText
 * deletes its temp file before the test looks at the result. These tests therefore pass only if
 * FileText reads the whole file in its constructor.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace FMUTestUtility.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: the sign file's layout, the wire protocol and the device's
    /// error messages
    /// </summary>
    public class RuleTests
    {
        private static FileText NewFileText(string text)
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, text);
                return new FileText(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FileText_TakesTheELineAfterTheLast1FElseTheLast1E()
        {
            // "\x1F" + "C" and the like are split so that C# does not take the letters as further
            // hex digits of the escape. The E-line follows the last 0x1F. All text before it,
            // earlier 0x1E and 0x1F included, stays as one data line.
            FileText both = NewFileText("A\x1E" + "B\x1F" + "C\x1F" + "E1");
            Assert.Equal("E1", both.ELine);
            Assert.Equal(new[] { "A\x1E" + "B\x1F" + "C" }, both.DataLines);

            // With no 0x1F at all, the last 0x1E splits the text from the E-line.
            Assert.Equal("E2", NewFileText("A\x1E" + "B\x1E" + "E2").ELine);
        }

        [Fact]
        public void FileText_RefusesAMissingTokenAndAnEmptyELine()
        {
            Assert.Equal("No E-Line Token", Assert.Throws<InvalidDataException>(() => NewFileText("no token")).Message);
            // Empty text before the token is refused with the same message as a missing token.
            Assert.Equal("No E-Line Token", Assert.Throws<InvalidDataException>(() => NewFileText("\x1F" + "E")).Message);
            Assert.Equal("E-Line Empty!", Assert.Throws<InvalidDataException>(() => NewFileText("text\x1F")).Message);
        }

        [Fact]
        public void FileText_CutsTheTextInto800CharacterChunks()
        {
            FileText text = NewFileText(new string('x', 1700) + "\x1F" + "E");
            // 1700 characters give 800 + 800 + 100.
            Assert.Equal(new[] { 800, 800, 100 }, text.DataLines.Select(l => l.Length));
        }

        /// <summary>
        /// Builds STX, the payload, ETX and the two checksum characters; checkSum replaces the
        /// computed sum so a test can make a bad frame.
        /// </summary>
        private static byte[] SerialReply(string payload, string checkSum = null)
        {
            byte[] datas = Encoder.GetBytes(payload, false);
            string sum = checkSum ?? ProtocolHelper.CalcFMCheckSum(datas);
            return new byte[] { 2 }.Concat(datas).Concat(new byte[] { 3 }).Concat(Encoder.GetBytes(sum, false)).ToArray();
        }

        [Fact]
        public void UnPackSerialData_APartialFrameIsMissDataAndABadChecksumError()
        {
            byte[] frame = SerialReply("00/D0/00/00/");
            // One byte short leaves the checksum incomplete, which is MissData rather than an
            // error.
            Assert.Equal(RetCode.MissData, ProtocolHelper.UnPackSerialData(Command.STATUS, frame, frame.Length - 1).Code);
            Assert.Equal(RetCode.Success, ProtocolHelper.UnPackSerialData(Command.STATUS, frame, frame.Length).Code);

            byte[] bad = SerialReply("00/D0/00/00/", "00");
            Assert.Equal(RetCode.Error, ProtocolHelper.UnPackSerialData(Command.STATUS, bad, bad.Length).Code);
        }

        [Fact]
        public void UnPackSerialData_AReplyCodeOtherThan00ThrowsEDeviceWithItsMessage()
        {
            // A reply code other than "00" turns into an EDevice that carries the ReplyCode and
            // its message text.
            byte[] frame = SerialReply("15/D0/00/");
            EDevice ex = Assert.Throws<EDevice>(() => ProtocolHelper.UnPackSerialData(Command.READ_CLOSURE, frame, frame.Length));
            Assert.Equal(ReplyCode.EZNotFound, ex.ReplyCode);
            Assert.Equal("Zclosure not found", ex.Message);
        }

        [Fact]
        public void UnPackSerialData_ALogReportOf15FieldsIsParsed()
        {
            // The date field 131226 is reordered pair by pair to 261213, and the time 1912 is
            // appended. The Z number "10" is padded to four digits and the count "3" to three.
            byte[] frame = SerialReply("00/D0/00/131226/1912/10/10/0/SIG/5/1/0/2/0/3");
            LogReportREP report = Assert.IsType<LogReportREP>(ProtocolHelper.UnPackSerialData(Command.READ_LOG_REPORT, frame, frame.Length));
            Assert.Equal("2612131912", report.DateTime);
            Assert.Equal("0010", report.ZNumber);
            Assert.Equal("003", report.TechInterCount);
        }

        [Fact]
        public void UnPackUDPData_AResetThrowsEReset()
        {
            // A Reset packet for sequence 100 with an empty body must make the unpacker throw
            // EReset, which is what sends UDPPrinter to resync.
            byte[] reset = ProtocolHelper.PackUDPData(HeadState.Reset, 100, new byte[0], 0, 0);
            Assert.Throws<EReset>(() => ProtocolHelper.UnPackUDPData(Command.STATUS, 100, reset, reset.Length));
        }

        [Fact]
        public void DeviceErrorMessages_ReadTheCodeAsTwoHexDigits()
        {
            Assert.Equal("Bad data stream", new EBadDataFields().Message);
            Assert.Equal("Cannot execute with day open", LangHelper.GetString(ReplyCode.EDayOpened));
            Assert.Equal("Wrong number of fields", LangHelper.GetString(ReplyCode.EFieldsCount));
        }
    }
}
