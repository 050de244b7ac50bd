namespace ibex4.formattingobjects
{
	internal class whatever
	{
		public static int __seed;

		static whatever()
		{
			__seed = 1;
		}
	}
}
