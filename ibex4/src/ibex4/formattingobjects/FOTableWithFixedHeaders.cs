/*
 * Lays out tables whose header and footer are fixed objects held in fields, with one variant for
 * separate borders and one for collapsed borders. positionChildElementsImpl places the header when
 * this fragment has one, then each body in turn at a running block-progression offset, then the
 * footer. When every body fits, it recomputes the table's own size and repositions the parts.
 * Partial solutions and splits are handed to a fresh SolutionHelper with an adaptor matching the
 * border model. After a split, the adaptor sets headers on both halves, fixes the borders at the
 * break and repositions the head.
 */
using Fraction = ibex4.layout.Fraction;

namespace ibex4.formattingobjects
{
	using ibex4.interfaces;
	using ibex4.visitors;
	using GenericIterator = ibex4.collections.GenericIterator;

	using GenericList = ibex4.collections.GenericList;

	using GenericMap = ibex4.collections.GenericMap;

	using AreaStack = ibex4.collections.AreaStack;

	using GenericStack = ibex4.collections.GenericStack;

	using ibex4;

	using ibex4.layout;
	using ibex4.regions;
	using ibex4.utils;
	using ibex4.utils.borderresolvers;
	using QName = ibex4.utils.QName;

	using ibex4.destinations.pdf.writers;
	using ibex4.destinations.pdf;
	using ibex4.renderer;


	/// <summary>
	/// Post-split adaptor for separate borders: the halves keep their own borders, so the borders
	/// meeting at the break are stripped.
	/// </summary>
	internal class SolutionHelperAdaptor_FOTable_Fixed_Separate : SolutionHelperAdaptor_FOTable_Fixed
	{

		public SolutionHelperAdaptor_FOTable_Fixed_Separate(FOTableWithFixedHeaders block) : base(block)
		{
		}

		/// <summary>
		/// Repositioning comes last so that it sees the headers and borders changed by the three
		/// preceding steps.
		/// </summary>
		public override void postSplitProcessing(RenderingContext rc, AreaStack stack, FORegion region, BlockLevelNode head, bool didSplitLastRow)
		{
			// The cast assumes the head was produced by a fixed-header table; any other node type
			// throws InvalidCastException.
			FOTableWithFixedHeaders head2 = (FOTableWithFixedHeaders) head;
			postSplitProcessing_setHeadersOnRemainderAndHead(rc, stack, head2);
			postSplitProcessing_removeAfterBorderFromHead(head2);
			postSplitProcessing_removeBeforeBorderFromRemainder();

			head2.repositionHeaderBodiesAndFooter();
		}

	}



	internal class SolutionHelperAdaptor_FOTable_Fixed_Collapsed : SolutionHelperAdaptor_FOTable_Fixed
	{

		public SolutionHelperAdaptor_FOTable_Fixed_Collapsed(FOTableWithFixedHeaders block) : base(block)
		{
		}

		/// <summary>
		/// Re-resolves only the after border of the head fragment's last row. That row is taken
		/// from the footer when one exists, otherwise from the last body. Sizes are then recomputed
		/// from the row up to the table.
		/// </summary>
		private void postSplitProcessing_recollapseLastBorder(RenderingContext rc, AreaStack stack, FOTableWithFixedHeaders head)
		{

			// With no head fragment or no stack there is nothing to recollapse.
			if (head == null || stack == null)
			{
				return;
			}


			FOTable table = head;
			if (table.empty())
			{
				return;
			}


			FOTableRow lastRow = null;
			FOTableBody aTableBody = null;

			FOTableFooter footer = table.getFooter();

			if (footer == null)
			{
				// With no footer, the last child is cast to a body, so the table's children must
				// be bodies.
				aTableBody = (FOTableBody) head.getLastChild();
			}
			else
			{
				aTableBody = footer;
			}

			// A group with no rows has no last row whose border could be resolved.
			if (aTableBody.empty())
			{
				return;
			}

			lastRow = aTableBody.getLastRow();

			// The resolver is built over the table's parent, the table and the chosen group, so
			// the after border can be resolved against all three.
			CollapsedBorderResolver border_resolver = new CollapsedBorderResolver(rc, table.getParent(), table, aTableBody);

			FOTableFooter footerWithAfterBorder = null;

			// The footer is passed only when present; with no footer the resolver gets null and
			// works from the last body alone.
			if (footer != null)
			{
				footerWithAfterBorder = footer;
			}

			bool retainAfterBorderOnSplit = table.getRetainAfterBorderOnSplit();
			border_resolver.resolveAfterBorderOnly(lastRow, footerWithAfterBorder, retainAfterBorderOnSplit);

			// Sizes are updated from the innermost level outwards, row, then group, then table, so
			// each level can use the new size of the one inside it.
			lastRow.recalcOwnBPD(rc);
			aTableBody.recalcOwnBPD(rc);
			head.recalcOwnBPD(rc);
		}

		/// <summary>
		/// Unlike the separate variant, no borders are removed at the break. Instead the head's
		/// last border is collapsed again.
		/// </summary>
		public override void postSplitProcessing(RenderingContext rc, AreaStack stack, FORegion region, BlockLevelNode head, bool didSplitLastRow)
		{
			FOTableWithFixedHeaders head2 = (FOTableWithFixedHeaders) head;

			postSplitProcessing_setHeadersOnRemainderAndHead(rc, stack, head2);
			postSplitProcessing_recollapseLastBorder(rc, stack, head2);

			head2.repositionHeaderBodiesAndFooter();
		}

	}




	/// <summary>
	/// Shared layout for tables whose header and footer do not vary from row to row.
	/// </summary>
	internal abstract class FOTableWithFixedHeaders : FOTable
	{

		/// <summary>
		/// Set through setHeader and setFooter and returned unchanged by every getter below; either
		/// may be null.
		/// </summary>
		protected FOTableFooter _footer;
		protected FOTableHeader _header;

		public FOTableWithFixedHeaders(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// Every row gets the same header whatever the row is.
		/// </summary>
		protected override FOTableHeader getHeaderWhichAppliesToThisRowImpl(FOTableRow row)
		{
			return this.getHeader();
		}

		protected override FOTableFooter getFooterWhichAppliesToThisRowImpl(FOTableRow row)
		{
			return this.getFooter();
		}

		public void setHeader(FOTableHeader header)
		{
			_header = header;
		}

		public void setFooter(FOTableFooter footer)
		{
			_footer = footer;
		}

		public override FOTableHeader getHeaderForBorderCollapse()
		{
			return _header;
		}

		public override FOTableFooter getFooterForBorderCollapse()
		{
			return _footer;
		}


		public override FOTableHeader getHeader()
		{
			return _header;
		}

		public override FOTableFooter getFooter()
		{
			return _footer;
		}

		public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
		{

		// An empty table positions nothing and reports that it does not fit.
		if (empty())
		{
			return false;
		}


		calculateColumnWidthsIfRequired();

		// Reset so that the first part placed starts at offset 0 and each body follows everything
		// placed before it.
		cumulative_block_progression_dimension = 0;

		if (getDoesHeaderApplyToThisFragment())
		{
			positionHeader(rc, stack);
		}

		bool fits = true;

		// The foreach casts each child to FOTableBody, so every child must be a body.
		foreach (FOTableBody body_ in _children)
		{

			body_.calcTraits();

			LayoutManager.positionChildBlock(rc, stack, body_, cumulative_block_progression_dimension);

			Spacing child_spacing = spacing.spawnChild(body_);

			int childBPDLimit = body_.getBlockProgressionDimensionLimit();
			bool childDiscardOverflow = body_.getDiscardOverflow(rc);
			// Once one body fails, `fits &&` short-circuits. For bodies A (fits), B (fails) and C,
			// C still gets a position and adds to the offset, but its rows are not laid out.
			fits = fits && body_.positionChildBlocks(rc, stack, childBPDLimit, childDiscardOverflow, child_spacing);

			spacing.absorbSpaceAfterFromLastChild(rc, child_spacing, (BlockLevelNode) body_);

			// The running offset grows by each body's allocation, e.g. bodies of 100 and 50 move
			// it from 0 to 100 to 150.
			cumulative_block_progression_dimension += body_.allocation_block_progression_dimension;
		}

		if (getDoesFooterApplyToThisFragment())
		{
			positionFooter(rc, stack);
		}

		// Final sizing and repositioning happen only when all bodies fit.
		if (fits)
		{
			recalcOwnBPD(rc);
			repositionHeaderBodiesAndFooter();
		}

		// Row widths are reset whether or not the table fit, and the size is recomputed again
		// afterwards.
		resetRowWidths(rc, stack);

		recalcOwnBPD(rc);
		return fits;


		}

	}




	internal class FOTableWithFixedHeaders_Separate_Borders : FOTableWithFixedHeaders
	{

		public FOTableWithFixedHeaders_Separate_Borders(RenderingContext rc) : base(rc)
		{
		}

		public override void positionHeader(RenderingContext rc, AreaStack stack)
		{
			position(rc, stack, _header);
		}

		public override void positionFooter(RenderingContext rc, AreaStack stack)
		{
			position(rc, stack, _footer);
		}

		/// <summary>
		/// A new adaptor and helper are made on each call, so no split state is kept on the table
		/// between calls.
		/// </summary>
		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context)
		{

		SolutionHelperAdaptor helper_adaptor = new SolutionHelperAdaptor_FOTable_Fixed_Separate(this);
		SolutionHelper helper = new SolutionHelper();
		helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, helper_adaptor);

		}

		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks)
		{

		SolutionHelper helper = new SolutionHelper();
		SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Fixed_Separate(this);

		return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks);

		}

	}




	internal class FOTableWithFixedHeaders_Collapsed_Borders : FOTableWithFixedHeaders
	{

		public FOTableWithFixedHeaders_Collapsed_Borders(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// Header borders are collapsed against the table before the header is placed. A null
		/// header skips the collapse but is still passed to position.
		/// </summary>
		public override void positionHeader(RenderingContext rc, AreaStack stack)
		{
		if (_header != null)
		{
			collapseHeaderBorders(this, _header);
		}
		position(rc, stack, _header);
		}

		/// <summary>
		/// Same order as the header: the footer's borders are collapsed before it is positioned.
		/// </summary>
		public override void positionFooter(RenderingContext rc, AreaStack stack)
		{
		if (_footer != null)
		{
			collapseFooterBorders(this, _footer);
		}
		position(rc, stack, _footer);
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context)
		{

		SolutionHelperAdaptor helper_adaptor = new SolutionHelperAdaptor_FOTable_Fixed_Collapsed(this);
		SolutionHelper helper = new SolutionHelper();
		helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, helper_adaptor);

		}

		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks)
		{

			SolutionHelper helper = new SolutionHelper();
			SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Fixed_Collapsed(this);

			return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks);
		}

	}

}
