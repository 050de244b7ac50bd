using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.regions;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.layout;
using ibex4.logical;
using ibex4.visitors;

namespace ibex4.formatters
{
	//---------------------------------------------------------------------------------
	//	Used to test 3.4.2.3 variants and see if they can be rearranged discretely
	//
	//	Dummy up the block, NRA and SRA (if needed), so we can test pre-reorder length
	//	as well as try the altered re-order to see if we get an improvement.
	//	We can then test THAT to see if we pop AGAIN reduces the space requirement further
	//---------------------------------------------------------------------------------
	class LinkStructure
	{
		/// <summary>
		/// Holds a block with the flow and span areas made for it, so a reordered layout can be
		/// measured without touching the real tree.
		/// </summary>
		public BlockLevelNode block;
		public NormalFlowReferenceArea nra;
		public SpanReferenceArea sra;
		/// <summary>
		/// Keep flags travel with the block so a reorder can be checked against them.
		/// </summary>
		public bool keep_with_prev;
		public bool keep_with_next;
	}

	//---------------------------------------------------------------------------------
	//	This is used to dummy-up rearrared column layouts to see how the
	//	columns would behave if reordered
	//---------------------------------------------------------------------------------
	class RearrangeAttempt
	{
		public int depth;
		/// <summary>
		/// Tells which column came out shorter at this depth of rearranging.
		/// </summary>
		public bool left_col_is_smaller;
		public RearrangeAttempt(int adepth)
		{
			depth = adepth;
		}
	}

	//---------------------------------------------------------------------------------
	//	This is used to dummy-up rearrared column layouts to see how the
	//	columns would behave if reordered
	//---------------------------------------------------------------------------------
	class AttemptData
	{
		/// <summary>
		/// The lower and upper bounds of available space tried for an attempt.
		/// </summary>
		public int av_min;
		public int av_max;
	}
}
