// Stand-in for the fiscal signature device (FMU) that these machines lack: a console program that
// answers the FMU wire protocol on a UDP address and, when given one, on a serial device path.
using System;
using System.Net;
using System.Threading;

namespace FMUDevice
{
    static class Program
    {
        /// <summary>
        /// FMUDevice [--udp host:port] [--serial path]; the UDP address defaults to 127.0.0.1:24222
        /// </summary>
        static void Main(string[] args)
        {
            string udp = "127.0.0.1:24222";
            string serial = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--udp")
                    udp = args[i + 1];
                else if (args[i] == "--serial")
                    serial = args[i + 1];
            }

            Device device = new Device();
            int colon = udp.LastIndexOf(':');
            UdpLink udpLink = new UdpLink(device, new IPEndPoint(IPAddress.Parse(udp.Substring(0, colon)), int.Parse(udp.Substring(colon + 1))));
            if (serial != null)
            {
                SerialLink serialLink = new SerialLink(device, serial);
                new Thread(serialLink.Run) { IsBackground = true }.Start();
            }
            Console.WriteLine("FMU device stand-in ready: UDP {0}{1}", udp, serial == null ? "" : ", serial " + serial);
            udpLink.Run();
        }
    }
}
