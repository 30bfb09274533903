using System;
using System.IO;

namespace FMUTestUtility
{
    /// <summary>
    /// Packs requests into serial frames and UDP packets, and unpacks the device's replies into
    /// the typed reply of each command
    /// </summary>
    public static class ProtocolHelper
    {
        private const byte STX = 0x02;
        private const byte ETX = 0x03;

        /// <summary>
        /// The low byte of the sum of all bytes, as two uppercase hex digits
        /// </summary>
        public static string CalcFMCheckSum(byte[] data)
        {
            return CalcFMCheckSum(data, 0, data.Length);
        }

        private static string CalcFMCheckSum(byte[] data, int offset, int count)
        {
            int sum = 0;
            for (int i = offset; i < offset + count; i++)
                sum += data[i];
            return (sum & 0xFF).ToString("X2");
        }

        /// <summary>
        /// STX, the command byte, '/' and the data when there is data, ETX, then the checksum of
        /// the body
        /// </summary>
        public static byte[] PackSerialData(Command command, byte[] buffer, int count)
        {
            using (MemoryStream body = new MemoryStream())
            {
                body.WriteByte((byte)command);
                if (count > 0)
                {
                    body.WriteByte((byte)'/');
                    body.Write(buffer, 0, count);
                }
                byte[] datas = body.ToArray();
                foreach (byte b in datas)
                {
                    if (b == STX || b == ETX)
                        throw new EInvalidChar(b);
                }

                using (MemoryStream frame = new MemoryStream())
                {
                    frame.WriteByte(STX);
                    frame.Write(datas, 0, datas.Length);
                    frame.WriteByte(ETX);
                    byte[] sum = Encoder.GetBytes(CalcFMCheckSum(datas), false);
                    frame.Write(sum, 0, sum.Length);
                    return frame.ToArray();
                }
            }
        }

        /// <summary>
        /// Unpacks a serial reply: MissData until the frame and its checksum are complete, Error
        /// for a bad frame, else the typed reply
        /// </summary>
        public static BaseResponse UnPackSerialData(Command command, byte[] buffer, int count)
        {
            int etx = Array.IndexOf(buffer, ETX, 0, count);
            if (etx < 0 || count - etx - 1 < 2)
                return new BaseResponse { Code = RetCode.MissData };
            if (buffer[0] != STX || !CheckSum(buffer, 1, etx - 1, etx + 1))
                return new BaseResponse { Code = RetCode.Error };

            return UnPackPayload(command, buffer, 1, etx - 1);
        }

        /// <summary>
        /// Head, FSN and body length (both big-endian), the body, then the checksum of all before
        /// </summary>
        public static byte[] PackUDPData(HeadState head, int fsn, byte[] buffer, int offset, int count)
        {
            byte[] datas = new byte[5 + count + 2];
            datas[0] = (byte)head;
            datas[1] = (byte)(fsn >> 8);
            datas[2] = (byte)fsn;
            datas[3] = (byte)(count >> 8);
            datas[4] = (byte)count;
            if (count > 0)
                Array.Copy(buffer, offset, datas, 5, count);
            byte[] sum = Encoder.GetBytes(CalcFMCheckSum(datas, 0, 5 + count), false);
            Array.Copy(sum, 0, datas, 5 + count, 2);
            return datas;
        }

        /// <summary>
        /// Unpacks a UDP reply: MissData while it is shorter than its length says, Error for a bad
        /// checksum, NAK or another FSN, EReset for a Reset, else the reply
        /// </summary>
        public static BaseResponse UnPackUDPData(Command command, int fsn, byte[] buffer, int count)
        {
            if (count < 5)
                return new BaseResponse { Code = RetCode.MissData };
            int length = (buffer[3] << 8) + buffer[4];
            if (count < 5 + length + 2)
                return new BaseResponse { Code = RetCode.MissData };
            HeadState head = (HeadState)buffer[0];
            if (!CheckSum(buffer, 0, 5 + length, 5 + length) || head == HeadState.NAK)
                return new BaseResponse { Code = RetCode.Error };
            if (head == HeadState.Reset)
                throw new EReset();
            if (((buffer[1] << 8) + buffer[2]) != (fsn & 0xFFFF))
                return new BaseResponse { Code = RetCode.Error };
            if (head == HeadState.Active || head == HeadState.Sync)
                return new BaseResponse { Code = RetCode.Success };

            return UnPackPayload(command, buffer, 5, length);
        }

        /// <summary>
        /// True when the two checksum characters at sumOffset belong to the bytes before them
        /// </summary>
        private static bool CheckSum(byte[] buffer, int offset, int count, int sumOffset)
        {
            string sum = CalcFMCheckSum(buffer, offset, count);
            return buffer[sumOffset] == sum[0] && buffer[sumOffset + 1] == sum[1];
        }

        /// <summary>
        /// Splits the payload into its '/' fields; a reply code other than 00 throws EDevice
        /// </summary>
        private static BaseResponse UnPackPayload(Command command, byte[] buffer, int offset, int count)
        {
            string[] fields = Encoder.GetString(buffer, offset, count, false).Split('/');
            if (fields[0] != "00")
                throw new EDevice(fields[0]);

            BaseResponse response = NewResponse(command);
            response.Datas = fields;
            response.Code = RetCode.Success;
            return response;
        }

        /// <summary>
        /// The reply class of each command
        /// </summary>
        private static BaseResponse NewResponse(Command command)
        {
            switch (command)
            {
                case Command.STATUS:
                    return new StatusREP();
                case Command.GetDateTime:
                    return new DateTimeREP();
                case Command.Z_SIGN_COUNT:
                    return new SummaryStatusREP();
                case Command.MachineNum:
                    return new DeviceSNREP();
                case Command.SIGN_START:
                    return new SignBeginingREP();
                case Command.SIGN_END:
                case Command.READ_CLOSURE:
                case Command.FetchSign:
                    return new SignatureREP();
                case Command.VERSION:
                    return new VersionREP();
                case Command.GetHeader:
                    return new HeadREP();
                case Command.VERFIYDEV:
                    return new VerfiyDevREP();
                case Command.READ_LOG_REPORT:
                    return new LogReportREP();
                default:
                    return new BaseResponse();
            }
        }
    }
}
