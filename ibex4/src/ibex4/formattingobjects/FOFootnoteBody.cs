/*
 * Lays out a footnote body the same way as a footnote: a per-call adaptor lets SolutionHelper
 * build a new FOFootnoteBody for the split part, reattach any block-level child to it, and use a
 * FootnoteBodySplittingSolution. Unlike the footnote adaptor, any BlockLevelNode child is accepted
 * rather than one specific type.
 */
using ibex4.renderer;
using ibex4.layout;
using ibex4.regions;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.logical;

namespace ibex4.formattingobjects 
{
	class SolutionHelperAdaptor_FOFootnoteBody : SolutionHelperAdaptor_BlockWithBlockLevelChildren
	{
		FOFootnoteBody _body;

		public SolutionHelperAdaptor_FOFootnoteBody(FOFootnoteBody cell)
			: base(cell)
		{
			_body = cell;
		}

		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
		{
			return new FOFootnoteBody(rc);
		}

		/// <summary>
		/// Non-block children and heads of other types are skipped silently.
		/// </summary>
		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		{
			if( ! ((object)head is FOFootnoteBody && (object)child is BlockLevelNode)) 
				return;
			FOFootnoteBody b = (FOFootnoteBody)(object)head;
			b.push_back((BlockLevelNode)(object)child);
		}

		public override Solution getClassSpecificSolution()
		{
			return new FootnoteBodySplittingSolution(_body);
		}

	}


	/// <summary>
	/// Summary description for FOFootnoteBody.
	/// </summary>
	class FOFootnoteBody : BlockWithBlockLevelChildren, ibex4.interfaces.SupportsPartialSolutions
	{
		public FOFootnoteBody(RenderingContext rc)
			: base(rc)
		{
		}

		public override string getDescriptionForErrorMessages()
		{
			return "footnote-body";
		}

		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			applyAnyRelativePositioning();
			performPostLayoutExpansionAndAlignmentOfChildren(rc);
		}

		/// <summary>
		/// An empty body gives null; otherwise only the first child is returned.
		/// </summary>
		public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			if(empty()) return null;
			return _children.first();
		}
		
		/// <summary>
		/// A new adaptor and helper are created per call and passed this node, the stack and the
		/// column number.
		/// </summary>
		public override void getPartialSolutionsImpl(
			RenderingContext rc, AreaStack stack, Solution sol,
			ibex4.utils.GetAreaContext context, int current_column_number)
		{
			SolutionHelperAdaptor solution_helper_adaptor = new SolutionHelperAdaptor_FOFootnoteBody(this);
			SolutionHelper helper = new SolutionHelper();
			helper.createPartialSolutionsForVerticalLayout(
				rc, stack, sol, context, solution_helper_adaptor, current_column_number);
		}
		
		// implements BlockLevelNode
		public override BlockLevelNode splitImpl(
			RenderingContext rc, AreaStack stack, FORegion region, Solution best,
			GenericList regionUnpositionedBlocks, int current_column_number)
		{
			SolutionHelperAdaptor solution_helper_adaptor = new SolutionHelperAdaptor_FOFootnoteBody(this);
			SolutionHelper helper = new SolutionHelper();
			return helper.splitForVerticalLayout(
				rc, stack, region, best, solution_helper_adaptor, regionUnpositionedBlocks, current_column_number);
		}
	}
}
