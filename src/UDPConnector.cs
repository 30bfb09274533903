/*
 * Sends and receives datagrams through a UdpClient connected to one remote end point, under the
 * Connector contract. Open creates and connects the client, and Close disposes it and sets it to
 * null, which is what Active reports. Connecting a UDP socket sends nothing, so Open succeeds even
 * when the device is not there. Read checks Available for about 5 milliseconds, then returns one
 * whole datagram or null.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FMUTestUtility
{
    /// <summary>
    /// A UDP connection to one end point; each read gives one datagram
    /// </summary>
    public class UDPConnector : Connector
    {
        private UdpClient client;
        private IPEndPoint remote;

        public UDPConnector(string remoteHost, int remotePort)
        {
            // IPAddress.Parse accepts only an address in text form, not a host name. Bad input
            // throws FormatException out of the constructor rather than EConnect.
            remote = new IPEndPoint(IPAddress.Parse(remoteHost), remotePort);
        }

        public override bool Active
        {
            get { return client != null; }
        }

        public override void Open()
        {
            try
            {
                client = new UdpClient(remote.AddressFamily);
                client.Connect(remote);
                IsDetected = true;
            }
            catch (Exception)
            {
                // Disposes a half-made client and nulls it, so Active is false after a failed
                // Open.
                Close();
                throw new EConnect();
            }
        }

        public override void Close()
        {
            if (client != null)
                client.Close();
            client = null;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                // UdpClient.Send takes no offset, so the requested range is first copied into an
                // array of its own.
                byte[] datas = new byte[count];
                Array.Copy(buffer, offset, datas, 0, count);
                client.Send(datas, count);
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
                if (client.Available == 0)
                {
                    Thread.Sleep(5);
                    if (client.Available == 0)
                        return null;
                }
                IPEndPoint from = null;
                // Returns exactly one datagram; since the client is connected, only datagrams from
                // the remote end point are received.
                return client.Receive(ref from);
            }
            catch (Exception)
            {
                IsDetected = false;
                throw;
            }
        }
    }
}
