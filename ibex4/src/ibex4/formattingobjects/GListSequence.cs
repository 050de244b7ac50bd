/*
 * Holds a process-wide static counter seed, set to 1 when the type initializes.
 */
namespace ibex4.formattingobjects
{
	internal class GListSequence
	{
		public static int __seed;

		static GListSequence()
		{
			__seed = 1;
		}
	}
}
