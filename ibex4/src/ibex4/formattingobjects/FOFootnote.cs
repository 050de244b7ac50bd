/*
 * Lays out a footnote by handing vertical layout to SolutionHelper through a per-call adaptor. The
 * adaptor builds a new FOFootnote for the split-off part, reattaches only FOFootnoteBody children
 * to it, and supplies a FootnoteSplittingSolution. Each FOFootnote takes the next sequence number
 * from the RenderingContext at construction, so every footnote created, including those made while
 * splitting, uses up one number unless setNumber overwrites it. Flags track whether the footnote
 * is still pending from an earlier page and whether its anchor exists and has been rendered.
 */
using ibex4.renderer;
using ibex4.layout;
using ibex4.interfaces;
using ibex4.regions;
using ibex4.collections;
using ibex4.logical;

namespace ibex4.formattingobjects 
{
	/// <summary>
	/// Adaptor that supplies the footnote-specific steps SolutionHelper calls back into.
	/// </summary>
	class SolutionHelperAdaptor_FOFootnote : SolutionHelperAdaptor_BlockWithBlockLevelChildren
	{
		FOFootnote _footnote;

		public SolutionHelperAdaptor_FOFootnote(FOFootnote footnote)
			: base(footnote)
		{
			_footnote = footnote;
		}

		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
		{
			return new FOFootnote(rc);
		}

		/// <summary>
		/// Any other head or child pairing is ignored, so a split footnote only regains body
		/// children. The casts go through object so the type tests compile whatever the declared
		/// types.
		/// </summary>
		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		{
			if( ! ((object)head is FOFootnote && (object)child is FOFootnoteBody)) 
				return;
			FOFootnote footnote = (FOFootnote)(object)head;
			footnote.push_back((BlockLevelNode)(object)child);
		}

		/// <summary>
		/// Built on the footnote the adaptor was created for, not on any later split part.
		/// </summary>
		public override Solution getClassSpecificSolution()
		{
			return new FootnoteSplittingSolution(_footnote);
		}

	}


	/// <summary>
	/// Summary description for FOFootnote.
	/// </summary>
	class FOFootnote : BlockWithBlockLevelChildren, ITextGoesInParentBlock
	{
		FOListBlock _closest_ancestor_list_block;
		int _number;
		bool _pending; // has not been put on a page yet
		bool _anchor_has_been_rendered;
		bool _anchor_exists; // for cases where an anchor isn't returned by getContainingBlockLevelNode.

		/// <summary>
		/// Each constructor call consumes a footnote sequence number from the context.
		/// </summary>
		public FOFootnote(RenderingContext rc)
			: base(rc)
		{
			this._number = rc.getNextFootnoteSequence();
		}

		public bool getAnchorExists()
		{
			return this._anchor_exists;
		}

		public void setAnchorExists(bool exists)
		{
			this._anchor_exists = exists;
		}

		public void setNumber(int number)
		{
			this._number = number;
		}

		public int getNumber()
		{
			return this._number;
		}

		public FOFootnote setClosestAncestorListBlock(FOListBlock block)
		{
			this._closest_ancestor_list_block = block;
			return this;
		}

		public FOListBlock getClosestAncestorListBlock()
		{
			return this._closest_ancestor_list_block;
		}

		public void setAnchorHasBeenRendered(bool arg)
		{
			_anchor_has_been_rendered = arg;
		}

		public bool getAnchorHasBeenRendered()
		{
			return this._anchor_has_been_rendered;
		}

		public void setPendingFromPreviousPageFlag(bool arg)
		{
			this._pending = arg;
		}

		public bool getPendingFromPreviousPage()
		{
			return this._pending;
		}

		/// <summary>
		/// Returns the same field as getNumber.
		/// </summary>
		public int getFootnoteNumber()
		{
			return this._number;
		}

		public void setBody(FOFootnoteBody f)
		{
			add(f);
		}

		/// <summary>
		/// Relative positioning is applied to this node before its children are expanded and
		/// aligned.
		/// </summary>
		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			applyAnyRelativePositioning();
			performPostLayoutExpansionAndAlignmentOfChildren(rc);
		}

		/// <summary>
		/// Only the first child is returned; with no child list the result is null.
		/// </summary>
		public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			if(null == this._children) return null;
			return this._children.first();
		}

		public override string getDescriptionForErrorMessages()
		{
			return "footnote";
		}

		/// <summary>
		/// A new adaptor and helper are made on each call; neither keeps state between calls here.
		/// </summary>
		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, 
				ibex4.utils.GetAreaContext context, int current_column_number)
		{
			SolutionHelperAdaptor solution_helper_adaptor = new SolutionHelperAdaptor_FOFootnote(this);
			SolutionHelper helper = new SolutionHelper();
			helper.createPartialSolutionsForVerticalLayout(
				rc, stack, sol, context, solution_helper_adaptor, current_column_number);
		}

		// implements BlockLevelNode
		public override BlockLevelNode splitImpl(
			RenderingContext rc, AreaStack stack, FORegion region, Solution best,
			GenericList regionUnpositionedBlocks, int current_column_number)
		{
			SolutionHelperAdaptor solution_helper_adaptor = new SolutionHelperAdaptor_FOFootnote(this);
			SolutionHelper helper = new SolutionHelper();
			return helper.splitForVerticalLayout(
				rc, stack, region, best, solution_helper_adaptor, regionUnpositionedBlocks, current_column_number);
		}

	}
}
