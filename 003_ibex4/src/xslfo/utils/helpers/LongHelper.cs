using System;

namespace xslfo.utils.helpers
{
	class LongHelper
	{
		public const Int64 MaxValue = Int64.MaxValue;
	} // LongHelper
}
