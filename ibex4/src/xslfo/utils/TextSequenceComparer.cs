/*
 * Orders objects by ascending sub-priority; the same reference, or any object that does not
 * implement IHasSubPriority, compares as equal.
 */
using System;
using System.Collections;
using torbera.interfaces;

namespace xslfo.utils
{
	/// <summary>
	/// objects are sorted by primary sub-priority if it exists.
	/// </summary>
	class TextSequenceComparer: IComparer
	{
    public int Compare( Object o1, Object o2) 
		{
			int ret = 0;
			if ( object.ReferenceEquals(o1, o2) ) {
				return ret;
			}
			IHasSubPriority ip1 = o1 as IHasSubPriority; 
			IHasSubPriority ip2 = o2 as IHasSubPriority;

			if ( ip1 == null || ip2 == null ) {
				return ret;
			}

			int p1 = ip1.getSubPriority();
			int p2 = ip2.getSubPriority();

			// A negative result puts o1 first; for example, sub-priorities 2 and 5 give -3.
			return p1 - p2;
		}
	}
}
