namespace torbera.fonts.truetype.tables
{
    ///<summary>
    ///the true-type font's kerning table. contains an array of kern sub-tables
    ///</summary>
    ///<remarks>
    ///  1.1
    ///</remarks>
    internal class KerningTable
    {
        public int nTables;

        /// <summary>
        /// Holds the kern sub-tables, each with its own format and pairs.
        /// </summary>
        public KerningSubTable[] subTables;
    }
}
