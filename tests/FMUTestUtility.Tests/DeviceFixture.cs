using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FMUTestUtility.Tests
{
    /// <summary>
    /// Starts the device stand-in on a UDP port of its own and on a socat pty pair, as the start
    /// command does, and keeps what it prints.
    /// </summary>
    public sealed class DeviceFixture : IDisposable
    {
        public const int TimeOut = 5000;
        public int Port { get; private set; }
        public string SerialPort { get; private set; }
        public string Folder { get; private set; }
        private readonly Process socat;
        private readonly Process device;
        private readonly StringBuilder printed = new StringBuilder();

        public DeviceFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "FMUTestUtility.sln")))
                root = Path.GetDirectoryName(root);
            Folder = Path.Combine(Path.GetTempPath(), "fmutest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            SerialPort = Path.Combine(Folder, "host");
            string deviceTty = Path.Combine(Folder, "device");
            using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                Port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;

            socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", SerialPort, deviceTty)) { UseShellExecute = false });
            while (!File.Exists(SerialPort) || !File.Exists(deviceTty))
                Thread.Sleep(50);

            string exe = Path.Combine(root, "stubs", "FMUDevice", "bin", "Debug", "net48", "FMUDevice.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" --udp 127.0.0.1:{1} --serial {2}", exe, Port, deviceTty))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            device = Process.Start(info);
            ManualResetEvent ready = new ManualResetEvent(false);
            device.OutputDataReceived += (s, e) =>
            {
                lock (printed)
                    printed.AppendLine(e.Data);
                ready.Set();
            };
            device.BeginOutputReadLine();
            Assert.True(ready.WaitOne(20000), "the device stand-in did not start");
        }

        /// <summary>
        /// What the device printed so far
        /// </summary>
        public string Printed
        {
            get
            {
                lock (printed)
                    return printed.ToString();
            }
        }

        /// <summary>
        /// Waits a little for the device to print a text
        /// </summary>
        public void AssertPrinted(string text)
        {
            for (int i = 0; i < 50 && !Printed.Contains(text); i++)
                Thread.Sleep(100);
            Assert.Contains(text, Printed);
        }

        public UDPPrinter NewUDPPrinter()
        {
            return new UDPPrinter("127.0.0.1", Port);
        }

        public void Dispose()
        {
            foreach (Process p in new[] { device, socat })
            {
                if (!p.HasExited)
                    p.Kill();
            }
            // The recursive delete also removes the pty links, the sign files and the "files"
            // folder that tests write there.
            Directory.Delete(Folder, true);
        }
    }
}
