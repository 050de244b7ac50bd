/*
 * Holds a row flag for the last row in a table.
 */
namespace ibex4.constants
{
    internal abstract class RowConstants
    {
        /// <summary>
        /// Same bit value as CellConstants.FLAGS_IS_LAST_ROW_IN_TABLE.
        /// </summary>
        public const byte FLAGS_IS_LAST_ROW_IN_TABLE = 0x10;

        protected RowConstants()
        {
        }
    }
}
