using System;
using System.Collections;
using torbera.interfaces;

namespace xslfo.utils
{
	/// <summary>
	/// used by TreeSet.  objects are sorted first by main priority if it exists.
	/// then by primary sub-priority,  then by secondary sub-priority if those exist.
	/// used with renderers as a replacement for zindex
	/// </summary>
	class PriorityComparer: IComparer
	{
    /// <summary>
    /// Returns a negative value when o1 sorts first. Objects that do not implement IHasPriority
    /// compare equal to everything, so their order is left to the caller's sort.
    /// </summary>
    public int Compare( Object o1, Object o2) 
		{
			int ret = 0;
			if ( object.ReferenceEquals(o1, o2) ) {
				return ret;
			}
			IHasPriority ip1 = o1 as IHasPriority; 
			IHasPriority ip2 = o2 as IHasPriority;

			if ( ip1 == null || ip2 == null ) {
				return ret;
			}

			int p1 = ip1.getPriority();
			int p2 = ip2.getPriority();

			// Sub-priorities are only consulted on a main priority tie when both objects implement
			// IHasSubPriority; otherwise equal main priorities compare as equal.
			if ( p1 == p2 && o1 is IHasSubPriority && o2 is IHasSubPriority )
			{
				int tp1 = ((IHasSubPriority)o1).getSubPriority();
				int tp2 = ((IHasSubPriority)o2).getSubPriority();

				if ( tp1 == tp2 ) {
					int sp1 = ((IHasSubPriority)o1).getSubSubPriority();
					int sp2 = ((IHasSubPriority)o2).getSubSubPriority();

					// Subtraction assumes priorities stay far from int limits; very large values
					// of opposite sign would overflow and invert the order.
					return sp1 - sp2;
				}
		
			    return tp1 - tp2;
			}
			return p1 - p2;
		}
	}
}
