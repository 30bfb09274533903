/*
 * Sends commands to the device over UDP, tagging each packet with the sequence number FSN.
 * SendBuffer builds the payload, packs it through ProtocolHelper, and retries up to Retry times.
 * Within an attempt it keeps appending reply fragments until the accumulated bytes parse. Each
 * successful reply advances FSN. A reset from the device restarts the numbering at 100 through a
 * Sync, and SignFile resynchronises before every signing.
 */
using System;
using System.Text;
using System.IO;

namespace FMUTestUtility {
    public class UDPPrinter : FMUPrinter {

        private int fsn = 100;

        /// <summary>
        /// All reads and writes take lock(this), and so do the increments in SendBuffer and
        /// DoBeforeAbortSign.
        /// </summary>
        protected int FSN {
            get {
                lock (this) {
                    return fsn;
                }
            }
            set {
                lock (this) {
                    fsn = value;
                }
            }
        }


        protected override Mode ConnMode {
            get {
                return Mode.UDP;
            }
        }

        public UDPPrinter(string remoteHost, int remotePort) {
            Connect = new UDPConnector(remoteHost, remotePort);
        }

        /// <summary>
        /// Advances the sequence number with no packet sent, so the next packet after an abort
        /// carries a new FSN.
        /// </summary>
        protected override void DoBeforeAbortSign() {
            lock (this) {
                fsn++;
            }
        }

        /// <summary>
        /// Active and Sync send the buffer as given. Any other command becomes its byte, then '/'
        /// and the data if there is any. For example, GetHeader with 3 data bytes gives a 5-byte
        /// payload; with none it gives just 'h'.
        /// </summary>
        public override BaseResponse SendBuffer(Command command, byte[] buffer, int count, int timeOut) {
            HeadState head = command == Command.Active ? HeadState.Active : (command == Command.Sync ? HeadState.Sync : HeadState.Request);
            if (head == HeadState.Request) {
                using (MemoryStream ms = new MemoryStream()) {
                    ms.WriteByte((byte)command);
                    if (count > 0) {
                        ms.WriteByte((byte)'/');
                        ms.Write(buffer, 0, count);
                    }
                    // count must cover the rebuilt payload, or PackUDPData would drop its tail.
                    count = (int)ms.Length;
                    buffer = ms.ToArray();
                }
            }
            byte[] packData = ProtocolHelper.PackUDPData(head, FSN, buffer, 0, count);
            int packLength = packData.Length;

            using (MemoryStream ms = new MemoryStream()) {
                int i = 0;
                // The test runs Retry attempts, with i set to 1 through Retry during the body.
                while (i++ < Retry) {
                    // Clears fragments from a failed attempt so they are not parsed together with
                    // the next reply.
                    ms.SetLength(0);
                    try {
                        WriteLog(false, string.Format("[{0} Send]{1}:{2}", DateTime.Now.ToString("HH:mm:ss"), command, Encoder.BufferToHex(packData, 0, packLength)));
                        if (!Connect.IsDetected)
                            Connect.Close();
                        if (!Connect.Active)
                            Connect.Open();

                        Connect.Write(packData, 0, packLength);
                        DateTime timeStart = DateTime.Now;
                        byte[] buf = null;
                        // timeStart is reset after each fragment, so timeOut limits the gap
                        // between fragments rather than the whole reply.
                        while (timeStart.AddMilliseconds(timeOut).CompareTo(DateTime.Now) >= 0) {
                            buf = Connect.Read();
                            if (buf == null || buf.Length == 0) continue;
                            WriteLog(false, string.Format("[{0} Recv]{1}:{2}", DateTime.Now.ToString("HH:mm:ss"), command, Encoder.BufferToHex(buf, 0, buf.Length)));
                            // A lone 0x15 byte ends this attempt and the packet is sent again.
                            if (buf.Length == 1 && buf[0] == 0x15) {
                                break;
                            }
                            ms.Write(buf, 0, buf.Length);
                            // The whole accumulated reply is parsed again each time a fragment
                            // arrives.
                            BaseResponse rc = ProtocolHelper.UnPackUDPData(command, FSN, ms.ToArray(), (int)ms.Length);
                            if (rc.Code == RetCode.Success) {
                                lock (this) {
                                    fsn++;
                                }
                                return rc;
                            } else if (rc.Code == RetCode.Error) {
                                break;
                            }
                            timeStart = DateTime.Now;
                        }
                    } catch (EReset) {
                        FSN = 100;
                        if (SendBuffer(Command.Sync, null, 0, timeOut).Code != RetCode.Success)
                            throw new Exception("Sync Error");
                        i = 0;
                        packData = ProtocolHelper.PackUDPData(head, FSN, buffer, 0, count);
                        packLength = packData.Length;
                    } catch (EBadDataFields) {
                        throw new EBadDataFields();
                    } catch (EDevice ed) {
                        throw new EDevice(ed.ErrorCode);
                    } catch (Exception ex) {
                        // Other failures are logged and retried; the failure on the last attempt
                        // is thrown.
                        if (i == Retry)
                            throw ex;
                        WriteLog(true, string.Format("[{0} Send]{1}Error, {2}", DateTime.Now.ToString("HH:mm:ss"), command, ex.Message));
                    }
                }
            }
            // Reached when every attempt ended with a 0x15 byte, an Error result or the timeout.
            throw new TimeoutException();
        }

        /// <summary>
        /// Return codes are ignored, but a failure that escapes SendBuffer propagates. When both
        /// calls succeed, FSN ends at 102.
        /// </summary>
        public void ReSync(int timeOut) {
            FSN = 100;
            SendBuffer(Command.Active, null, 0, timeOut);
            SendBuffer(Command.Sync, null, 0, timeOut);
        }

        public override string SignFile(FileText fileText, int timeOut,bool refeed = false) {
            ReSync(timeOut);
            return base.SignFile(fileText, timeOut, refeed);
        }
    }
}
