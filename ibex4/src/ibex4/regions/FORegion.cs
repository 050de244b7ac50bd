/*
 * Models one page region: it owns three child reference areas (before-float, main and footnote),
 * queues of blocks still waiting to be positioned (normal, footnote, footnote separator and
 * before-float), and the column geometry used to place them. The name/type constructor leaves the
 * child areas unset, so constructChildAreas must run before calculateContentRectangle, Dispose,
 * accept or the layout methods touch them. Footnotes are queued, laid out into the footnote area
 * by layoutFootnotes, and their span heights are summed into a cached height. Marginalia blocks
 * are forwarded to the start or end extension region, and visitors walk the region and then its
 * children in order.
 */
using System;
using ibex4.creation;
using ibex4.destinations.pdf.writers;
using ibex4.visitors;
using ibex4.logging;
using ibex4.interfaces;
using ibex4.utils;
using ibex4.collections;
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.formatters;
using ibex4.layout;
using ibex4.constants;
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.exceptions;

namespace ibex4.regions {

	/// <summary> In ibex terms: there is a tree of
	/// PageSequence <- FlowRouting <- FORegion <- ReferenceArea <- SpanReferenceArea.
	/// 
	/// When the RegionBody has multiple columns, this only refers to one of the columns,
	/// and there is a tree of FlowRouting <- RegionSet <- FORegion for the columns.
	/// 
	/// </summary>

	internal abstract class FORegion : ObjectWithAttributes, AnObjectWithBorders, AReferenceArea, IDisposable, IPDFWritable, IVisitable {
		/// <summary>
		/// Targets for marginalia routing in addUnpositionedMarginaliaBlock; either may stay null.
		/// </summary>
		private FOExtensionRegionStart _extension_region_start;
		private FOExtensionRegionEnd _extension_region_end;
		/// <summary>
		/// Extension regions pass 1 here through their base constructor.
		/// </summary>
		private int _col_count;
		private int _gap;
		/// <summary>
		/// Zero means not computed yet; the column methods fill it in on first use.
		/// </summary>
		private int _oneColumnWidth;
		private int _total_width_available;
		private FlowRouting _flowRouting;
		private BeforeFloatReferenceArea _bfra;
		private FootnoteReferenceArea _fnra;
		private MainReferenceArea _mra;
		/// <summary>
		/// Cached sum of the footnote area's span heights, refreshed by layoutFootnotes and
		/// recalculateHeightOfFootnotes.
		/// </summary>
		private int _heightOfFootnotesInFNRA;
		private eRegionType _type;
		private string _name;
		private bool _exists;
		private GenericList _unpositionedNormalBlocks = new GenericList();
		private GenericList _unpositionedFootnoteBlocks = new GenericList();
		private GenericList _unpositionedFootnoteSeparatorBlocks = new GenericList();
		private GenericList _unpositionedBeforeFloats = new GenericList();
		
		/// <summary>
		/// Child areas are built at once and take their width from whatever content width the
		/// region has at this moment.
		/// </summary>
		public FORegion(RenderingContext rc) : base(rc) {
			constructChildAreas(rc);
		}


		/// <summary>
		/// Leaves the three child areas null; callers must run constructChildAreas before anything
		/// that reaches them.
		/// </summary>
		public FORegion(RenderingContext rc, string name, eRegionType type, int col_count) : base(rc) {
			_name = name;
			_type = type;
			_col_count = col_count;
		}

		public GenericList getUnpositionedNormalBlocks() {
			return _unpositionedNormalBlocks;
		}


		/// <summary>
		/// Unlike the footnote adders, this does not check for duplicates.
		/// </summary>
		public void addUnpositionedNormalBlock(BlockLevelNode block) {
			_unpositionedNormalBlocks.push_back(block);
		}
		/// <summary>
		/// Keeps the list's order, appending after blocks already queued; an empty list adds
		/// nothing.
		/// </summary>
		public void addUnpositionedNormalBlocks(GenericList list) {
			if (!GenericList.empty(list)) {
				_unpositionedNormalBlocks.add_range(list);
			}
		}
		#region Footnote Handling

		/// <summary>
		/// A footnote that is already queued is ignored, so queuing it again does not lay it out
		/// twice.
		/// </summary>
		public void addUnpositionedFootnoteBlock(FOFootnote block) {
			if (!_unpositionedFootnoteBlocks.contains(block)) {
				_unpositionedFootnoteBlocks.push_back(block);
			}
		}

        /// <summary>
        /// Separator blocks are loaded lazily: only when the queue is empty and a context is given
        /// is the footnote separator static content replayed from the current page sequence's
        /// intermediate-format header. Once filled, later calls return the queue without replaying;
        /// if there is no header the empty queue comes back.
        /// </summary>
        public GenericList getUnpositionFootnoteSeparatorBlocks(RenderingContext rc) {
            if (_unpositionedFootnoteSeparatorBlocks.empty() && rc != null)
            {
                IntermediateFormatHeader pageSequenceHeader = rc.getCurrentPageSequenceHeader();
                if (pageSequenceHeader != null)
                {
                    IntermediateFormatHeader fsfHeader = IntermediateFormat.getFootnoteSeparatorHeader(pageSequenceHeader);
                    if (fsfHeader != null)
                    {
                        // The context's disposing flag is raised only for the replay and lowered
                        // straight after it.
                        rc.setDisposing(true);
                        FOStaticContent sc = (FOStaticContent)XMLReplayHeader.getNodesFromFootnoteSeparatorStaticContent(rc, fsfHeader);                        
                        rc.setDisposing(false);
                        GenericList pushed_back_blocks = new GenericList();
                        foreach (object o in sc)
                        {
                            pushed_back_blocks.push_back(o);
                        }
                        _unpositionedFootnoteSeparatorBlocks.add_range_front(pushed_back_blocks);
                    }
                }
            }
            return _unpositionedFootnoteSeparatorBlocks;
        }

		/// <summary>
		/// No duplicate check here, unlike addUnpositionedFootnoteBlock.
		/// </summary>
		public void addUnpositionedFootnoteSeparatorBlock(FOFootnote block) 		{
            _unpositionedFootnoteSeparatorBlocks.push_back(block);
		}
		/// <summary>
		/// Each item is checked on its own, so only the blocks not yet queued are appended, in list
		/// order.
		/// </summary>
		public void addUnpositionedFootnoteBlocks(GenericList list) {
			if (!GenericList.empty(list)) {
				foreach (ObjectWithAttributes block in list) {
					if (!_unpositionedFootnoteBlocks.contains(block)) {
						_unpositionedFootnoteBlocks.push_back(block);
					}
				}
			}
		}


		public GenericList getUnpositionedFootnoteBlocks() {
			return _unpositionedFootnoteBlocks;
		}

        #endregion

		/// <summary>
		/// Children get the region's current content width and this region as parent; their block
		/// sizes are set later by calculateContentRectangle.
		/// </summary>
		public void constructChildAreas(RenderingContext rc) {

            _bfra = new BeforeFloatReferenceArea(rc);
            _bfra.allocation_inline_progression_dimension = _bfra.content_inline_progression_dimension = content_inline_progression_dimension;
            _bfra.setParent(this);

            _mra = new MainReferenceArea(rc);
            _mra.allocation_inline_progression_dimension = _mra.content_inline_progression_dimension = content_inline_progression_dimension;            
            _mra.setParent(this);

            _fnra = new FootnoteReferenceArea(rc);
            _fnra.setParent(this);
            _fnra.allocation_inline_progression_dimension = _fnra.content_inline_progression_dimension = content_inline_progression_dimension;
		}


        public string getName()
        {
            return _name;
        }

 		public eRegionType getType() {
			return _type;
		}
		public virtual bool getIsLimited() {
			return false;
		}


		public void setName(string s) {
			_name = s;
		}

		public FORegion setExists(bool b) {
			_exists = b;
			return this;
		}

		public bool empty()	{
			return ibex4.collections.GenericList.empty(_unpositionedNormalBlocks);
		}

		public bool getExists() {
			return _exists;
		}

		/// <summary>
		/// The content box is the allocation box less borders and padding, with width and height
		/// swapped when reference-orientation is 90 or 270. The rotation switch then sets origin
		/// and rotation and may override both sizes: at 90 with allocation width 500000 and height
		/// 700000, content width becomes 700000, height 500000 and origin y 700000, with no borders
		/// or padding taken off.
		/// </summary>
		public void calculateContentRectangle() {
			String reference_orientation = get(Ids.REFERENCE_ORIENTATION).getSpecifiedWithUnits();
			bool rotated = "90".Equals(reference_orientation) || "270".Equals(reference_orientation) ;
			if (rotated) {
				content_inline_progression_dimension = allocation_block_progression_dimension - getBordersAndPaddingBlockProgressionDimension();
				content_block_progression_dimension = allocation_inline_progression_dimension - getBorderAndPaddingInline();
			} else {
				content_block_progression_dimension = allocation_block_progression_dimension - getBordersAndPaddingBlockProgressionDimension();
				content_inline_progression_dimension = allocation_inline_progression_dimension - getBorderAndPaddingInline();
			}

			switch (getRotationDegreesChecked() ) {
			case 90:
				content_origin_offset_x = 0;
				content_origin_offset_y = (int) allocation_block_progression_dimension; // bpd here fine here because only called on region_body
				content_rotation_ccw_degrees = 90f;
				content_block_progression_dimension = allocation_inline_progression_dimension ;
				content_inline_progression_dimension =allocation_block_progression_dimension ;
				break;
			case 180:
				content_rotation_ccw_degrees = 180f;
				content_origin_offset_x = (int) allocation_inline_progression_dimension;
				content_origin_offset_y =   (int) allocation_block_progression_dimension;
				content_block_progression_dimension = allocation_block_progression_dimension - getBordersAndPaddingBlockProgressionDimension();
				content_inline_progression_dimension = allocation_inline_progression_dimension - getBorderAndPaddingInline();
				break;
			case 270:
				content_rotation_ccw_degrees = 270f;
				content_origin_offset_x = (int) allocation_inline_progression_dimension;
				content_origin_offset_y = 0; 
				content_block_progression_dimension =allocation_inline_progression_dimension;
				content_inline_progression_dimension =allocation_block_progression_dimension;
				break;
			// Only the unrotated case sets the content offsets, to the border plus padding on the
			// before and start sides.
			case 0:
			default:
				content_rotation_ccw_degrees = 0;
				content_offset_top_edge = getBorderAndPaddingBefore();
				content_offset_left_edge = getBorderAndPaddingStart();
				content_block_progression_dimension = allocation_block_progression_dimension - getBordersAndPaddingBlockProgressionDimension();
				content_inline_progression_dimension =allocation_inline_progression_dimension  - getBorderAndPaddingInline();
				break;
			} // end switch

			// Each child copies the region's fields and colours and takes the region's content
			// size as its own; rotation is zeroed because the child is placed relative to the
			// region, which already carries the rotation.
			if (_mra != null) {
				_mra.setAreaFieldsAndColorsFrom(this, true, false);
				_mra.allocation_block_progression_dimension = _mra.content_block_progression_dimension = content_block_progression_dimension;
				_mra.allocation_inline_progression_dimension = _mra.content_inline_progression_dimension = content_inline_progression_dimension;
				_mra.transform_basis = transformation_basis.containing_reference_area;
				_mra.content_rotation_ccw_degrees = 0; // because it's transformed relative to it's parent region
			}
			if (_fnra != null) {
				_fnra.setAreaFieldsAndColorsFrom(this, true, false);
				_fnra.allocation_block_progression_dimension = _fnra.content_block_progression_dimension = content_block_progression_dimension;
				_fnra.allocation_inline_progression_dimension = _fnra.content_inline_progression_dimension = content_inline_progression_dimension;
				_fnra.transform_basis = transformation_basis.containing_reference_area;
				_fnra.content_rotation_ccw_degrees = 0;
			}
			if (_bfra != null) {
				_bfra.setAreaFieldsAndColorsFrom(this, true, false);
				// The before-float area starts with zero block height, while the main and footnote
				// areas get the full content height.
				_bfra.allocation_block_progression_dimension = 0;
				_bfra.allocation_inline_progression_dimension = _bfra.content_inline_progression_dimension = content_inline_progression_dimension;
				_bfra.transform_basis = transformation_basis.containing_reference_area;
				_bfra.content_rotation_ccw_degrees = 0;
			}
		}

	
		/// <summary>
		/// Detaches from the parent and disposes all three children, which must exist by now.
		/// </summary>
		public void Dispose() {
			clearParent();
			_bfra.Dispose();
			_mra.Dispose();
			_fnra.Dispose();
			_bfra = null;
			_mra = null;
			_fnra = null;
			negateObjectNumber();
		}




		/// <summary>
		/// Children are processed in before-float, main, footnote order.
		/// </summary>
		public void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
			_bfra.performPostLayoutExpansionAndAlignment(rc);
			_mra.performPostLayoutExpansionAndAlignment(rc);
			_fnra.performPostLayoutExpansionAndAlignment(rc);
		}




		public bool alreadyHasUnpositionedNormalBlock(BlockLevelNode block)	{
			return _unpositionedNormalBlocks.contains(block);
		}

		public void removeUnpositionedNormalBlock(BlockLevelNode block)	{
			_unpositionedNormalBlocks.remove(block);
		}

		public bool alreadyHasUnpositionedFootnoteBlock(BlockLevelNode block)	{
			return _unpositionedFootnoteBlocks.contains(block);
		}

		public void removeUnpositionedFootnoteBlock(BlockLevelNode block)	{
			_unpositionedFootnoteBlocks.remove(block);
		}

		/// <summary> In the vocabulary of XSL-FO, the Footnote Reference Area </summary>
		/// <returns> the fnra </returns>
		public FootnoteReferenceArea getFootnoteReferenceArea() {
			return _fnra;
		}
		/// <summary> In the vocabulary of XSL-FO, the Main Reference Area </summary>
		/// <returns> the mra </returns>
		public MainReferenceArea getMainReferenceArea() {
			return _mra;
		}
		/// <summary> In the vocabulary of XSL-FO, the Before Float Reference Area </summary>
		/// <returns> the bfra </returns>
		public BeforeFloatReferenceArea getBeforeFloatReferenceArea() {
			return _bfra;
		}


		public virtual void layoutSeparator() {
		}


		public IPDFWriter getWriter() {
			return new RegionWriter();
		}



		/// <summary>
		/// overflow maps as follows: "auto" and any unlisted value keep the settings default,
		/// "visible" gives true and marks it as set explicitly, "hidden" and "scroll" give false.
		/// </summary>
		public Visibility getVisibility(RenderingContext rc) {
			Visibility visibility = new Visibility();
			get(Ids.OVERFLOW);
			visibility.visible = rc.Settings.OverflowIsVisible;
			string s = get(Ids.OVERFLOW).getString( this);
			if ("auto".Equals( s) ) {
				visibility.visible = rc.Settings.OverflowIsVisible;
			} else
			if ("visible".Equals( s) ) {
				visibility.setExplicitly = true;
				visibility.visible = true;
			} else if ("hidden".Equals( s) ) {
				visibility.visible = false;
			} else if ("scroll".Equals( s) ) {
				visibility.visible = false;
			}
			return visibility;
		}







		/* FOOTNOTES */

		public bool hasUnpositionedFootnotes() {
			return ! GenericList.empty(_unpositionedFootnoteBlocks);
		}

		public void removeFootnote(FOFootnote fn) {
            _fnra.removeFootnote(fn);
		}

		/// <summary>
		/// A visitor gathers the footnote anchor ids found inside the main area; the footnote area
		/// then gets both that list and the pending list to sort its footnotes against.
		/// </summary>
		public void moveFootnotesToPendingIfAnchorNotOnThisOrPriorPage(GenericList pendingFootnotesGoHere) {
			GenericList footnotesAnchorsOnPage = new GenericList();
			IVisitor v1 = new GetFootnoteIdsInsideMainReferenceArea(_mra, footnotesAnchorsOnPage);
			_mra.accept(v1);
			_fnra.retainOnlyFootnotesForTheseAnchorIds(pendingFootnotesGoHere, footnotesAnchorsOnPage);
		}

		public int getCountOfUnpositionedFootnotes() {
			return ibex4.collections.GenericList.size(_unpositionedFootnoteBlocks);
		}
		/// <summary>
		/// Every queued block is treated as an FOFootnote here.
		/// </summary>
		public int getCountOfUnpositionedFootnotesWithAnchorRendered() {
			if (ibex4.collections.GenericList.empty(_unpositionedFootnoteBlocks)) {
				return 0;
			}
			int count = 0;
			foreach (FOFootnote fo in _unpositionedFootnoteBlocks) {
				if (fo.getAnchorHasBeenRendered()) {
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// Sums block height plus space before and after over the given footnote area's positioned
		/// blocks. Non-footnote blocks such as separators always count, a footnote counts only if
		/// its number is in footnoteIdsOnPage, and the loop stops once nFootnotes footnotes have
		/// been seen. Example: separator 2000, footnote on the page 10000, footnote not on it 8000,
		/// nFootnotes 2: 2000 + 10000 = 12000.
		/// </summary>
		public int getHeightOfFootnotes(GenericList footnoteIdsOnPage, int nFootnotes, FootnoteReferenceArea fnra) {
			if (fnra == null) return 0;
			if (nFootnotes == 0 || GenericList.empty(footnoteIdsOnPage)) return 0;
			GenericList QQsplitSRAs = fnra.getPositionedBlocksFromAll_SRA_NRA();
			if (GenericList.empty(QQsplitSRAs)) return 0;
			int heightOfFootnotes = 0;
			int footnotesSeen = 0;
			foreach (ObjectWithAttributes obj in QQsplitSRAs) 	{
				if (footnotesSeen >= nFootnotes) break;
				if (obj is FOFootnote) {
					FOFootnote fo = (FOFootnote) obj;
					if (footnoteIdsOnPage.Contains(fo.getFootnoteNumber())) {
						heightOfFootnotes += obj.allocation_block_progression_dimension + obj.space_after + obj.space_before;
					}
					footnotesSeen++;

				} else {
					heightOfFootnotes += obj.allocation_block_progression_dimension + obj.space_after + obj.space_before;
				}
			}

			return heightOfFootnotes;
		}

		/// <summary>
		/// Counts every positioned block up to and including the firstNOnPage-th footnote. Example:
		/// separator 2000, footnotes of 10000 and 8000, firstNOnPage 1: the loop stops after the
		/// first footnote with 12000.
		/// </summary>
		public int getHeightOfFootnotes(int firstNOnPage) {
			if (_fnra == null) return 0;
			if (firstNOnPage == 0) return 0;
			GenericList QQsplitSRAs = _fnra.getPositionedBlocksFromAll_SRA_NRA();
			if (GenericList.empty(QQsplitSRAs)) return 0;
			int heightOfFootnotes = 0;
			int count_of_fn_spans = 0;
			foreach (ObjectWithAttributes obj in QQsplitSRAs) 	{
				if (obj is FOFootnote) {
					heightOfFootnotes += obj.allocation_block_progression_dimension + obj.space_after + obj.space_before;
					count_of_fn_spans++;
				} else {
					heightOfFootnotes += obj.allocation_block_progression_dimension + obj.space_after + obj.space_before;
				}
				if (count_of_fn_spans >= firstNOnPage) {
					break;
				}
			}
			return heightOfFootnotes;
		}


		/// <summary>
		/// Works on the footnote area of the stack's region, though the resulting height is stored
		/// in this region's cache.
		/// </summary>
		public void layoutFootnotes(RenderingContext rc, GenericList separatorBlocks, AreaStack stack) {
			LayoutManager lm = new LayoutManager();
			FORegion region = stack.getRegion();
			FootnoteReferenceArea fnra = region.getFootnoteReferenceArea();
			// The bottom three entries: page viewport, page reference area and this region.
			AreaStack layoutStack = new AreaStack(stack, 3);
			GenericList notYetPositionedFootnotes = region.getUnpositionedFootnoteBlocks();
			// Separators go on this working list so the queued footnotes are not changed by the
			// prepend below.
			GenericList footnotesAndSeparators = new GenericList(notYetPositionedFootnotes);

			// Push the separator so it gets drawn first (maybe out of sequence)
			footnotesAndSeparators.add_range_front(getUnpositionFootnoteSeparatorBlocks(rc));

			// The area is emptied first so that a second layout starts from scratch.
			fnra.clear();
			ValueCache2 vc = new ValueCache2(fnra);
			vc.store("allocation_offset_before_edge"); // Putting space_before on footnotes moves the offset, so restore it after.
			vc.store("content_offset_before_edge");
			lm.layout_footnote_region(rc, layoutStack, footnotesAndSeparators, null, null, true);
			vc.rollback();
			_heightOfFootnotesInFNRA  = 0;
			foreach (SpanReferenceArea fnsra in fnra.getSRAs())  {
				_heightOfFootnotesInFNRA += fnsra.allocation_block_progression_dimension;
			}
		}

		/// <summary>
		/// Returns null for an empty footnote. The split is measured against a share of the region
		/// height taken from settings (region height 700000 at 0.5 gives 350000). If no
		/// sub-solution is found it logs a warning and throws; otherwise it splits by the first
		/// sub-solution.
		/// </summary>
		private FOFootnote splitFootnote(RenderingContext rc, AreaStack stack, FOFootnote footnote) {
			if (footnote.empty()) {
				return null;
			}

			FORegion region = stack.getRegion();
			// The footnote is split against the region, so the stack is cut back to the region
			// (page viewport, page reference area, region).
			AreaStack stk = new AreaStack(stack, 3);
			Solution solution = new RegionSplittingSolution(region);
			GetAreaContext context = new GetAreaContext();

			context.setAtTopOfPage(false).setAtTopOfColumn(false).setMps((int) (region.allocation_block_progression_dimension * rc.Settings.OversizeFootnoteProportionOfRegionHeight));
			int alternative_number = 0;
			footnote.getPartialSolutions(rc, stk, solution, context, alternative_number);

			if (solution.getSubSolutionCount() < 1)	{
				string s = ("footnote at " + footnote.getXMLLocation() + " exceeds region height and cannot be split ");
				Logger.getLogger().warning("footnote at " + footnote.getXMLLocation() + " exceeds region height and cannot be split ");

				throw new IbexException( s);
			}
			FormatHelper formatHelper = new FormatHelper();
			new SolutionHelper();
			FormattingResult result = new FormattingResult();
			SolutionSet set = new SolutionSet();

			result.overflow = true;
			set.push_back(solution);
			formatHelper.chooseBestSolutionInTree(rc, region.allocation_block_progression_dimension, region, set, result);
            GenericList choice = new GenericList();
            GenericList subsolutions = solution.getSubSolutions();
            Solution chosen = (Solution) subsolutions.first();
			FOFootnote splitFootnote = (FOFootnote) footnote.split(rc, stk, region, chosen, null, alternative_number);
			return splitFootnote;
		}

		/// <summary>
		/// Same summation as at the end of layoutFootnotes, but on this region's own footnote area.
		/// </summary>
		public void recalculateHeightOfFootnotes() {
			_heightOfFootnotesInFNRA  = 0;
			FootnoteReferenceArea fnra = getFootnoteReferenceArea();
			foreach (SpanReferenceArea fnsra in fnra.getSRAs()) {
				_heightOfFootnotesInFNRA += fnsra.allocation_block_progression_dimension;
			}
		}

		public int getHeightOfFootnotes() {
			return _heightOfFootnotesInFNRA;
		}
		/// <summary>
		/// The value set here lasts until the next layout or recalculation overwrites it.
		/// </summary>
		public void setHeightOfFootnotes(int height) {
			_heightOfFootnotesInFNRA = height;
		}

		/// <summary>
		/// Visits the region, then each child in turn unless the visitor has reported that it is
		/// finished; pop runs in every case.
		/// </summary>
		public void accept(IVisitor visitor) {
			visitor.push(this);
			visitor.visit(this);
			if (! visitor.getFinished()) {
				_bfra.accept(visitor);
			}
			if (! visitor.getFinished()) {
				_mra.accept(visitor);
			}
			if (! visitor.getFinished()) {
				_fnra.accept(visitor);
			}
			visitor.pop();
		}

		public void setFlowRouting(FlowRouting fr) {
			_flowRouting = fr;
		}

		public FlowRouting getFlowRouting(RenderingContext rc) {
			return  _flowRouting;
		}

		public override string getDescriptionForErrorMessages() {
			return "region";
		}

		/// <summary>
		/// Tolerates children that were never built or were already released.
		/// </summary>
		public void deleteAllSpanReferenceAreas() {
			if (_bfra != null) {
				 _bfra.deleteAllSpanReferenceAreas();
			}
			if (_mra != null) {
				 _mra.deleteAllSpanReferenceAreas();
			}
			if (_fnra != null) {
				 _fnra.deleteAllSpanReferenceAreas();
			}
		}



		public int getColumnCount() {
			return _col_count;
		}

		public bool getIsMultiColumn() {
			return _col_count > 1;
		}

		public void setGap(int mps) {
			_gap = mps;
		}

		/// <summary>
		/// Offset is colno times (gap + column width). Example: width 300000, 3 columns, gap 12000
		/// gives column width (300000 - 24000) / 3 = 92000, so column 2 starts at 2 * 104000 =
		/// 208000.
		/// </summary>
		public int getXOffsetForColumn(int colno) {
					
			// The width is computed on first use and kept while it is non-zero.
			if (_oneColumnWidth == 0) {
				calculateOneColumnWidth();
			}
			int offset = colno * (_gap + _oneColumnWidth);
			return offset;
		}

		public int getColumnWidthIncludingGap() {
			if (_oneColumnWidth == 0) {
				calculateOneColumnWidth();
			}
			return _gap + _oneColumnWidth;
		}

		/// <summary>
		/// With no columns it logs a warning and leaves the width at zero, so callers come back
		/// here on their next call.
		/// </summary>
		private void calculateOneColumnWidth() {
			_total_width_available = _col_count * allocation_block_progression_dimension;
			int width_available = allocation_inline_progression_dimension;
			width_available -= ((_col_count - 1) * _gap);
			if (_col_count == 0) {
				Logger.getLogger().warning("FORegion has no columns");
				return ;
			}
			_oneColumnWidth = width_available / _col_count;
		}

		/// <summary>
		/// true returns the whole allocation width instead of one column.
		/// </summary>
		public int getColumnWidth(bool allColumns) {
			if (allColumns) {
				return allocation_inline_progression_dimension;
			}
			if (_oneColumnWidth == 0) {
				calculateOneColumnWidth();
			}
			return _oneColumnWidth;
		}
		public int getGap() {
			return _gap;
		}
		/// <summary>
		/// Returns this so calls can be chained.
		/// </summary>
		public FORegion setColumnData(int col_count, int gap) {
			_col_count = col_count;
			_gap = gap;
			return this;
		}

		/// <summary>
		/// Drops references without disposing the children, unlike Dispose; most methods cannot be
		/// used afterwards.
		/// </summary>
		public void release() {
			_flowRouting = null;
			_unpositionedNormalBlocks = null;
			_unpositionedFootnoteSeparatorBlocks = null;
			_unpositionedFootnoteBlocks = null;
			if (_mra != null) {
				_mra = null;
			}
			_bfra = null;
			_fnra = null;
		}
		public void addUnpositionedBeforeFloat(FOFloat_Before flote) {
			_unpositionedBeforeFloats.push_back(flote);
		}
		public GenericList getUnpositionedBeforeFloats() {
			return _unpositionedBeforeFloats;
		}
		public void addUnpositionedBeforeFloats(GenericList list) {
			if (! GenericList.empty(list)) {
				_unpositionedBeforeFloats.add_range(list);
			}
		}

		#region BiDi


		/// <summary>
		/// Returns at once when bidi is disabled or not needed. Otherwise a visitor collects the
		/// non-empty FOBlocks in the whole region tree, and each is processed while the context's
		/// final-bidi flag is raised.
		/// </summary>
		public void applyBidi(RenderingContext rc) {
			if (rc.Settings.DisableBIDI) {
				return ;
			}
			if (! rc.getBidiProcessingOrShapingRequired()) {
				return ;
			}
			GenericList litter = new GenericList();
			FindNonEmptyFOBlockVisitor visitor = new FindNonEmptyFOBlockVisitor(rc, litter);
			accept(visitor);
			if (GenericList.empty(litter)) {
				return ;
			}
			rc.setInFinalBidiProcessing(true);
			foreach (FOBlock node in litter) {
				node.applyBidiToBlock(rc);
			}
			
			rc.setInFinalBidiProcessing(false);
		}

		#endregion
		public override bool getBDPCanBeRecalculated() {
			return false;
		}
		public void setExtensionRegionStart(FOExtensionRegionStart ex) {
			_extension_region_start = ex;
		}
		public void setExtensionRegionEnd(FOExtensionRegionEnd ex) {
			_extension_region_end = ex;
		} 
		public FOExtensionRegionStart getExtensionRegionStart() {
			 return _extension_region_start;
		}
		public FOExtensionRegionEnd getExtensionRegionEnd() {
			 return _extension_region_end;
		}
		/// <summary>
		/// Routes by marginalia-destination-area: "start" or "end" goes to the matching extension
		/// region, or gives a warning and drops the block if that region is missing; other values
		/// are ignored. ExtensionRegion overrides this to queue the block itself.
		/// </summary>
		public virtual void addUnpositionedMarginaliaBlock(FOMarginalia block) {
			if (block == null) return;
			string position = block.get(Ids.MARGINALIA_DESTINATION_AREA).getSpecifiedWithUnits();
			if ("start".Equals(position)) {
				if (_extension_region_start == null) {
					Logger.getLogger().warning("marginalia at " + block.getXMLLocation() + " assigned to non-existent start region");
				} else {
					_extension_region_start.addUnpositionedMarginaliaBlock(block);
				}
			}
			if ("end".Equals(position)) {
				if (_extension_region_end == null) {
					Logger.getLogger().warning("marginalia at " + block.getXMLLocation() + " assigned to non-existent end region");
				} else {
					_extension_region_end.addUnpositionedMarginaliaBlock(block);
				}
			}			
		}

		/// <summary>
		/// A single-column region returns its content width. Otherwise the first column adds one
		/// column width and each further one adds width plus gap, stopping at the last column.
		/// Example: width 92000, gap 12000, start column 1, span 3, 3 columns: 92000 + 104000 =
		/// 196000.
		/// </summary>
		public virtual int getSpannedWidth(int current_column_number_zerobased, int span) {
			int ipd = 0;
			if(_col_count <= 1) {return content_inline_progression_dimension;}

			for (int x = current_column_number_zerobased; x < _col_count && x < (current_column_number_zerobased + span); x++) {
				if (x > current_column_number_zerobased) {
					ipd += getColumnWidthIncludingGap();
				} else {
					ipd += getColumnWidth(false);
				}
			}
			return ipd;
		}

		/// <summary>
		/// A region with no main area counts as empty; otherwise both the main and footnote areas
		/// must be empty.
		/// </summary>
		public bool getHasNothingInIt() {
			if (_mra == null) return true;
			if (_fnra == null) return _mra.getHasNothingInIt();
			return _mra.getHasNothingInIt() && _fnra.getHasNothingInIt();
		}
		
	}
}
