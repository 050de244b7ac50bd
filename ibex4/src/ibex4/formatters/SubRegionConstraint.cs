/*
 * Holds a sub region's allocated height, top offset and column number.
 */
namespace ibex4.formatters
{
	internal class SubRegionConstraint
	{
		public int allocation_block_progression_dimension;
		public int allocation_offset_top_edge;
		public int column_number;

		public SubRegionConstraint ()
		{
		}
	}
}
