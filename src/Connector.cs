using System;
using System.Threading;

namespace FMUTestUtility
{
    /// <summary>
    /// A byte connection to the device
    /// </summary>
    public abstract class Connector
    {
        /// <summary>
        /// True while the connection is open
        /// </summary>
        public abstract bool Active { get; }

        /// <summary>
        /// True after Open, false once a read or write failed
        /// </summary>
        public bool IsDetected { get; protected set; }

        /// <summary>
        /// Opens the connection; a failure throws EConnect
        /// </summary>
        public abstract void Open();

        public abstract void Close();

        public abstract void Write(byte[] buffer, int offset, int count);

        /// <summary>
        /// What has arrived, or null when nothing came after a wait of a few milliseconds
        /// </summary>
        public abstract byte[] Read();

        /// <summary>
        /// Waits up to timeOut milliseconds for data, looking every interval milliseconds
        /// </summary>
        /// <returns>the data, or null when nothing came</returns>
        public byte[] Read(int timeOut, int interval)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeOut);
            while (true)
            {
                byte[] datas = Read();
                if (datas != null && datas.Length > 0)
                    return datas;
                if (DateTime.Now >= end)
                    return null;
                Thread.Sleep(interval);
            }
        }
    }
}
