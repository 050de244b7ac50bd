/*
 * A before-float node whose enum style is always float_style.before, whatever string is specified.
 * Its splitImpl returns null for every input, so this class yields no split part.
 */
using ibex4.collections;
using ibex4.renderer;
using ibex4.layout;
using ibex4.regions;
using ibex4.constants;

namespace ibex4.formattingobjects 
{
	/// <summary>
	/// Summary description for FOFloat_Before.
	/// </summary>
	class FOFloat_Before : FOFloatBase
	{
		/// <summary>
		/// The enum is fixed to before; specified_style is stored only for the string tests in the
		/// base.
		/// </summary>
		public FOFloat_Before(RenderingContext rc, string specified_style)
			: base(rc, float_style.before, specified_style)
		{
		}

		public override BlockLevelNode splitImpl(
			RenderingContext rc, AreaStack stack, FORegion region, Solution best,
			GenericList regionUnpositionedBlocks, int current_column_number)
		{
			return null;
		}
	}
}
