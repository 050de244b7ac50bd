namespace xslfo.masters {
    /// <summary>
    /// Internal Use Only - Index values for the array
    /// of RegionTemplateInPageMaster within SimplePageMaster
    /// </summary>
    class RegionIndex {
        /// <summary>
        /// These indexes match the size of the _regions array in SimplePageMaster; COUNT is the
        /// number of region kinds.
        /// </summary>
        public const int BEFORE = 0;
        public const int AFTER = 1;
        public const int START = 2;
        public const int END = 3;
        public const int BODY = 4;
        public const int COUNT = 5;

        private RegionIndex() {
        }
    }
}
