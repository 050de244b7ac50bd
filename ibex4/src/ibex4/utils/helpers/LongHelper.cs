/*
 * Exposes Int64.MaxValue, the largest 64-bit signed value, as a constant.
 */
using System;

namespace ibex4.utils.helpers
{
	class LongHelper
	{
		public const Int64 MaxValue = Int64.MaxValue;
	} // LongHelper
}
