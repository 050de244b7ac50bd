/*
 * Holds a long start and end pair, copied field by field by the constructor (zero on null) or by
 * Clone.
 */
using System;

namespace ibex4.utils.borderresolvers
{

	class ResolverRecord : ICloneable
	{
		public long start;
		public long end;
		public ResolverRecord()
		{
		}

		public ResolverRecord(ResolverRecord other)
		{
			if(other != null)
			{
				start = other.start;
				end = other.end;
			}
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
