using System;

namespace ibex4.utils.helpers
{
	class DoubleHelper
	{                
		public static double Parse(string s)
		{
			return Double.Parse(s, ByteHelper.NZFormat);
		} // Parse

		public static double doubleFromObject(object obj) 
		{
			if  (obj == null) 
			{
				return 0;
			}
			if (obj is float) // this is due to the problem with boxing/unboxing 
			{
				return ((float)obj);
			}
			return ((double)obj);
		} // doubleFromObject
	} // class DoubleHelper
}
