/*
 * Holds pending rowspan entries as a list with an append method, a static emptiness test and a
 * clone that copies each entry by its own Clone.
 */
using System;
using System.Collections.Generic;
using ibex4.collections;
using ibex4.layout;

using ibex4.exceptions;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Summary description for PendingRowspanList.
	/// </summary>
	internal sealed class PendingRowspanList : List<PendingRowspan>, System.ICloneable
	{
		public void push_back(PendingRowspan arg)
		{
			Add(arg);
		}

		
		public static bool empty(PendingRowspanList other)
		{
			// A null list counts as empty, so callers need no separate null check.
			return (other == null || other.Count == 0);
		}

		#region "ICloneable Members"
		public Object Clone()
		{
			PendingRowspanList copy = new PendingRowspanList();
			// Each entry is cloned into the new list.
			foreach (ICloneable cloneable in this)
			{
				copy.push_back((PendingRowspan) cloneable.Clone());
			}
			return copy;
		}
		#endregion
	}
}
