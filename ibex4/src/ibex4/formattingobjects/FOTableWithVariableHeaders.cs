/*
 * Lays out tables whose header and footer are not stored but looked up from the last row of the
 * last body. They are present only when their byte offset is non-zero. An in-final-format flag is
 * raised around repositioning and around relayout after a split. While it is up, the header is
 * positioned, and in the collapsed variant the footer takes part in border collapse. Splits use a
 * SolutionHelper with adaptors that report non-fixed headers and always use split code. After a
 * split, the separate-border adaptor strips borders at the break, while the collapsed one lays the
 * head out again in final format.
 */
using System;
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
	/// Base adaptor for these tables. It reports that headers are not fixed and that the split code
	/// path is always used, and it keeps the typed table.
	/// </summary>
	internal class SolutionHelperAdaptor_FOTable_Variable : SolutionHelperAdaptor_FOTable
	{
		protected FOTableWithVariableHeaders _var_table;

		public SolutionHelperAdaptor_FOTable_Variable(FOTableWithVariableHeaders block) : base(block)
		{
			_var_table = block;
		}

		public override bool getHeadersAreFixed()
		{
			return false;
		}

		public override bool getAlwaysUseSplitCode()
		{
			return true;
		}

	}





	internal class SolutionHelperAdaptor_FOTable_Variable_Separate : SolutionHelperAdaptor_FOTable_Variable
	{

		public SolutionHelperAdaptor_FOTable_Variable_Separate(FOTableWithVariableHeaders block) : base(block)
		{
		}

		/// <summary>
		/// There is no header-setting step here, because the head's header and footer are looked up
		/// from its last row. Only the borders at the break are removed before repositioning.
		/// </summary>
		public override void postSplitProcessing(RenderingContext rc, AreaStack stack, FORegion region, BlockLevelNode head, bool didSplitLastRow)
		{
			FOTable head2 = (FOTable) head;

			postSplitProcessing_removeAfterBorderFromHead(head2);

			postSplitProcessing_removeBeforeBorderFromRemainder();

			head2.repositionHeaderBodiesAndFooter();
		}

	}

	internal class SolutionHelperAdaptor_FOTable_Variable_Collapsed : SolutionHelperAdaptor_FOTable_Variable
	{

		public SolutionHelperAdaptor_FOTable_Variable_Collapsed(FOTableWithVariableHeaders block) : base(block)
		{
		}

		public override void postSplitProcessing(RenderingContext rc, AreaStack stack, FORegion region, BlockLevelNode head, bool didSplitLastRow)
		{
			// The cast assumes the head came from a variable-header table.
			FOTableWithVariableHeaders head2 = (FOTableWithVariableHeaders) head;

			// Final format is raised for this relayout, so positionHeader places the header and
			// getFooterForBorderCollapse can return the footer. It is lowered again once layout is
			// done.
			head2.setInFinalFormat(true);

			FOTableHeader header = head2.getHeader();
			if (header != null)
			{
				// The header and footer found through the last row are re-parented to the head
				// fragment before it is laid out again.
				header.setParent(head2);
			}
			FOTableFooter footer = head2.getFooter();
			if (footer != null)
			{
				footer.setParent(head2);
			}

			// Unlimited block-progression space and no overflow discard make this a full relayout,
			// however much room is left.
			head2.positionChildBlocks(rc, stack, Int32.MaxValue, false, new Spacing(false));
			head2.setInFinalFormat(false);

		}

	}





	internal abstract class FOTableWithVariableHeaders : FOTable
	{

		private bool _in_final_format;
		/// <summary>
		/// A zero offset means no header; getHeader returns null in that case, even if rows carry
		/// headers.
		/// </summary>
		private long _header_byte_offset;
		private GenericMap _header_attributes;
		/// <summary>
		/// A zero offset means no footer, and getFooter then returns null.
		/// </summary>
		private long _footer_byte_offset;
		private GenericMap _footer_attributes;

		public FOTableWithVariableHeaders(RenderingContext rc) : base(rc)
		{

		}


		public override bool getHeadersAndFootersAreDynamic()
		{
			return true;
		}

		/// <summary>
		/// Returns null when the table is empty, the header offset is 0 or there is no last child.
		/// Otherwise it returns whatever header the last body reports for its last row.
		/// </summary>
		public override FOTableHeader getHeader()
		{

			if (empty())
			{
				return null;
			}
			if (_header_byte_offset == 0L)
			{
				return null;
			}
			FOTableBody last_child = (FOTableBody) this.getLastChild();
			if (last_child == null)
			{
				return null;
			}
			FOTableHeader potential_header = last_child.getHeaderFromLastRow();
			return potential_header;
		}

		public void setInFinalFormat(bool fin)
		{
			_in_final_format = fin;
		}

		public bool getInFinalFormat()
		{
			return _in_final_format;
		}

		/// <summary>
		/// Mirrors getHeader but uses the footer offset and the last row's footer.
		/// </summary>
		public override FOTableFooter getFooter()
		{

			if (empty())
			{
				return null;
			}
			if (_footer_byte_offset == 0L)
			{
				return null;
			}
			FOTableBody last_child = (FOTableBody) this.getLastChild();
			if (last_child == null)
			{
				return null;
			}
			FOTableFooter potential_foot = last_child.getFooterFromLastRow();
			return potential_foot;

		}

		/// <summary>
		/// Returns this so that calls can be chained.
		/// </summary>
		public FOTableWithVariableHeaders setHeaderByteOffset(long off)
		{
			_header_byte_offset = off;
			return this;
		}

		public long getHeaderByteOffset()
		{
			return _header_byte_offset;
		}

		public FOTableWithVariableHeaders setFooterByteOffset(long off)
		{
			_footer_byte_offset = off;
			return this;
		}

		public void setFooterAttributes(GenericMap attrs)
		{
			_footer_attributes = attrs;
		}

		public void setHeaderAttributes(GenericMap attrs)
		{
			_header_attributes = attrs;
		}

		public GenericMap getFooterAttributes()
		{
			return _footer_attributes;
		}

		public GenericMap getHeaderAttributes()
		{
			return _header_attributes;
		}

		public long getFooterByteOffset()
		{
			return _footer_byte_offset;
		}

		/// <summary>
		/// Unlike fixed-header tables, each row supplies its own header.
		/// </summary>
		protected override FOTableHeader getHeaderWhichAppliesToThisRowImpl(FOTableRow row)
		{
			return row.getApplicableHeader();
		}

		protected override FOTableFooter getFooterWhichAppliesToThisRowImpl(FOTableRow row)
		{
			return row.getApplicableFooter();
		}

		/// <summary>
		/// Positions a non-null header or footer at the current offset and lays out its contents
		/// with no size limit; null is ignored.
		/// </summary>
		private void format(RenderingContext rc, AreaStack stack, FOTableHeaderOrFooter part)
		{
			if (part != null)
			{
				part.calcTraits();
				LayoutManager.positionChildBlock(rc, stack, part, cumulative_block_progression_dimension);
				part.positionChildBlocks(rc, stack, Int32.MaxValue, false, new Spacing(false));
			}
		}

		/// <summary>
		/// The header for collapse is the same dynamic lookup as getHeader.
		/// </summary>
		public override FOTableHeader getHeaderForBorderCollapse()
		{
			return this.getHeader();
		}

		/// <summary>
		/// Same sequence as the fixed-header table, but the final repositioning is tied to the
		/// in-final-format flag.
		/// </summary>
		public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
		{

			if (empty())
			{
				return false;
			}


			calculateColumnWidthsIfRequired();

			cumulative_block_progression_dimension = 0;

			if (getDoesHeaderApplyToThisFragment())
			{
				positionHeader(rc, stack);
			}

			bool fits = true;

			foreach (FOTableBody body_ in _children)
			{

				body_.calcTraits();

				LayoutManager.positionChildBlock(rc, stack, body_, cumulative_block_progression_dimension);

				Spacing child_spacing = spacing.spawnChild(body_);

				int childBPDLimit = body_.getBlockProgressionDimensionLimit();
				bool childDiscardOverflow = body_.getDiscardOverflow(rc);
				fits = fits && body_.positionChildBlocks(rc, stack, childBPDLimit, childDiscardOverflow, child_spacing);

				spacing.absorbSpaceAfterFromLastChild(rc, child_spacing, body_);

				cumulative_block_progression_dimension += body_.allocation_block_progression_dimension;
			}

			if (getDoesFooterApplyToThisFragment())
			{
				positionFooter(rc, stack);
			}

			// Repositions only if all bodies fit and the table is not already in final format, so
			// a layout already running in final format does not reposition a second time. The flag
			// is raised meanwhile so that the header is placed.
			if (fits && !(getInFinalFormat()))
			{
				setInFinalFormat(true);
				repositionHeaderBodiesAndFooter();
				setInFinalFormat(false);
			}

			resetRowWidths(rc, stack);

			// The size is recomputed once, after the row widths are reset, whether or not the
			// table fit.
			recalcOwnBPD(rc);

			return fits;
		}

	}





	internal class FOTableWithVariableHeaders_Separate_Borders : FOTableWithVariableHeaders
	{

		public FOTableWithVariableHeaders_Separate_Borders(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// The footer is positioned whenever the fragment has one, in any format.
		/// </summary>
		public override void positionFooter(RenderingContext rc, AreaStack stack)
		{
			FOTableFooter footer = this.getFooter();
			position(rc, stack, footer);
		}

		/// <summary>
		/// Outside final format the header is not placed at all, so bodies start at offset 0.
		/// </summary>
		public override void positionHeader(RenderingContext rc, AreaStack stack)
		{
			if (getInFinalFormat())
			{
				FOTableHeader header = this.getHeader();
				position(rc, stack, header);
			}
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context)
		{

		SolutionHelperAdaptor helper_adaptor = new SolutionHelperAdaptor_FOTable_Variable_Separate(this);
		SolutionHelper helper = new SolutionHelper();
		helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, helper_adaptor);

		}

		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks)
		{

			SolutionHelper helper = new SolutionHelper();
			SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Variable_Separate(this);

			return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks);
		}

	}




	internal class FOTableWithVariableHeaders_Collapsed_Borders : FOTableWithVariableHeaders
	{

		public FOTableWithVariableHeaders_Collapsed_Borders(RenderingContext rc) : base(rc)
		{
		}

		public override void positionFooter(RenderingContext rc, AreaStack stack)
		{

			FOTableFooter footer = this.getFooter();

			if (footer != null)
			{
				collapseFooterBorders(this, footer);
			}

			position(rc, stack, footer);

		}

		public override void positionHeader(RenderingContext rc, AreaStack stack)
		{

			if (getInFinalFormat())
			{

				FOTableHeader header = this.getHeader();

				if (header != null)
				{
					collapseHeaderBorders(this, header);
				}

				position(rc, stack, header);
			}
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context)
		{

		SolutionHelperAdaptor helper_adaptor = new SolutionHelperAdaptor_FOTable_Variable_Collapsed(this);
		SolutionHelper helper = new SolutionHelper();
		helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, helper_adaptor);

		}

		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks)
		{

			SolutionHelper helper = new SolutionHelper();
			SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Variable_Collapsed(this);

			return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks);
		}

		/// <summary>
		/// Outside final format, or with no footer or an empty one, this returns null, so collapse
		/// proceeds without a footer.
		/// </summary>
		public override FOTableFooter getFooterForBorderCollapse()
		{

			if (getInFinalFormat())
			{
				FOTableFooter footer = this.getFooter();
				if (footer != null && !(footer.empty()))
				{
					return footer;
				}
			}

			return null;
		}


	}

}
