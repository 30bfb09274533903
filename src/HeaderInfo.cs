namespace FMUTestUtility
{
    /// <summary>
    /// The device's receipt header: 8 lines with their fonts, and how many header changes were
    /// written and remain.
    /// </summary>
    public class HeaderInfo
    {
        /// <summary>
        /// One header line
        /// </summary>
        public class HeadItem
        {
            public string Font { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// The 8 header lines in order
        /// </summary>
        public HeadItem[] Items { get; private set; }
        public int WritenCount { get; set; }
        public int RemainingCount { get; set; }

        public HeaderInfo()
        {
            Items = new HeadItem[8];
            for (int i = 0; i < Items.Length; i++)
                Items[i] = new HeadItem();
        }
    }
}
