/*
 * Wraps a System.IO.Ports serial port as a Connector. The constructor fixes the line settings,
 * Open opens the port and empties its input buffer, and Read and Write pass bytes through; when
 * the port throws, they clear IsDetected and rethrow. Read gives null instead of blocking when
 * nothing arrives within about 5 milliseconds, so the base class's Read(timeOut, interval) can
 * poll it in a loop.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace FMUTestUtility
{
    /// <summary>
    /// A serial port connection, 8N1 without handshake
    /// </summary>
    public class SerialConnector : Connector
    {
        private SerialPort port;

        public SerialConnector(string portName, int baudRate)
        {
            port = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One);
            port.Handshake = Handshake.None;
        }

        public override bool Active
        {
            get { return port.IsOpen; }
        }

        public override void Open()
        {
            try
            {
                port.Open();
                // Drops bytes already waiting in the receive buffer, so leftovers are not taken as
                // the reply to the first request.
                port.DiscardInBuffer();
                IsDetected = true;
            }
            catch (Exception)
            {
                // Whatever Open or DiscardInBuffer throws, such as for an unknown or busy port,
                // becomes EConnect, and the first exception is lost.
                throw new EConnect();
            }
        }

        public override void Close()
        {
            if (port.IsOpen)
                port.Close();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                port.Write(buffer, offset, count);
            }
            catch (Exception)
            {
                IsDetected = false;
                throw;
            }
        }

        public override byte[] Read()
        {
            try
            {
                if (port.BytesToRead == 0)
                {
                    Thread.Sleep(5);
                    if (port.BytesToRead == 0)
                        return null;
                }
                // The buffer is sized from BytesToRead, but Read may return fewer bytes, so the
                // array is then trimmed to the count actually read.
                byte[] datas = new byte[port.BytesToRead];
                int count = port.Read(datas, 0, datas.Length);
                Array.Resize(ref datas, count);
                return datas;
            }
            catch (Exception)
            {
                IsDetected = false;
                throw;
            }
        }
    }
}
