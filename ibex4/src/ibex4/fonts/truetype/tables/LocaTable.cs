/*
 * Stores one end-of-table integer for a loca table, defaulting to 0. Clone returns a shallow
 * memberwise copy and wraps any exception in IbexException.
 */
using ibex4.exceptions;
namespace ibex4.fonts.truetype.tables
{
    internal class LocaTable: System.ICloneable
    {
        private int endOfTable_ = 0;
        public int getEndOfTable()
        {
            return endOfTable_;
        }
        public void setEndOfTable(int end) {
            endOfTable_ = end;
        }
        public object Clone()
        {
            try
            {
                return MemberwiseClone();
            }
            catch (System.Exception ex)
            {
                throw new IbexException(ex);
            }
        }
    }
}
