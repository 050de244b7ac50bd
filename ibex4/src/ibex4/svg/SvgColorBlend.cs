using ibex4.collections;

namespace ibex4.svg
{
	/// <summary>
	/// the stops of a gradient: colors holds one FOColour per stop and positions
	/// the matching offset, at the same index.
	/// </summary>
	internal class SvgColorBlend
	{
		public GenericList colors = new GenericList();
		public GenericList positions = new GenericList();
	}
}
