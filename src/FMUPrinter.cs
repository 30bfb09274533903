/*
 * Drives a fiscal printer over a connection supplied by a subclass. Every device exchange goes
 * through the virtual SendBuffer, which the base class leaves unsupported. The subclass also fills
 * the shared Connect field and may override ConnMode. On top of SendBuffer the class builds
 * multi-step jobs: signing a file's text, printing X and Z reports, setting a fiscal-memory range
 * and then streaming its records with _ReadFM, and downloading a Z closure's files to disk.
 * Signing and report printing share one wait pattern, polling STATUS every 50 ms while the device
 * reports busy, and Retry bounds both the subclass exchange and _ReadFM.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace FMUTestUtility
{
    /// <summary>
    /// 使用指定连接模式操作税控机
    /// </summary>
    public class FMUPrinter
    {
        /// <summary>
        /// 连接模式
        /// </summary>
        protected enum Mode
        {
            /// <summary>
            /// 串口连接
            /// </summary>
            Serial,
            /// <summary>
            /// UDP网络连接
            /// </summary>
            UDP
        }

        /// <summary>
        /// 按对应的连接地址打开连接
        /// </summary>
        protected Connector Connect;
        /// <summary>
        /// Backing field for OnLog; while it is null, WriteLog does nothing, so logging is
        /// optional.
        /// </summary>
        private DelegateLog OnLogger;
        /// <summary>
        /// Backing field for Retry. _ReadFM uses it as the number of consecutive failed read passes
        /// allowed, and SendBuffer overrides may use it as an attempt count.
        /// </summary>
        private byte mRetry;

        /// <summary>
        /// 设备连接模式
        /// </summary>
        protected virtual Mode ConnMode
        {
            // The base reports Serial. ReadFiles casts this object to UDPPrinter when the value is
            // UDP, so only that type should return UDP.
            get { return Mode.Serial; }
        }

        /// <summary>
        /// 日志记录委托事件
        /// </summary>
        public DelegateLog OnLog
        {
            get { return OnLogger; }
            set { OnLogger = value; }
        }

        /// <summary>
        /// 通讯失败重试次数
        /// </summary>
        public byte Retry
        {
            get { return mRetry; }
            set { mRetry = value; }
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="error">true，错误信息。 false，普通信息</param>
        /// <param name="text">要写入的内容</param>
        protected void WriteLog(bool error, string text)
        {
            // Checked on each call because the delegate can be replaced or cleared at any time
            // through OnLog.
            if (OnLogger != null)
                OnLogger(error, text);
        }

        /// <summary>
        /// 初始化使用指定连接模式税控机
        /// </summary>
        public FMUPrinter()
        {
            // With Retry set to 0, _ReadFM would throw TimeoutException before reading anything.
            Retry = 3;
        }

        /// <summary>
        /// 破坏连接
        /// </summary>
        protected virtual void DoBeforeAbortSign()
        {
        }

        /// <summary>
        /// 发送数据到打印机
        /// </summary>
        /// <param name="command">控制命令</param>
        /// <param name="buffer">传输的数据</param>
        /// <param name="count">数据长度</param>
        /// <param name="timeOut">读取超时</param>
        /// <returns>打印机返回的应答对象</returns>
        public virtual BaseResponse SendBuffer(Command command, byte[] buffer, int count, int timeOut)
        {
            // Every operation in this class reaches the device through this method, so a subclass
            // must override it; the base only throws.
            throw new NotSupportedException();
        }


        /// <summary>
        /// 从指定打印机中读取Fiscal Memory的数据
        /// </summary>
        /// <param name="timeOut">读取超时</param>
        /// <returns>返回Fiscal Memory中的数据</returns>
        protected virtual string _ReadFM(int timeOut)
        {
            byte[] datas;
            StringBuilder sbAll = new StringBuilder();
            List<byte> listSector = new List<byte>();

            bool flag;
            string sCode = "";
            // sSegment holds the identifier of the last complete frame, and sSegmentLast holds the
            // last one whose text was appended; both survive across retry passes.
            string sSegment = "";
            string sSegmentLast = "";
            int nLen = 0;
            int iRetry = 0;

            // iRetry counts consecutive passes without a complete frame, and a complete frame
            // resets it to 0. So with Retry 3, the read ends with TimeoutException only after
            // three failed passes in a row.
            while (iRetry++ < Retry)
            {
                listSector.Clear();
                flag = false;
                // One pass is up to 50 reads. Empty reads still use up an iteration, so a pass
                // gives up after 50 attempts even if part of a frame arrived.
                for (int iRecv = 0; iRecv < 50; iRecv++)
                {
                    datas = Connect.Read(timeOut, 50);
                    if (datas == null || datas.Length == 0)
                        continue;

                    #region 显示收到的数据
                    WriteLog(false, string.Format("[{0} Recv]{1}", DateTime.Now.ToString("HH:mm:ss"), Encoder.BufferToHex(datas, 0, datas.Length)));
                    #endregion

                    listSector.AddRange(datas);
                    // A frame starts with a 16-character header, and its length field can only be
                    // read once all 16 bytes are buffered.
                    if (listSector.Count < 16)
                        continue;

                    sCode = Encoder.GetString(listSector.ToArray(), false);
                    // Characters 12 to 15 hold the payload length as decimal text, and int.Parse
                    // throws FormatException on anything else. Example: a header ending in 0010
                    // gives nLen 10, and the frame is complete once 26 bytes are buffered.
                    nLen = int.Parse(sCode.Substring(12, 4));

                    if (listSector.Count >= nLen + 16)
                    {
                        flag = true;
                        break;
                    }
                }

                if (flag)
                {
                    // Characters 4 to 11 identify the segment; the acknowledgement echoes this
                    // identifier back.
                    sSegment = sCode.Substring(4, 8);
                    // A frame whose identifier matches the previous one repeats the segment
                    // already stored. Its text is not appended again, but it is still acknowledged
                    // below.
                    if (sSegment != sSegmentLast)
                    {
                        //读取到的最新文本
                        if (nLen > 0)
                            sbAll.Append(sCode.Substring(16, nLen));

                        //保存段标识以免重复添加到总量
                        sSegmentLast = sSegment;
                    }

                    // The acknowledgement is the letter B, then the checksum of the segment
                    // identifier, then the identifier itself.
                    datas = Encoder.GetBytes(string.Format("B{0}{1}", ProtocolHelper.CalcFMCheckSum(Encoder.GetBytes(sSegment, false)), sSegment), false);
                    Connect.Write(datas, 0, datas.Length);

                    //FM结束标识, 退出FM数读取
                    if (nLen == 0)
                        return sbAll.ToString();


                    #region 显示发送的数据
                    WriteLog(false, string.Format("[{0} SEND]{1}", DateTime.Now.ToString("HH:mm:ss"), Encoder.BufferToHex(datas, 0, datas.Length)));
                    #endregion

                    iRetry = 0;
                }
                else if (!string.IsNullOrEmpty(sSegment))
                {
                    // After a failed pass, the acknowledgement for the last complete segment is
                    // sent again so the device resends. Before the first complete frame there is
                    // no segment, and the code just reads again.
                    datas = Encoder.GetBytes(string.Format("B{0}{1}", ProtocolHelper.CalcFMCheckSum(Encoder.GetBytes(sSegment, false)), sSegment), false);

                    #region 显示发送的数据
                    WriteLog(false, string.Format("[{0} SEND]{1}", DateTime.Now.ToString("HH:mm:ss"), Encoder.BufferToHex(datas, 0, datas.Length)));
                    #endregion

                    Connect.Write(datas, 0, datas.Length);
                }
            }

            // Reached only when Retry consecutive passes fail; any text gathered so far is
            // discarded.
            throw new TimeoutException();
        }

        /// <summary>
        /// 从指定打印机中读取Fiscal Memory的数据
        /// </summary>
        /// <param name="fromDate">开始日期</param>
        /// <param name="toDate">结束日期</param>
        /// <param name="timeOut">读取超时</param>
        /// <returns>返回Fiscal Memory中的数据</returns>
        public virtual string ReadFM(DateTime fromDate, DateTime toDate, int timeOut)
        {
            // The range is two ddMMyy values joined by a slash. The device must accept it with
            // Success before _ReadFM reads the records; any other code throws a generic exception.
            byte[] datas = Encoder.GetBytes(string.Format("{0}/{1}", fromDate.ToString("ddMMyy"), toDate.ToString("ddMMyy")), false);
            BaseResponse response = SendBuffer(Command.READ_DTODFM, datas, datas.Length, timeOut);

            if (response.Code != RetCode.Success)
                throw new Exception("Set Range Error");

            return _ReadFM(timeOut);
        }

        /// <summary>
        /// 从指定打印机中读取Fiscal Memory的数据
        /// </summary>
        /// <param name="fromZ">开始Z</param>
        /// <param name="toZ">结束Z</param>
        /// <param name="timeOut">读取超时</param>
        /// <returns>返回Fiscal Memory中的数据</returns>
        public virtual string ReadFM(int fromZ, int toZ, int timeOut)
        {
            // Z numbers are sent as plain decimal text, for example 5/12 for closures 5 through
            // 12.
            byte[] datas = Encoder.GetBytes(string.Format("{0}/{1}", fromZ, toZ), false);
            BaseResponse response = SendBuffer(Command.READ_ZTOZFM, datas, datas.Length, timeOut);

            if (response.Code != RetCode.Success)
                throw new Exception("Set Range Error");

            return _ReadFM(timeOut);
        }

        /// <summary>
        /// 向指定的打印机发送文件正文, 并签名
        /// </summary>
        /// <param name="fileText"></param>
        /// <param name="timeOut"></param>
        /// <returns>返回签名</returns>
        public virtual string SignFile(FileText fileText, int timeOut, bool refeed = false)
        {
            // If a previous signing was left open on the device, it is aborted first so SIGN_START
            // can begin a new one. This check and SIGN_START run before the try block, so their
            // failures skip the abort path.
            StatusREP statusRep = (StatusREP)SendBuffer(Command.STATUS, null, 0, timeOut);
            //开始签名, 查询设备是否未完成签名等待中
            if (statusRep.Signing)
                SendBuffer(Command.SIGN_ABORT, null, 0, timeOut);

            // The single data byte is the character 1 when refeed is requested and 0 otherwise.
            SignBeginingREP signBeginRep = (SignBeginingREP)SendBuffer(Command.SIGN_START, new byte[] {(byte)(refeed ? '1':'0')}, 1, timeOut);
            try
            {
                byte[] buffer;
                //发送签名数据
                foreach (string str in fileText.DataLines)
                {
                    // Each data line is sent as its own SIGN_TEXTBLOCK exchange, in list order.
                    buffer = Encoder.GetBytes(str, true);
                    //接收签完消息
                    SendBuffer(Command.SIGN_TEXTBLOCK, buffer, buffer.Length, timeOut);
                }

                SendBuffer(Command.Z_SIGN_COUNT, null, 0, timeOut);

                //发送正文结尾, 返回签名.
                buffer = Encoder.GetBytes(fileText.ELine, false);
                SignatureREP signRep = (SignatureREP)SendBuffer(Command.SIGN_END, buffer, buffer.Length, timeOut);
                // Bit 0 of the status code means the device is still printing. STATUS is then
                // polled every 50 ms until DeviceBusy clears, with no upper limit on the wait.
                bool IsPrinting = (signRep.StatusCode & 1) == 1;

                while (IsPrinting)
                {
                    IsPrinting = ((StatusREP)SendBuffer(Command.STATUS, null, 0, timeOut)).DeviceBusy;
                    Thread.Sleep(50);
                }

                return signRep.Signature;
            }
            catch (Exception ex)
            {
                // On any failure the subclass hook runs first, then SIGN_ABORT closes the open
                // signing. The caller receives a new Exception carrying only the original message.
                DoBeforeAbortSign();

                //中断交易
                SendBuffer(Command.SIGN_ABORT, null, 0, timeOut);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 对指定的打印机执行Z报表打印
        /// </summary>
        /// <param name="timeOut">读取超时</param>
        /// <returns>返回本次Z报表打印个数</returns>
        public virtual BaseResponse PrintZReport(int timeOut, DelegateOnPrintZero delegateOnPrintZero)
        {
            // Sync Time
            SendBuffer(Command.GetDateTime, null, 0, timeOut);

            // The daily signature count comes back as text and is parsed with int.Parse.
            SummaryStatusREP SumStatus = (SummaryStatusREP)SendBuffer(Command.Z_SIGN_COUNT, null, 0, timeOut);
            bool signatureIsZero = false;

            // With no signatures, the Z report goes ahead only if the callback exists and returns
            // true. Otherwise the method throws before anything is printed.
            if (int.Parse(SumStatus.DialyNumberOfSignatures) == 0)
            {
                if (delegateOnPrintZero == null || !delegateOnPrintZero())
                    throw new Exception("Empty Z Data");

                signatureIsZero = true;
            }

            //结束当前签名正文
            if (!signatureIsZero) SendBuffer(Command.TRANSACTION_EXIT, new[] { (byte)('0') }, 1, timeOut);

            // The first argument field selects the report: 2 here for Z, 1 in PrintXReport for X.
            // TRANSACTION_EXIT is sent before it only when there are signatures to close.
            BaseResponse response = SendBuffer(Command.XZREPORT, new[] { (byte)'2', (byte)'/', (byte)'0' }, 3, timeOut);

            //查询打印是否完成
            bool IsPrinting = (response.StatusCode & 1) == 1;
            // Same unbounded busy wait as in SignFile.
            while (IsPrinting)
            {
                IsPrinting = ((StatusREP)SendBuffer(Command.STATUS, null, 0, timeOut)).DeviceBusy;
                Thread.Sleep(50);
            }

            // Z_RESET is sent only after printing finishes, and its reply is what the caller
            // receives.
            return SendBuffer(Command.Z_RESET, new[] { (byte)'0' }, 1, timeOut);
        }

        /// <summary>
        /// 对指定的打印机执行X报表打印
        /// </summary>
        /// <param name="timeOut">读取超时</param>
        public virtual void PrintXReport(int timeOut)
        {
            // Unlike PrintZReport, this method does no time sync, empty-day check or reset.
            SendBuffer(Command.Z_SIGN_COUNT, null, 0, timeOut);
            BaseResponse response = SendBuffer(Command.XZREPORT, new[] { (byte)'1', (byte)'/', (byte)'0' }, 3, timeOut);

            //查询打印是否完成
            bool IsPrinting = (response.StatusCode & 1) == 1;
            while (IsPrinting)
            {
                IsPrinting = ((StatusREP)SendBuffer(Command.STATUS, null, 0, timeOut)).DeviceBusy;
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// 从指定打印机中读取指定的文件
        /// </summary>
        /// <param name="fullSaveFilePrefix">保存文件的完整路径+文件名（不含扩展名）</param>
        /// <param name="fileType">要读取的文件类型</param>
        /// <param name="zClosure">对应文件所属的Z</param>
        /// <param name="timeOut">读取超时</param>
        public virtual void ReadFile(string fullSaveFilePrefix, FileType fileType, int zClosure, int receiptNum, int timeOut)
        {
            byte[] datas;
            bool flagFileExists = false;
            // For D, C and S files the receipt field is left empty in the request, so receiptNum
            // is ignored.
            bool flagIsDtype = fileType == FileType.D || fileType == FileType.C || fileType == FileType.S;
            // The file name is the prefix, an underscore and the type letter, for example
            // prefix_A.txt. FileMode.Create overwrites any existing file.
            string filePath = string.Format("{0}_{1}.txt", fullSaveFilePrefix, (char)fileType);
            string[] datasResponse;

            using (FileStream stream = new FileStream(filePath, FileMode.Create))
            {
                for (int iLine = 0; iLine < 9999; iLine++)
                {
                    datas = Encoder.GetBytes(string.Format("{0}/{1}/{2}/{3}", zClosure, flagIsDtype ? "" : receiptNum.ToString(), (char)fileType, iLine), false);
                    datasResponse = SendBuffer(Command.Read_File_Text, datas, datas.Length, timeOut).Datas;
                    // A reply with fewer than four fields ends the file.
                    if (datasResponse.Length < 4)
                    {
                        break;
                    }

                    // The text lies between the first three fields and the last one and is
                    // rejoined with slashes; with 6 fields, fields 3 and 4 are joined. Exactly
                    // four fields give an empty string, which also ends the file.
                    string memoData = string.Join("/", datasResponse, 3, datasResponse.Length - 4);
                    if (string.IsNullOrEmpty(memoData))
                    {
                        break;
                    }

                    datas = Encoder.GetBytes(memoData, false);
                    stream.Write(datas, 0, datas.Length);
                }

                // Read inside the using block, while the stream is still open.
                flagFileExists = stream.Length > 0;
            }

            // When no line was written, the created file is deleted.
            if (!flagFileExists)
                File.Delete(filePath);
        }

        /// <summary>
        /// 从指定打印机中读取日终报表及其所有交易流水到指定目录
        /// </summary>
        /// <param name="saveFolder">本地保存文件的目录</param>
        /// <param name="ZClosure">读取指定Z关账的日终报表</param>
        /// <param name="timeOut">读取超时</param>
        public virtual void ReadFiles(string saveFolder, int ZClosure, int timeOut)
        {
            if (string.IsNullOrEmpty(saveFolder))
                throw new ArgumentNullException("SaveFolder");

            // A UDP connection is resynchronised first. The cast throws InvalidCastException if
            // ConnMode reports UDP on any other type.
            if (ConnMode == Mode.UDP)
                ((UDPPrinter)this).ReSync(timeOut);

            byte[] datas = Encoder.GetBytes(ZClosure.ToString(), false);

            // The closure reply supplies the receipt count, device serial, sign date and sign time
            // used for all paths below.
            SignatureREP signRep = (SignatureREP)SendBuffer(Command.READ_CLOSURE, datas, datas.Length, timeOut);
            // Zero receipts skips the per-receipt loop, but the C, D and S files are still read.
            // SignDate is taken as ddMMyy: characters 4-5, 2-3 and 0-1 are reordered behind a 20
            // prefix, giving the folder serial/20yyMMdd.
            int receiptCount = int.Parse(signRep.DailySignNumber);

            //本次读取的结果统计集合
            saveFolder = Path.Combine(saveFolder, signRep.DeviceSN, string.Format("20{0}{1}{2}", signRep.SignDate.Substring(4, 2), signRep.SignDate.Substring(2, 2), signRep.SignDate.Substring(0, 2)));

            //创建这次读取存放文件的目录
            Directory.CreateDirectory(saveFolder);

            //取出交易流水号存放在日终报表目录下
            string ReceiptFilePrefix = Path.Combine(saveFolder, string.Format("{0}{1}{2}{3}{4}", signRep.DeviceSN, signRep.SignDate.Substring(4, 2), signRep.SignDate.Substring(2, 2), signRep.SignDate.Substring(0, 2), ZClosure.ToString("D4")));
            // ReceiptFilePrefix has the form serial+yyMMdd+Z; ClosureFilePrefix adds HHmm after the
            // Z, in the form serial+Z+yyMMdd+HHmm.
            string ClosureFilePrefix = Path.Combine(saveFolder, string.Format("{0}{1}{2}{3}{4}{5}", signRep.DeviceSN, ZClosure.ToString("D4"), signRep.SignDate.Substring(4, 2), signRep.SignDate.Substring(2, 2), signRep.SignDate.Substring(0, 2), signRep.SignTime.Substring(0, 4)));

            string FileName;
            // Receipts are numbered from 1 and get a four-digit suffix, so Z 7 receipt 2 ends the
            // name in 00070002. Each receipt's A, B and E files are read in that order.
            for (int iReceiptNum = 1; iReceiptNum <= receiptCount; iReceiptNum++)
            {
                FileName = string.Format("{0}{1:D4}", ReceiptFilePrefix, iReceiptNum);
                WriteLog(false, string.Format("[{0}]Read FileA({1}-{2})", DateTime.Now.ToString("HH:mm:ss"), ZClosure, iReceiptNum));
                ReadFile(FileName, FileType.A, ZClosure, iReceiptNum, timeOut);

                WriteLog(false, string.Format("[{0}]Read FileB({1}-{2})", DateTime.Now.ToString("HH:mm:ss"), ZClosure, iReceiptNum));
                ReadFile(FileName, FileType.B, ZClosure, iReceiptNum, timeOut);

                WriteLog(false, string.Format("[{0}]Read FileE({1}-{2})", DateTime.Now.ToString("HH:mm:ss"), ZClosure, iReceiptNum));
                ReadFile(FileName, FileType.E, ZClosure, iReceiptNum, timeOut);
            }
            
            //下载C类型数据
            WriteLog(false, string.Format("[{0}]Read FileC({1})", DateTime.Now.ToString("HH:mm:ss"), ZClosure));
            // Closure-level files pass receipt 0, which ReadFile ignores for these types.
            ReadFile(ClosureFilePrefix, FileType.C, ZClosure, 0, timeOut);

            //下载D类型数据
            WriteLog(false, string.Format("[{0}]Read FileD({1})", DateTime.Now.ToString("HH:mm:ss"), ZClosure));
            ReadFile(ClosureFilePrefix, FileType.D, ZClosure, 0, timeOut);

            //下载S类型数据
            WriteLog(false, string.Format("[{0}]Read FileS({1})", DateTime.Now.ToString("HH:mm:ss"), ZClosure));
            ReadFile(ClosureFilePrefix, FileType.S, ZClosure, 0, timeOut);
        }
    }
}
