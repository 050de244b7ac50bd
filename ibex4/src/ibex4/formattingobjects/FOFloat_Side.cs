/*
 * A side float that is also a reference area; the caller supplies its enum side as well as the
 * specified string. splitImpl returns null for every input, so no split part is produced here.
 */
using ibex4.renderer;
using ibex4.layout;
using ibex4.collections;
using ibex4.regions;
using ibex4.constants;
using ibex4.interfaces;

namespace ibex4.formattingobjects 
{
	/// <summary>
	/// Summary description for FOFloat_Side.
	/// </summary>
	class FOFloat_Side : FOFloatBase, AReferenceArea
	{
		public FOFloat_Side(RenderingContext rc, float_style side, string specified_style)
			: base(rc, side, specified_style)
		{
		}

		// implements BlockLevelNode
		public override BlockLevelNode splitImpl(
			RenderingContext rc, AreaStack stack, FORegion region, Solution best,
			GenericList regionUnpositionedBlocks, int current_column_number)
		{
			return null;
		}

	}
}
