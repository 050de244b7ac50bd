/*
 * A list of PendingRowspan items whose clone is a PendingRowspanList holding a copy of every item.
 */
using ibex4.interfaces;
using System;

namespace ibex4.formattingobjects.tables
{
    internal sealed class PendingRowspanList : GListBase<PendingRowspan>, ICloneable
    {
        public static bool empty(PendingRowspanList other)
        {
            return other is null || other.Count == 0;
        }

        /// <summary>
        /// Every item is cast to ICloneable, so an item that does not implement it throws instead
        /// of being skipped.
        /// </summary>
        public override object Clone()
        {
            var result = new PendingRowspanList();
            foreach(ICloneable clone in this)
            {
                result.push_back((PendingRowspan)clone.Clone());
            }
            return result;
        }
    }
}
