/*
 * Defines distinct single-bit flag values describing where a table cell sits in its row and table,
 * so several can be combined in one byte.
 */
namespace ibex4.constants
{
    /// <summary>
    /// Abstract with a protected constructor, so it is only a holder for the constants and is never
    /// created directly.
    /// </summary>
    internal abstract class CellConstants
    {
        public const byte FLAGS_CELL_ENDED_ROW = 1;
        public const byte FLAGS_IS_FIRST_CELL_IN_ROW = 2;
        public const byte FLAGS_IS_FIRST_ROW_IN_TABLE = 8;
        public const byte FLAGS_IS_LAST_CELL_IN_ROW = 4;
        public const byte FLAGS_IS_LAST_ROW_IN_TABLE = 0x10;

        protected CellConstants()
        {
        }
    }
}
