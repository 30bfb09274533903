/*
 * Parses a log report reply into text properties. Each value is taken from a fixed position in the
 * split reply, and most are zero-padded to a fixed width.
 */
using System;

namespace FMUTestUtility
{
    public class LogReportREP : BaseResponse
    {
        #region Property

        private string mDateTime;
        /// <summary>
        /// Datetiem
        /// </summary>
        public string DateTime
        {
            get { return mDateTime; }
            protected set { mDateTime = value; }
        } 

        private string mZNumber;
        /// <summary>
        /// Z Number
        /// </summary>
        public string ZNumber
        {
            get { return mZNumber; }
            protected set { mZNumber = value; }
        }

        private string mTotalZCount;
        /// <summary>
        /// Total Z count
        /// </summary>
        public string TotalZCount
        {
            get { return mTotalZCount; }
            protected set { mTotalZCount = value; }
        }

        private string mSignuature;
        /// <summary>
        /// Signature
        /// </summary>
        public string Signuature
        {
            get { return mSignuature; }
            protected set { mSignuature = value; }
        }

        private string mDSignature;
        /// <summary>
        /// Number of signatures
        /// </summary>
        public string DSignature
        {
            get { return mDSignature; }
            protected set { mDSignature = value; }
        }

        private string mOfflineCount;
        /// <summary>
        /// Offline Count
        /// </summary>
        public string OfflineCount
        {
            get { return mOfflineCount; }
            protected set { mOfflineCount = value; }
        }

        private string mCMOSFaltCount;
        /// <summary>
        /// CMOS Fatal Count
        /// </summary>
        public string CMOSFaltCount
        {
            get { return mCMOSFaltCount; }
            protected set { mCMOSFaltCount = value; }
        }

        private string mHeadChangedCount;
        /// <summary>
        /// Header Change Count
        /// </summary>
        public string HeadChangedCount
        {
            get { return mHeadChangedCount; }
            protected set { mHeadChangedCount = value; }
        }

        private string mTechInterCount;
        /// <summary>
        /// Technical Intervention Count
        /// </summary>
        public string TechInterCount
        {
            get { return mTechInterCount; }
            protected set { mTechInterCount = value; }
        } 
        #endregion

        protected override void SetDatas()
        {
            base.SetDatas();
            // Four fields are the minimum for any reply; with only 4 to 14 fields nothing is
            // parsed and every property stays null.
            if (datas.Length < 4)
                throw new EBadDataFields();

            if (datas.Length >= 15)
            {
                // datas[3] has its two-character pairs reversed, so 123456 becomes 563412, and
                // datas[4] is appended.
                DateTime = string.Format("{0}{1}{2}{3}", datas[3].Substring(4,2), datas[3].Substring(2,2), datas[3].Substring(0,2), datas[4]);
                // PadLeft only widens: 7 becomes 0007, while a value longer than the width is kept
                // as is.
                ZNumber = datas[5].PadLeft(4, '0');
                TotalZCount = datas[6].PadLeft(8, '0');
                // Fields 7 and 13 are not read.
                Signuature = datas[8];
                DSignature = datas[9];
                OfflineCount = datas[10].PadLeft(3, '0');
                CMOSFaltCount = datas[11].PadLeft(3, '0');
                HeadChangedCount = datas[12].PadLeft(3, '0');
                TechInterCount = datas[14].PadLeft(3, '0');
            }
        }
    }
}
