// Stand-in for the fiscal signature device (FMU): its two lines, UDP packets and serial frames,
// framed by its own code as shared/PROTOCOL.md describes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FMUDevice
{
    /// <summary>
    /// A line to the host; it passes requests to the device and runs the fiscal-memory stream
    /// </summary>
    abstract class Link
    {
        protected const int AckWait = 30000;
        protected readonly Device device;

        protected Link(Device device)
        {
            this.device = device;
        }

        protected abstract void Send(byte[] datas);

        /// <summary>
        /// The next acknowledgement as it came, empty for input that is none, or null when
        /// nothing came in time
        /// </summary>
        protected abstract byte[] NextAck();

        /// <summary>
        /// Keeps input that was not an acknowledgement to be read as a request
        /// </summary>
        protected abstract void PutBack(byte[] datas);

        /// <summary>
        /// Sends each frame once the one before it is acknowledged
        /// </summary>
        protected void Stream(List<string> frames)
        {
            Thread.Sleep(200);
            int current = 0;
            Send(Device.Bytes.GetBytes(frames[0]));
            while (true)
            {
                byte[] ack = NextAck();
                if (ack == null)
                    return;
                int id = AckId(ack);
                if (id == current + 1)
                {
                    if (current == frames.Count - 1)
                        return;
                    Send(Device.Bytes.GetBytes(frames[++current]));
                }
                else if (id == current && current > 0)
                {
                    Send(Device.Bytes.GetBytes(frames[current]));
                }
                else
                {
                    PutBack(ack);
                    return;
                }
            }
        }

        /// <summary>
        /// The segment id of 'B', its checksum and the 8-digit id, or -1
        /// </summary>
        static int AckId(byte[] ack)
        {
            int id;
            if (ack.Length != 11 || ack[0] != 'B' || !int.TryParse(Device.Bytes.GetString(ack, 3, 8), out id))
                return -1;
            return Sum(ack, 3, 8).SequenceEqual(ack.Skip(1).Take(2)) ? id : -1;
        }

        /// <summary>
        /// The low byte of the sum of the bytes as two uppercase hex digits
        /// </summary>
        protected static byte[] Sum(byte[] datas, int offset, int count)
        {
            int sum = 0;
            for (int i = offset; i < offset + count; i++)
                sum += datas[i];
            return Device.Bytes.GetBytes((sum & 0xFF).ToString("X2"));
        }
    }

    /// <summary>
    /// UDP packets: head, FSN, body length, body, checksum
    /// </summary>
    class UdpLink : Link
    {
        const byte Active = 0, Sync = 1, Request = 2, Reset = 0x10, NAK = 0x13;
        readonly UdpClient udp;
        IPEndPoint peer;
        byte[] pending;
        int expected = -1;
        int lastOkFsn = -1;
        byte[] lastOkReply;

        public UdpLink(Device device, IPEndPoint local) : base(device)
        {
            udp = new UdpClient(local);
        }

        public void Run()
        {
            while (true)
            {
                byte[] packet = pending;
                pending = null;
                if (packet == null)
                {
                    IPEndPoint from = null;
                    try
                    {
                        packet = udp.Receive(ref from);
                    }
                    catch (SocketException)
                    {
                        continue;
                    }
                    peer = from;
                }
                List<string> frames;
                byte[] reply = Handle(packet, out frames);
                if (reply != null)
                    Send(reply);
                if (frames != null)
                    Stream(frames);
            }
        }

        byte[] Handle(byte[] packet, out List<string> frames)
        {
            frames = null;
            if (packet.Length < 7)
                return null;
            byte head = packet[0];
            int fsn = (packet[1] << 8) + packet[2];
            int length = (packet[3] << 8) + packet[4];
            if (packet.Length < 7 + length || !Sum(packet, 0, 5 + length).SequenceEqual(packet.Skip(5 + length).Take(2)))
                return Pack(NAK, fsn, "");
            if (head == Active || head == Sync)
            {
                expected = (fsn + 1) & 0xFFFF;
                lastOkReply = null;
                return Pack(head, fsn, "");
            }
            if (head != Request)
                return Pack(NAK, fsn, "");
            if (lastOkReply != null && fsn == lastOkFsn)
                return lastOkReply;
            if (fsn != expected)
                return Pack(Reset, fsn, "");

            string payload = device.Execute(Device.Bytes.GetString(packet, 5, length), out frames);
            byte[] reply = Pack(Request, fsn, payload);
            if (payload.StartsWith("00/"))
            {
                lastOkFsn = fsn;
                lastOkReply = reply;
                expected = (fsn + 1) & 0xFFFF;
            }
            return reply;
        }

        static byte[] Pack(byte head, int fsn, string body)
        {
            byte[] datas = Device.Bytes.GetBytes("\0\0\0\0\0" + body + "\0\0");
            int length = datas.Length - 7;
            datas[0] = head;
            datas[1] = (byte)(fsn >> 8);
            datas[2] = (byte)fsn;
            datas[3] = (byte)(length >> 8);
            datas[4] = (byte)length;
            Sum(datas, 0, 5 + length).CopyTo(datas, 5 + length);
            return datas;
        }

        protected override void Send(byte[] datas)
        {
            udp.Send(datas, datas.Length, peer);
        }

        protected override byte[] NextAck()
        {
            udp.Client.ReceiveTimeout = AckWait;
            try
            {
                IPEndPoint from = null;
                byte[] datas = udp.Receive(ref from);
                peer = from;
                return datas;
            }
            catch (SocketException)
            {
                return null;
            }
            finally
            {
                udp.Client.ReceiveTimeout = 0;
            }
        }

        protected override void PutBack(byte[] datas)
        {
            pending = datas;
        }
    }

    /// <summary>
    /// Serial frames on a tty: STX, body, ETX, checksum; a bad checksum is answered with NAK
    /// </summary>
    class SerialLink : Link
    {
        const byte STX = 0x02, ETX = 0x03, NAK = 0x15;
        readonly FileStream reader;
        readonly FileStream writer;
        readonly BlockingCollection<byte[]> chunks = new BlockingCollection<byte[]>();
        readonly List<byte> input = new List<byte>();

        public SerialLink(Device device, string path) : base(device)
        {
            reader = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            writer = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
        }

        public void Run()
        {
            new Thread(ReadLoop) { IsBackground = true }.Start();
            while (true)
            {
                input.AddRange(chunks.Take());
                Process();
            }
        }

        void ReadLoop()
        {
            byte[] buffer = new byte[4096];
            while (true)
            {
                int count = reader.Read(buffer, 0, buffer.Length);
                if (count <= 0)
                {
                    Thread.Sleep(50);
                    continue;
                }
                chunks.Add(buffer.Take(count).ToArray());
            }
        }

        /// <summary>
        /// Carries out every whole frame in the input
        /// </summary>
        void Process()
        {
            while (true)
            {
                int stx = input.IndexOf(STX);
                if (stx < 0)
                {
                    input.Clear();
                    return;
                }
                input.RemoveRange(0, stx);
                int etx = input.IndexOf(ETX);
                if (etx < 0 || input.Count < etx + 3)
                    return;
                byte[] frame = input.GetRange(0, etx + 3).ToArray();
                input.RemoveRange(0, etx + 3);
                if (!Sum(frame, 1, etx - 1).SequenceEqual(frame.Skip(etx + 1)))
                {
                    Send(new[] { NAK });
                    continue;
                }

                List<string> frames;
                string payload = device.Execute(Device.Bytes.GetString(frame, 1, etx - 1), out frames);
                byte[] datas = Device.Bytes.GetBytes(payload);
                Send(new[] { STX }.Concat(datas).Concat(new[] { ETX }).Concat(Sum(datas, 0, datas.Length)).ToArray());
                if (frames != null)
                    Stream(frames);
            }
        }

        protected override void Send(byte[] datas)
        {
            writer.Write(datas, 0, datas.Length);
            writer.Flush();
        }

        protected override byte[] NextAck()
        {
            DateTime end = DateTime.Now.AddMilliseconds(AckWait);
            while (input.Count < 11 && (input.Count == 0 || input[0] == 'B'))
            {
                byte[] chunk;
                int wait = (int)Math.Max(0, (end - DateTime.Now).TotalMilliseconds);
                if (!chunks.TryTake(out chunk, wait))
                    return null;
                input.AddRange(chunk);
            }
            if (input[0] != 'B')
                return new byte[0];
            byte[] ack = input.GetRange(0, 11).ToArray();
            input.RemoveRange(0, 11);
            return ack;
        }

        protected override void PutBack(byte[] datas)
        {
            input.InsertRange(0, datas);
        }
    }
}
