// Stand-in for the fiscal signature device (FMU) that these machines lack: it keeps the device's
// state and carries out the commands of shared/PROTOCOL.md. What the device prints goes to the
// standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace FMUDevice
{
    /// <summary>
    /// A reply code other than 00
    /// </summary>
    class DeviceError : Exception
    {
        public string Code { get; private set; }

        public DeviceError(string code)
        {
            Code = code;
        }
    }

    /// <summary>
    /// One signed receipt
    /// </summary>
    class Receipt
    {
        public int Daily;
        public int Progressive;
        public DateTime Time;
        public string Text;
        public string ELine;
        public string Signature;
        public string ESign;
    }

    /// <summary>
    /// One Z closure with the receipts of its day
    /// </summary>
    class Closure
    {
        public int Number;
        public int Progressive;
        public DateTime Time;
        public List<Receipt> Receipts;
        public string Signature;
        public string[] Header;
    }

    /// <summary>
    /// The device's state and its commands. Text is kept one char a byte (Latin-1), as it travels.
    /// </summary>
    class Device
    {
        public static readonly Encoding Bytes = Encoding.GetEncoding(28591);
        const int HeaderLimit = 100;
        const int DailyLimit = 1000;
        const int FrameLimit = 512;

        readonly object sync = new object();
        readonly string serialNumber = "FMU0000001";
        readonly string[] headerFonts = Enumerable.Repeat("0", 8).ToArray();
        readonly string[] headerTexts = Enumerable.Repeat("", 8).ToArray();
        readonly List<Receipt> day = new List<Receipt>();
        readonly List<Closure> closures = new List<Closure>();
        TimeSpan clockOffset = TimeSpan.Zero;
        int headerWritten;
        int lastZ;
        int progressive;
        StringBuilder block;
        bool refeed;
        int blockCount;
        Receipt lastReceipt;
        bool busy;
        bool zCleared;

        DateTime Now
        {
            get { return DateTime.Now + clockOffset; }
        }

        /// <summary>
        /// Carries out a request body and gives the reply payload; frames is set to the
        /// fiscal-memory stream that follows the reply, if any.
        /// </summary>
        public string Execute(string body, out List<string> frames)
        {
            frames = null;
            lock (sync)
            {
                char cmd = body.Length > 0 ? body[0] : '\0';
                string data = body.Length > 2 ? body.Substring(2) : "";
                string[] args = "@*&}c7".IndexOf(cmd) >= 0 ? new[] { data } : data.Split('/');
                string fields;
                try
                {
                    fields = Run(cmd, data, args, ref frames);
                }
                catch (DeviceError e)
                {
                    frames = null;
                    return string.Format("{0}/{1}/{2}/", e.Code, Status1(), Status2());
                }
                catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
                {
                    frames = null;
                    return string.Format("05/{0}/{1}/", Status1(), Status2());
                }
                catch (IndexOutOfRangeException)
                {
                    frames = null;
                    return string.Format("01/{0}/{1}/", Status1(), Status2());
                }
                string reply = string.Format("00/{0}/{1}/{2}", Status1(), Status2(), fields);
                if (cmd == '?')
                    busy = false;
                return reply;
            }
        }

        string Status1()
        {
            return (0x10 | 0x40 | 0x80 | (busy ? 0x01 : 0)).ToString("X2");
        }

        string Status2()
        {
            return ((day.Count > 0 ? 0x02 : 0) | (block != null ? 0x04 : 0)).ToString("X2");
        }

        /// <summary>
        /// Each value followed by '/'
        /// </summary>
        static string F(params object[] values)
        {
            return string.Concat(values.Select(v => v + "/"));
        }

        string Run(char cmd, string data, string[] args, ref List<string> frames)
        {
            switch (cmd)
            {
                case '?':
                    return F(zCleared ? "80" : "00");
                case 'a':
                    return F(serialNumber, "0");
                case 'v':
                    return F("FMU-STANDIN", "1.00");
                case 'h':
                    {
                        List<object> values = new List<object>();
                        for (int i = 0; i < 8; i++)
                        {
                            values.Add(headerFonts[i]);
                            values.Add(headerTexts[i].Replace('/', '\u0080'));
                        }
                        values.Add(headerWritten);
                        values.Add(HeaderLimit - headerWritten);
                        return F(values.ToArray());
                    }
                case 'H':
                    {
                        int line = int.Parse(args[0]);
                        string font = args[1];
                        string text = string.Join("/", args, 2, args.Length - 2);
                        if (line < 1 || line > 8)
                            throw new DeviceError("05");
                        if (headerWritten >= HeaderLimit)
                            throw new DeviceError("0F");
                        headerFonts[line - 1] = font;
                        headerTexts[line - 1] = text;
                        headerWritten++;
                        return F();
                    }
                case 't':
                    return F(Now.ToString("ddMMyy"), Now.ToString("HHmmss"));
                case 'T':
                case 'W':
                case 'D':
                    {
                        DateTime time;
                        if (args.Length < 2 || !DateTime.TryParseExact(args[0] + args[1], "ddMMyyHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                            throw new DeviceError("0C");
                        clockOffset = time - DateTime.Now;
                        return F();
                    }
                case '7':
                    Print("DISPLAY " + data);
                    return F();
                case 'F':
                case 'X':
                    return F();
                case '{':
                    if (block != null)
                        throw new DeviceError("10");
                    if (args[0] != "0" && args[0] != "1")
                        throw new DeviceError("05");
                    block = new StringBuilder();
                    refeed = args[0] == "1";
                    blockCount = 0;
                    return F(progressive + 1, day.Count + 1, Now.ToString("ddMMyy"), Now.ToString("HHmm"), serialNumber, lastZ + 1);
                case '@':
                case '*':
                case '&':
                    if (block == null)
                        throw new DeviceError("11");
                    block.Append(cmd == '&' ? Bytes.GetString(Convert.FromBase64String(data)) : data);
                    blockCount++;
                    return F();
                case '}':
                    return SignEnd(data);
                case '^':
                case 'E':
                    block = null;
                    return F();
                case 'Z':
                    return F(lastZ, progressive, day.Count, block == null ? 0 : blockCount, DailyLimit - day.Count);
                case 'x':
                    if (args[0] == "1")
                        PrintXReport();
                    else if (args[0] == "2")
                        CloseZ();
                    else
                        throw new DeviceError("05");
                    busy = true;
                    return F();
                case 'r':
                    day.Clear();
                    zCleared = true;
                    return F();
                case 'R':
                    {
                        Closure closure = FindClosure(args[0]);
                        return F(closure.Progressive, closure.Receipts.Count, closure.Time.ToString("ddMMyy"), closure.Time.ToString("HHmm"), closure.Signature, "-", serialNumber, closure.Number + 1);
                    }
                case 'M':
                    {
                        Closure closure = FindClosure(args[0]);
                        List<string> lines = FileLines(closure, args[1], args[2]);
                        int line = int.Parse(args[3]);
                        return F(line < lines.Count ? lines[line] : "");
                    }
                case 'n':
                case 'm':
                    frames = Frames(string.Concat(SelectClosures(cmd == 'n', args).Select(FMLine)));
                    return F();
                case 'z':
                case 'f':
                    {
                        List<Closure> selected = SelectClosures(cmd == 'z', args);
                        Print(string.Format("FM PRINT {0} - {1}", args[0], args[1]));
                        foreach (Closure closure in selected)
                            Print(FMLine(closure).TrimEnd());
                        busy = true;
                        return F();
                    }
                case 'p':
                    PrintZReport(FindClosure(args[0]), "Z REPORT (COPY)");
                    busy = true;
                    return F();
                case 'c':
                    return F(Sha1(serialNumber + data).Substring(0, 8));
                case 'Q':
                    return F(Now.ToString("ddMMyy"), Now.ToString("HHmm"), lastZ, closures.Count, "0",
                        closures.Count > 0 ? closures[closures.Count - 1].Signature : "", progressive, 0, 0, headerWritten, "0", 0);
                case '$':
                    if (lastReceipt == null)
                        throw new DeviceError("1F");
                    return SignFields(lastReceipt);
                default:
                    throw new DeviceError("06");
            }
        }

        /// <summary>
        /// Signs the open block with its E-line and prints the receipt
        /// </summary>
        string SignEnd(string eLine)
        {
            if (block == null)
                throw new DeviceError("11");
            if (block.Length == 0)
                throw new DeviceError("1E");
            Receipt receipt = new Receipt
            {
                Daily = day.Count + 1,
                Progressive = ++progressive,
                Time = Now,
                Text = block.ToString(),
                ELine = eLine,
            };
            receipt.Signature = Sha1(receipt.Text + receipt.ELine);
            receipt.ESign = Sha1(receipt.ELine);
            day.Add(receipt);
            lastReceipt = receipt;
            block = null;
            zCleared = false;
            busy = true;

            Print(refeed ? "---- RECEIPT (REFEED) ----" : "---- RECEIPT ----");
            foreach (string line in headerTexts.Where(t => t.Length > 0))
                Print(line);
            foreach (string line in ToLines(receipt.Text).Concat(ToLines(receipt.ELine)))
                Print(line.TrimEnd('\r', '\n'));
            Print(string.Format("No {0}/{1}  {2:dd/MM/yy HH:mm}  {3}", receipt.Daily, receipt.Progressive, receipt.Time, serialNumber));
            Print("SIGNATURE " + receipt.Signature);
            return SignFields(receipt);
        }

        string SignFields(Receipt receipt)
        {
            return F(receipt.Progressive, receipt.Daily, receipt.Time.ToString("ddMMyy"), receipt.Time.ToString("HHmm"), receipt.Signature, receipt.ESign, serialNumber, lastZ + 1);
        }

        void PrintXReport()
        {
            Print("---- X REPORT ----");
            Print(string.Format("{0:dd/MM/yy HH:mm}  {1}", Now, serialNumber));
            Print(string.Format("Z {0:D4}  receipts {1}  total signatures {2}", lastZ + 1, day.Count, progressive));
        }

        /// <summary>
        /// Closes Z last Z + 1 over the day's receipts and prints its report
        /// </summary>
        void CloseZ()
        {
            if (block != null)
                throw new DeviceError("10");
            Closure closure = new Closure
            {
                Number = ++lastZ,
                Progressive = progressive,
                Time = Now,
                Receipts = day.ToList(),
                Header = headerTexts.ToArray(),
            };
            closure.Signature = Sha1(string.Concat(closure.Receipts.Select(r => r.Signature)));
            closures.Add(closure);
            PrintZReport(closure, "Z REPORT");
        }

        void PrintZReport(Closure closure, string title)
        {
            Print(string.Format("---- {0} ----", title));
            Print(string.Format("Z {0:D4}  {1:dd/MM/yy HH:mm}  {2}", closure.Number, closure.Time, serialNumber));
            Print(string.Format("receipts {0}  total signatures {1}", closure.Receipts.Count, closure.Progressive));
            Print("Z SIGNATURE " + closure.Signature);
        }

        Closure FindClosure(string z)
        {
            int number = int.Parse(z);
            Closure closure = closures.FirstOrDefault(c => c.Number == number);
            if (closure == null)
                throw new DeviceError("15");
            return closure;
        }

        /// <summary>
        /// The closures in a Z range or a ddMMyy date range; none is 0D
        /// </summary>
        List<Closure> SelectClosures(bool byZ, string[] args)
        {
            List<Closure> selected;
            if (byZ)
            {
                int from = int.Parse(args[0]), to = int.Parse(args[1]);
                selected = closures.Where(c => c.Number >= from && c.Number <= to).ToList();
            }
            else
            {
                DateTime from = DateTime.ParseExact(args[0], "ddMMyy", CultureInfo.InvariantCulture);
                DateTime to = DateTime.ParseExact(args[1], "ddMMyy", CultureInfo.InvariantCulture);
                selected = closures.Where(c => c.Time.Date >= from && c.Time.Date <= to).ToList();
            }
            if (selected.Count == 0)
                throw new DeviceError("0D");
            return selected;
        }

        static string FMLine(Closure closure)
        {
            return string.Format("{0}/{1:ddMMyy}/{1:HHmm}/{2}/{3}\r\n", closure.Number, closure.Time, closure.Receipts.Count, closure.Signature);
        }

        /// <summary>
        /// The stream frames of a payload: FM00, segment id, length, at most 512 bytes; the last
        /// frame is empty
        /// </summary>
        static List<string> Frames(string payload)
        {
            List<string> frames = new List<string>();
            for (int offset = 0; offset < payload.Length; offset += FrameLimit)
            {
                string part = payload.Substring(offset, Math.Min(FrameLimit, payload.Length - offset));
                frames.Add(string.Format("FM00{0:D8}{1:D4}{2}", frames.Count + 1, part.Length, part));
            }
            frames.Add(string.Format("FM00{0:D8}0000", frames.Count + 1));
            return frames;
        }

        /// <summary>
        /// The lines of a file of a closure, each with its CR LF
        /// </summary>
        List<string> FileLines(Closure closure, string receiptNumber, string type)
        {
            if (type == "c")
                return closure.Header.Select(t => t + "\r\n").ToList();
            if (type == "d")
            {
                List<string> lines = closure.Receipts.Select(r => string.Format("{0} {1:ddMMyyHHmm} {2}\r\n", r.Daily, r.Time, r.Signature)).ToList();
                lines.Add(string.Format("Z {0:D4} {1}\r\n", closure.Number, closure.Signature));
                return lines;
            }
            if (type == "s")
                return new List<string> { string.Format("{0:D4} {1:ddMMyyHHmm} {2} {3}\r\n", closure.Number, closure.Time, closure.Receipts.Count, closure.Signature) };

            int daily;
            Receipt receipt = int.TryParse(receiptNumber, out daily) ? closure.Receipts.FirstOrDefault(r => r.Daily == daily) : null;
            if (receipt == null)
                return new List<string>();
            if (type == "a")
                return ToLines(receipt.Text);
            if (type == "b")
                return ToLines(receipt.ELine);
            if (type == "e")
                return new List<string> { string.Format("{0} {1} {2} {3:ddMMyyHHmm} {4}\r\n", receipt.Signature, receipt.Daily, receipt.Progressive, receipt.Time, serialNumber) };
            return new List<string>();
        }

        /// <summary>
        /// Text cut after each line feed; a last line without one gets CR LF
        /// </summary>
        static List<string> ToLines(string text)
        {
            List<string> lines = new List<string>();
            int start = 0;
            while (start < text.Length)
            {
                int end = text.IndexOf('\n', start);
                if (end < 0)
                {
                    lines.Add(text.Substring(start) + "\r\n");
                    break;
                }
                lines.Add(text.Substring(start, end + 1 - start));
                start = end + 1;
            }
            return lines;
        }

        static string Sha1(string text)
        {
            using (SHA1 sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(Bytes.GetBytes(text))).Replace("-", "");
        }

        static readonly object printLock = new object();

        /// <summary>
        /// What the device prints, on the standard output
        /// </summary>
        public static void Print(string line)
        {
            lock (printLock)
                Console.WriteLine("[FMU] " + line);
        }
    }
}
