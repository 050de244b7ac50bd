/*
 * Wraps the non-generic SortedList with lower-case helpers for size, null-or-empty checks, key
 * lookup and insertion.
 */
using System.Collections;
namespace ibex4.collections
{
	internal class IbexSortedList : SortedList
	{
		public int size()
		{
			return Count;
		}

        public static bool empty(IbexSortedList other)
		{
		    return other == null || other.Count == 0;
		}

	    public bool containsKey(int value)
		{
			return base.ContainsKey(value);
		}

	    public void add(int key, int value)
		{
			// Indexer assignment replaces the value of an existing key instead of throwing on a
			// duplicate, as SortedList.Add would.
			base[key] = value;
		}
	}
}
