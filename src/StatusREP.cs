using System;
using Newtonsoft.Json;

namespace FMUTestUtility
{
    /// <summary>
    /// Structure of Status
    /// </summary>
    public class StatusREP : BaseResponse
    {
        #region Property

        /// <summary>
        /// The three status bytes come as hex text and are hidden from JSON; only the flag
        /// properties derived from them are serialized.
        /// </summary>
        private int mStatus1;
        /// <summary>
        /// 1st Status Bytes
        /// </summary>
        [JsonIgnore]
        public int Status1
        {
            get { return mStatus1; }
            protected set { mStatus1 = value; }
        }


        private int mStatus2;
        /// <summary>
        /// 2nd Status Bytes
        /// </summary>
        [JsonIgnore]
        public int Status2
        {
            get { return mStatus2; }
            protected set { mStatus2 = value; }
        }


        private int mStatus3;
        /// <summary>
        /// 3rd Status Bytes
        /// </summary>
        [JsonIgnore]
        public int Status3
        {
            get { return mStatus3; }
            protected set { mStatus3 = value; }
        }


        /// <summary>
        /// True, when Printer is Busy
        /// </summary>
        public bool DeviceBusy
        { get { return (Status1 & 1) == 1; } }

        /// <summary>
        /// True when serious condition occur (Hardware failure)
        /// </summary>
        public bool FatalError
        { get { return (Status1 & 2) == 2; } }

        /// <summary>
        /// True when the printer paper end is detected
        /// </summary>
        public bool PaperEnded
        { get { return (Status1 & 4) == 4; } }

        /// <summary>
        /// True Configurations in EPROM was corrupt and is restored to default by firmware
        /// </summary>
        public bool CMOSReset
        { get { return (Status1 & 8) == 8; } }

        /// <summary>
        /// True when the PSD is powered on and connected
        /// </summary>
        public bool PrinterOnLine
        { get { return (Status1 & 16) == 16; } }

        /// <summary>
        /// True when the operator is in the process of resetting the clock or the device
        /// </summary>
        public bool UserInProgress
        { get { return (Status1 & 32) == 32; } }

        /// <summary>
        /// True when the fiscal unit is on line
        /// </summary>
        public bool FiscalUnitOnLine
        { get { return (Status1 & 64) == 64; } }

        /// <summary>
        /// True when battery on board is good
        /// </summary>
        public bool BatteryGood
        { get { return (Status1 & 128) == 128; } }


        /// <summary>
        /// True when the time limit for Z closure has been exceeded
        /// </summary>
        public bool ZClosureTimeLimit
        { get { return (Status2 & 1) == 1; } }

        /// <summary>
        /// True when Business day is opened
        /// </summary>
        public bool DayOpened
        { get { return (Status2 & 2) == 2; } }

        /// <summary>
        /// True when singing a file
        /// </summary>
        public bool Signing
        { get { return (Status2 & 4) == 4; } }

        /// <summary>
        /// True when Operational memory is 90% or greater full
        /// </summary>
        public bool Recorying
        { get { return (Status2 & 8) == 8; } }

        /// <summary>
        /// True when an attKp to print a Z, with 5 days, or less to the current date
        /// </summary>
        public bool ZClosureDateWarning
        { get { return (Status2 & 16) == 16; } }

        /// <summary>
        /// True when the Fiscal Memory Near Full (Less than 5 MB free)
        /// </summary>
        public bool FMNeerFull
        { get { return (Status2 & 32) == 32; } }

        /// <summary>
        /// True when the FM is 90% or greater full
        /// </summary>
        public bool DailySignedFull
        { get { return (Status2 & 64) == 64; } }

        /// <summary>
        /// True when the FM is full
        /// </summary>
        public bool FMFull
        { get { return (Status2 & 128) == 128; } }


        /// <summary>
        /// True when Z has been successfully cleared
        /// </summary>
        public bool ZCleared
        { get { return (Status3 & 128) == 128; } }

        /// <summary>
        /// [E-Amounts] True when device requests operator to set the local clock on the device
        /// </summary>
        public bool SyncTime
        { get { return (Status3 & 8) == 8; } }

        #endregion

        /// <summary>
        /// Status1 and Status2 are required, and a missing field throws IndexOutOfRangeException.
        /// Status3 is optional and reads as 0 when absent, so ZCleared and SyncTime are false on
        /// replies that carry only two bytes.
        /// </summary>
        protected override void SetDatas()
        {
            base.SetDatas();
            // AllowHexSpecifier takes the digits without a "0x" prefix, for example "D1" gives
            // 209, which sets bits 1, 16, 64 and 128.
            Status1 = int.Parse(datas[1], System.Globalization.NumberStyles.AllowHexSpecifier);
            Status2 = int.Parse(datas[2], System.Globalization.NumberStyles.AllowHexSpecifier);
            Status3 = datas.Length > 3 ? int.Parse(datas[3], System.Globalization.NumberStyles.AllowHexSpecifier) : 0;
        }
    }
}
