/*
 * Holds two public integer widths, minWidth and contentWidth, with no logic.
 */
namespace ibex4.interfaces
{
	class MinContent
	{
		public int minWidth;
		public int contentWidth;
	}
}
