/*
 * Parses the device's header reply into a HeaderInfo object: each header item receives a font and
 * a text, followed by the written and remaining counts.
 */
using System;

namespace FMUTestUtility
{
    /// <summary>
    /// Structure of Head
    /// </summary>
    public class HeadREP : BaseResponse
    {
        #region Property

        private HeaderInfo mHeader;

        /// <summary>
        /// Get Header Data
        /// </summary>
        public HeaderInfo Header
        {
            get { return mHeader; }
            protected set { mHeader = value; }
        } 
        #endregion

        public HeadREP()
        {
            Header = new HeaderInfo();
        }

        protected override void SetDatas()
        {
            base.SetDatas();
            // Replies with fewer than 22 fields are rejected. Fields 0 to 2 are skipped, each item
            // in Header.Items then takes two fields in order (font, then text), and the two counts
            // follow the last item.
            if (datas.Length < 22)
                throw new EBadDataFields();

            int i = 3;
            foreach (HeaderInfo.HeadItem item in Header.Items)
            {
                item.Font = datas[i++];
                // Character U+0080 in the text is turned back into '/'.
                item.Text = datas[i++].Replace('\u0080', '/');
            }
            Header.WritenCount = int.Parse(datas[i++]);
            Header.RemainingCount = int.Parse(datas[i++]);
        }
    }
}
