/*
 * Plain mutable holder of a counter value, two increment flags and a maximum written.
 */
namespace xslfo.renderer
{
	class CustomNumber
	{
		public int value;
		public bool postIncrement;
		public bool preIncrement;
		public int maxValueWritten;
	}
}
