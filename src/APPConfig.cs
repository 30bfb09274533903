using System.Configuration;

namespace FMUTestUtility
{
    /// <summary>
    /// The connection chosen in the main window.
    /// </summary>
    public static class APPConfig
    {
        /// <summary>
        /// Serial port or UDP
        /// </summary>
        public static ConnectMode ConnMode { get; set; }

        /// <summary>
        /// The serial port name, or the device's IP address; the RemoteHost setting of the
        /// program's config file gives the address the main window starts with.
        /// </summary>
        public static string RemoteHost { get; set; } = ConfigurationManager.AppSettings["RemoteHost"];

        /// <summary>
        /// The baud rate for a serial port, the UDP port otherwise
        /// </summary>
        public static int RemotePort { get; set; }
    }
}
