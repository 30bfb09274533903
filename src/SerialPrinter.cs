/*
 * Implements the device exchange over a serial connection. A command is packed into a frame and
 * written, then the reply is gathered chunk by chunk until ProtocolHelper can unpack a successful
 * response. Failed attempts are retried up to Retry times, reopening the connection when needed.
 * TimeoutException is thrown when every attempt ends without a reply.
 */
using System;
using System.IO;
using System.Text;

namespace FMUTestUtility
{
    /// <summary>
    /// 使用串口连接模式操作税控机
    /// </summary>
    public class SerialPrinter : FMUPrinter
    {
        /// <summary>
        /// 初始化操作税控机
        /// </summary>
        /// <param name="remoteHost">连接对象地址</param>
        /// <param name="remotePort">连接对象端口</param>
        public SerialPrinter(string remoteHost, int remotePort)
        {
            // The connection is not opened here; SendBuffer opens it on first use and whenever it
            // is no longer active.
            this.Connect = new SerialConnector(remoteHost, remotePort);
        }

        /// <summary>
        /// 发送数据到打印机
        /// </summary>
        /// <param name="command">控制命令</param>
        /// <param name="buffer">传输的数据</param>
        /// <param name="count">数据长度</param>
        /// <param name="timeOut">读取超时</param>
        /// <returns>打印机返回的应答对象</returns>
        public override BaseResponse SendBuffer(Command command, byte[] buffer, int count, int timeOut)
        {
            // Packed once and resent unchanged on each attempt.
            byte[] datas = ProtocolHelper.PackSerialData(command, buffer, count);
            int length = datas.Length;

            using (MemoryStream stream = new MemoryStream())
            {
                byte[] readBuffer = null;
                // With Retry 0 no attempt is made, and TimeoutException is thrown at once.
                for (int nTryCount = 0; nTryCount < Retry; nTryCount++)
                {
                    //重置内存流, 重新开始新的通讯
                    stream.SetLength(0);
                    try
                    {
                        WriteLog(false, string.Format("[{0} Send]{1}:{2}", DateTime.Now.ToString("HH:mm:ss"), command, Encoder.BufferToHex(datas, 0, length)));

                        //如果之前通讯失败, 在这里重新连接
                        if (!Connect.Active)
                            Connect.Open();

                        Connect.Write(datas, 0, length);
                        DateTime dtWaitStart = DateTime.Now;
                        while (true)
                        {
                            // The wait is measured from the last chunk received, because
                            // dtWaitStart is reset after each incomplete chunk.
                            if (dtWaitStart.AddMilliseconds(timeOut).CompareTo(DateTime.Now) < 0)
                                break;

                            readBuffer = Connect.Read();
                            if (readBuffer == null || readBuffer.Length == 0)
                                continue;

                            WriteLog(false, string.Format("[{0} RECV]{1}:{2}", DateTime.Now.ToString("HH:mm:ss"), command, Encoder.BufferToHex(readBuffer, 0, readBuffer.Length)));

                            // A reply of the single byte 21 (ASCII NAK) ends this attempt, and the
                            // frame is sent again on the next one.
                            if (readBuffer.Length == 1 && readBuffer[0] == 21)
                            {
                                break;
                            }

                            stream.Write(readBuffer, 0, readBuffer.Length);
                            // The whole buffer so far is unpacked each time. Success returns,
                            // Error abandons the attempt, and any other code waits for more bytes.
                            BaseResponse resp = ProtocolHelper.UnPackSerialData(command, stream.ToArray(), (int)stream.Length);
                            if (resp.Code == RetCode.Success) return resp;
                            //数据流结尾丢失
                            if (resp.Code == RetCode.Error)
                            {
                                break;
                            }
                            dtWaitStart = DateTime.Now;
                        }
                    }
                    catch (EDevice ex)
                    {
                        // Device errors are raised at once, without further attempts, as a new
                        // EDevice with the same code.
                        throw new EDevice(ex.ErrorCode);
                    }
                    catch (Exception ex)
                    {
                        //最后一次才显示错误
                        if (nTryCount == this.Retry - 1)
                            throw ex;

                        // Other failures are logged and retried; only the failure from the last
                        // attempt reaches the caller.
                        WriteLog(true, string.Format("[{0} Send]{1}Error, {2}", DateTime.Now.ToString("HH:mm:ss"), command, ex.Message));
                    }
                }
            }

            // Reached when every attempt ended by timeout, NAK or an Error code.
            throw new TimeoutException();
        }

    }
}
