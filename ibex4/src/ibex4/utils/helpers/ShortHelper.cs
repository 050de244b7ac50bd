namespace ibex4.utils.helpers
{
	class ShortHelper
	{
		private ShortHelper()
		{
		}

		// Comapres passed shorts and returns whichever is larger

		public static short Max(short a, short b)
		{
			if (a > b)
				return a;
			else
				return b;
		} // Max
	} // class ShortHelper
}
