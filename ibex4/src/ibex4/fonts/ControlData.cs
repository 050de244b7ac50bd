namespace ibex4.fonts {
    /// <summary>
    /// Summary description for ControlData.
    /// </summary>
    class ControlData
    {
        /// <summary>
        /// A firstChar of -1 means no character has been recorded yet.
        /// </summary>
        public int firstChar = -1;
        public int lastChar = 0;
    }
}
