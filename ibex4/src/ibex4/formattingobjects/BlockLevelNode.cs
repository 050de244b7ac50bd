using System;
using System.Collections;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.logical;
using ibex4.utils;
using ibex4.constants;
using ibex4.collections;
using ibex4.layout;
using ibex4.regions;
using ibex4.logging;
using ibex4.exceptions;
using ibex4.xml;
using ibex4.xml.tags;
using ibex4.properties;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Base class for top level formatting objects which are directly inside flows
	/// Things like blocks, lines, footnotes, tables etc. Used to prevent strings
	/// diriectly going inside bricks pending a different style of layout where
	/// all objects are properly formatted.
	/// </summary>
	internal abstract class BlockLevelNode : BlockOrInlineLevelNode, 
		 AnObjectWithBorders,
		 AnObjectWhichCanBeSplit,
		 IFormattedLineOrBlock
	{
		// to stop unnecessary splitting we
		// stop splitting when less height will suffice:-
		internal static bool add_space_before_when_fitting = true;
		/// <summary>
		/// When true, a child's space before and after is counted when deciding whether a block
		/// fits whole without splitting.
		/// </summary>
		internal static bool add_space_after_when_fitting = true;

		/// <summary>
		/// Holds the height added by expandInRowBPDTo, and stays 0 when no expansion was needed.
		/// </summary>
		protected int _expansion_to_row_size = 0;
		bool _startsNewColumn = false;
		  // The first block in region will be true., everything else false.
		bool _relativePosnApplied = false;

		public abstract System.Object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit();

		public abstract void performPostLayoutExpansionAndAlignment(RenderingContext rc);

		/// <summary>
		/// Rows, list items and side-by-side captions place their children across the page.
		/// </summary>
		public override bool getHasMoreThanOneBlockHorizontally() { return false; }

		public abstract BlockLevelNode splitImpl(RenderingContext rc,
			AreaStack stack,
			FORegion region,
			Solution best,
			GenericList regionUnpositionedBlocks,
			int current_column_number);

		public BlockLevelNode(RenderingContext rc) : base(rc) { }

		public BlockLevelNode(RenderingContext rc, XMLContext context, GenericMap attrs) : base(rc)
		{
			createProperties(context, attrs);
		}

		/// <summary>
		/// for formattingobjects, because of CloneWithoutObjectState
		/// </summary>
		public override Object Clone()
		{
			BlockLevelNode o;
			o = (BlockLevelNode) base.Clone(); 
			return o;
		}

		/// <summary>
		/// Returns mps minus both offsets, e.g. 100000 with a 5000 start and a 3000 end gives
		/// 92000. The result can be negative.
		/// </summary>
		protected int subtractStartAndEnd(int mps, short startAttrId, short endAttrId)
		{
			int start_offset = get(startAttrId).getMps(this);
			int end_offset = get(endAttrId).getMps(this);
			mps -= start_offset;
			mps -= end_offset;
			return mps;
		}

		public int getBordersAndPaddingInlineProgressionDimension()
		{
			int result= 0;
			result = getBorderAndPaddingStart();
			int padding_and_borders_at_right = getPaddingEnd();
			result += getBorderWidthEnd();
			result += padding_and_borders_at_right;
			return result;
		}

		/// <summary>
		/// height of top and bottom padding of this object only.
		/// </summary>
		protected int amountOfBlockPDPadding()
		{			
			int padding_and_borders_block_direction =
				getPaddingBefore() + getPaddingAfter();
			return padding_and_borders_block_direction;
		}

		/// <summary>
		/// This can be a bit expensive - if it's important that you cache it in method scope
		/// don't worry about caching at this level inside the class.
		/// </summary>
		public AbstractFlowOrStaticContent getContainingFlowOrStaticContent()
		{
			// Walks up the parent chain. It throws rather than returning null, so callers never
			// get a missing flow back.
			ObjectWithAttributes fob = getParent();
			while (fob != null&&!(fob is AbstractFlowOrStaticContent))
			{
				fob = fob.getParent();
			}
			if (fob == null)
			{
				throw new IbexException("Cannot locate parent flow of block");
			}
			return ((AbstractFlowOrStaticContent)fob);
		}

		public FOFlow getContainingFlow()
		{
			// SLOW.
			ObjectWithAttributes fob = getParent();
			while (fob != null&&!(fob is FOFlow))
			{
				fob = fob.getParent();
			}
			if (fob == null)
			{
				throw new IbexException("Cannot locate parent flow of block");
			}
			return ((FOFlow)fob);
		}

		/// <summary> 
		/// Shared function to move between content and block size.
		/// </summary>
		public int expandContentWidthToGetBlockWidth(int contentWidth)
		{
			int totalWidth = contentWidth + this.getBorderAndPaddingInline();
			return totalWidth;
		}



		public override String getDescriptionForErrorMessages()
		{
			return "block";
		}

		/// <summary> 
		/// Used by our getCanBeSplit implementations
		/// to avoid putting space before at the top of the next page.
		/// This can happen if
		/// there is not enough height on the page for the part we splitting off.
		/// Really we should be setting stuff to zero when we come to split it, as we don't know at this point...
		/// ... but no harm making the check anyway.
		/// </summary>
		private bool getSpaceBeforeIsTooBig(GetAreaContext context)
		{
			// Space before larger than what is left means the block must move on. At the top of a
			// page it is allowed, since moving on would not help.
			if (space_before > context.getMps()&&
				!context.getAtTopOfPage())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Similar for padding.
		/// </summary>
		private bool getPaddingIsTooBig(GetAreaContext context)
		{
			if (context.padding > context.getMps()
				&&!context.getAtTopOfPage())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Used to see if we should return false immediately because this block
		/// has keep together and doesn't fit on this page.  If it does have
		/// keep together and doesn't fit on this page we may be able to return
		/// false the first time round to get us to the top of the next page where we
		/// can then be split.
		/// </summary>
		private bool getKeepTogetherAndNotAtTopOfPage(RenderingContext rc, GetAreaContext context,
			GetAreaContext childContext)
		{
			// Keep-together forbids a split only when the whole block does not fit in the child's
			// remaining height and a fresh page is still to come.
			if (getKeepTogetherInPageOrColumn(rc, childContext.getMps())
				&&!context.getAtTopOfPage()
				// If the whole block fits, then we don't need to worry about keeping together:
				&&allocation_block_progression_dimension > childContext.getMps())
			{
				return true;
			}
			return false;
		}

		/// <summary> 
		/// to be overridden as needed - this one only deals with keep together widoes and orphans
		/// (used by FOBlock).
		/// </summary>
		/// <returns>
		/// true if the widows and orphans setting would prevent this block or its children
		/// from being split.
		/// </returns>
		public virtual bool getWidowsAndOrphansPreventSplit(int widows, int orphans)
		{
			return false;
		}

		protected virtual IEnumerable getChildrenDownPageForSplitting()
		{
			return null;
		}

		protected virtual int getSizeOfHeader()
		{
			return 0;
		}

		protected virtual int getSizeOfTrailer()
		{
			return 0;
		}

  
		/// <summary>
		/// return a boolean indicating whether this object can be split.
		/// The output context will be adjusted to take into account any splitting
		/// of child objects that would add to the overall ability to split
		/// the block.
		/// </summary>
		/// <param name="inputContext">
		/// the context indicating how much height left etc.
		/// </param>
		public bool getCanBeSplit(RenderingContext rc, GetAreaContext inputContext)
		{

			// Works on a copy so the caller's context is never changed.
			GetAreaContext context = new GetAreaContext(inputContext);
			if (getSpaceBeforeIsTooBig(context))
			{
				// can't be split here, try again at the top of the next page.
				return false;
			}

			// The padding is stored on the copy before the check, because getPaddingIsTooBig reads
			// context.padding.
			context.padding = getBordersAndPaddingBlockProgressionDimension();
			if (getPaddingIsTooBig(context))
			{
				// can't be split here, try again at the top of the next page.
				return false;
			}

			int total = allocation_block_progression_dimension;
			if (add_space_before_when_fitting)
			{
				total += space_before;
			}
			if (add_space_after_when_fitting)
			{
				total += space_after;
			}
			// Fits whole, so no split is needed. This uses a strict less-than, so an exact fit
			// goes on to the split checks.
			if (total < context.getMps())
			{ 
				return true;
			}

			GetAreaContext childContext = new GetAreaContext(context);	
			childContext.setChildContextMPSFromParentContext(context, this);

			// Repeated headers and trailers take room on each part, so they shrink the height left
			// for the content.
			childContext.reduceMpsBy(getSizeOfHeader());
			childContext.reduceMpsBy(getSizeOfTrailer());
			if (getKeepTogetherAndNotAtTopOfPage(rc, context, childContext))
			{
				return false;
			}

			int orphans = getOrphans();
			int widows = getWidows();
			if (getWidowsAndOrphansPreventSplit(widows, orphans))
			{
				return false;
			}

			int available = childContext.getMps();
		
			// Zero or negative room after borders, padding, header and trailer leaves no room for
			// a first part.
			if (available <= 0)
			{
				return false; // can't split.
			}

			if (getHasMoreThanOneBlockHorizontally())
			{
				return (getCanBeSplit_HorizontalContent(rc, childContext, available));
			}
			else
			{
				return (getCanBeSplit_VerticalContent(rc, childContext, available));
			}
		}

		protected virtual bool getCanBeSplit_WidowsOrphans(RenderingContext rc, GetAreaContext childContext)
		{
			return true;
		}

		public bool getCanBeSplit_VerticalContent(RenderingContext rc, GetAreaContext childContext, int available)
		{
			
			if (!getCanBeSplit_WidowsOrphans(rc, childContext))
			{
				return false;
			}

			IEnumerable e = getChildrenDownPageForSplitting();
			if (e == null)
			{
				return false;
			}
			IEnumerator enumerator = e.GetEnumerator();
			if (!enumerator.MoveNext())
			{
				// we have no children
				return false;
			}
			// we have children:
			int extra = 0;
			bool processedFirstChild = false;
			// Adds up the first child plus any following children chained to it by keep-with-next,
			// because these have to go on the page together.
			foreach (ObjectWithAttributes o in e)
			{
				int amountThisObjectTakes = o.allocation_block_progression_dimension;
				if (add_space_before_when_fitting)
				{
					amountThisObjectTakes += o.space_before;
				}
				if (add_space_after_when_fitting)
				{
					amountThisObjectTakes += o.space_after;
				}
				if (processedFirstChild)
				{
					if (!o.getHasKeepWithNextWithinPageOrColumn())
					{
						break; // stop - we don't want to go on.
					}
					else
					{
						extra+= amountThisObjectTakes;
					}
				}
				else
				{
					extra += amountThisObjectTakes;
					processedFirstChild = true;
				}
			}
			// The kept group fits, so a split after the group is possible without looking at each
			// child.
			if (extra < available)
			{
				return true;
			}
			// not enough space:
			e = (IEnumerable) getChildrenDownPageForSplitting();
			if (e == null)
			{
				return false;
			}
			// The group does not fit, so every child must be able to split. One child that cannot
			// split makes this block unsplittable.
			foreach (ObjectWithAttributes o in e)
			{
				if (o is AnObjectWhichCanBeSplit)
				{
					AnObjectWhichCanBeSplit o2 = (AnObjectWhichCanBeSplit) o;
					if (!o2.getCanBeSplit(rc, childContext))
					{
						return false;
					}
				}
				else
				{
					// can't split it, so can't split this
					return false;
				}
			}
			return true;
		}

		public bool getCanBeSplit_HorizontalContent(RenderingContext rc, GetAreaContext childContext, int available)
		{
			// Callers only reach this when getHasMoreThanOneBlockHorizontally is true, so this
			// node must implement IHorizontalChildren or the cast throws.
			IHorizontalChildren hc = (IHorizontalChildren)this;
			GenericList v = hc.getHorizontalChildren();
			// With no horizontal children there is nothing to stop a split.
			if (v == null || v.Count == 0)
			{
				return true;
			}
			foreach (ObjectWithAttributes o in v)
			{
				// Note: if they are returned, these will certainly be ObjectWithAttributes
				if (o is AnObjectWhichCanBeSplit)
				{
					AnObjectWhichCanBeSplit o2 = (AnObjectWhichCanBeSplit) o;
					if (!o2.getCanBeSplit(rc, childContext))
					{
						// stop because all must fit.
						return false;
					}
				}
				else
				{
					return false;
				}
			}                     
			return true;
		}

		/// <summary>
		/// The join between parts loses its border unless the border is to be kept on a split.
		/// </summary>
		public void suppressBottomBorderOfLeadingPart()
		{
			// conditionality removed..v2.9.8 change as a result of feed back on style mailing list
			if(!getRetainAfterBorderOnSplit())
			{
				setBorder(border_side.bottom, border_style.none);
			}
		}

		public void suppressTopBorderOfTrailingPart()
		{
			// conditionality removed..v2.9.8 change as a result of feed back on style mailing list
			if(!getRetainBeforeBorderOnSplit())
			{
				setBorder(border_side.top, border_style.none);
			}
		}

		public virtual void initialiseHead(ObjectWithAttributes source)
		{
			if (source != null)
			{
				setParent(source.getParent());
			}

			// This line uses source without a null check, so source must not be null here, despite
			// the check above.
			traits_rtl = source.traits_rtl;

			setAreaFieldsAndColorsFrom(source, false, true);
			appendAttributesFrom(source);
			start_encroachment = 0;
						
			invalidateIndentCaches();

			setBordersToCloneOf(source);

			_location_line = source.getXMLLocationLine();
			_location_pos =  source.getXMLLocationPos();
			setCompletelyLoaded(source.getCompletelyLoaded());

			// PATCH - 30-01-2009
			if(source._floats_contained_in_this_ref_area != null)
			{
				this._floats_contained_in_this_ref_area = source._floats_contained_in_this_ref_area;
				source._floats_contained_in_this_ref_area = null;
			}

			moveMarkersFrom(source);
		}

		/// <summary>
		/// CSS Style spec - http://www.w3.org/TR/CSS2/visuren.html#relative_positioning :
		/// This function deals with the adjustement of the offset when this box's
		/// 'position' has value relative -
		/// in other words, when any 'relative' position shifting or adjustement is required.
		/// </summary>
		protected void applyAnyRelativePositioning()
		{
			if(_relativePosnApplied)
			{
				return;
			}

			// Get the position setting - if "static" or "auto" return without doing anything:
			Property pos_prop = get(Ids.RELATIVE_POSITION);
			// Auto stands for static, so nothing moves.
			if(pos_prop.getIsAuto(this))
			{
				return;
			}
			String pos_string = pos_prop.getString(this);
			if(!"relative".Equals(pos_string))
			{
				return;
			}

			// Get the offset properties:
			Property left_prop = get(Ids.LEFT);
			Property right_prop = get(Ids.RIGHT);
			Property top_prop = get(Ids.TOP);
			Property bottom_prop = get(Ids.BOTTOM);

			// Work out what to do and then do it:
			int x_offset_change = 0;
			int y_offset_change = 0;
			// Left wins over right and top over bottom. Right and bottom shift the other way, e.g.
			// right=5pt gives x -5000.
			if(!left_prop.getIsAuto(this))
			{
				x_offset_change = left_prop.getMps(this);
			}
			else if(!right_prop.getIsAuto(this))
			{
				x_offset_change = -(right_prop.getMps(this));
			}

			if(!top_prop.getIsAuto(this))
			{
				y_offset_change = top_prop.getMps(this);
			}
			else if(!bottom_prop.getIsAuto(this))
			{
				y_offset_change = -(bottom_prop.getMps(this));
			}

			offsetObject(x_offset_change, y_offset_change);

			_relativePosnApplied = true;
		}

		/// <returns>false if a child is not empty.</returns>
		public virtual bool position_child_elements_impl(RenderingContext rc,
			AreaStack stack,
			int bpd_limit, 
			bool discardOverflow,
			Spacing spacing,
			int current_column_number_zerobased)
		{
			return true;
		}

		/// <summary>
		/// Caps a requested width at the content width of the parent. An absolutely positioned
		/// block is out of the flow, and a parent without a width yet gives no cap.
		/// </summary>
		public int getMaxWidthFitsWithinParentWidth(bool is_absolutely_positioned, int requested_width)
		{
			if (is_absolutely_positioned)
			{
				return requested_width;
			}
			ObjectWithAttributes parent = getParent();
			if (parent == null || parent.content_inline_progression_dimension <= 0)
			{
				return requested_width;
			}
			return Math.Min(requested_width, parent.content_inline_progression_dimension);
		}

		/// <summary>
		/// After a split, floats whose anchors went to the part split off no longer belong to
		/// this reference area, so only the floats anchored inside it are kept.
		/// </summary>
		public void removeFloatsForBlocksSplitOff()
		{
			if (_floats_contained_in_this_ref_area == null)
			{
				return;
			}
			GenericList kept = new GenericList();
			foreach (ObjectWithAttributes o in _floats_contained_in_this_ref_area)
			{
				FOFloatBase f = o as FOFloatBase;
				ObjectWithAttributes anchor = (f == null) ? null : f.getAnchor() as ObjectWithAttributes;
				ObjectWithAttributes a = anchor;
				while (a != null && !Object.ReferenceEquals(a, this))
				{
					a = a.getParent();
				}
				// A float with no anchor to follow stays where it is.
				if (anchor == null || a != null)
				{
					kept.push_back(o);
				}
			}
			_floats_contained_in_this_ref_area = kept;
		}

		private void setInlineProgressionDimensionIfSpecified_Optimum(bool is_absolutely_positioned,
			Property opt_prop)
		{
			int preferred_value;
			preferred_value = opt_prop.getMps(this);
			// Border and padding are added to the specified width before it is compared with the
			// current allocation, and the width only grows, never shrinks.
			preferred_value += getBorderAndPaddingInline();
			if (allocation_inline_progression_dimension
				< preferred_value) 
			{
				// The grown width is capped so it fits within the parent's width.
				preferred_value = getMaxWidthFitsWithinParentWidth(is_absolutely_positioned,
					preferred_value);

				allocation_inline_progression_dimension = preferred_value;

				// The content width is derived again so it stays equal to the allocation minus
				// borders and padding.
				content_inline_progression_dimension
					= allocation_inline_progression_dimension
					- getTotalBordersAndPaddingInlineDirection();
			}        
		}

		private void setInlineProgressionDimensionIfSpecified_Minimum(bool is_absolutely_positioned,
			Property opt_prop)
		{
			int preferred_value;
			preferred_value = opt_prop.getMps(this);
			preferred_value += getBorderAndPaddingInline();
			if (allocation_inline_progression_dimension
				< preferred_value) 
			{
				preferred_value = getMaxWidthFitsWithinParentWidth(is_absolutely_positioned,
					preferred_value);

				allocation_inline_progression_dimension = preferred_value;

				content_inline_progression_dimension
					= allocation_inline_progression_dimension
					- getTotalBordersAndPaddingInlineDirection();
			}        
		}

		protected void setInlineProgressionDimensionIfSpecified() 
		{
			// The optimum is used first. The minimum is used only when the optimum is auto, and if
			// both are auto nothing changes.
			bool is_absolutely_positioned = this.getIsAbsolutelyPositioned();
			if (!getHasProperty(Ids.INLINE_PROGRESSION_DIMENSION))
			{
				return;
			}
			// ok use opt (minimum if opt is auto).
			Property ipd = get(Ids.INLINE_PROGRESSION_DIMENSION);
			Property opt_prop = ipd.get(Ids.OPTIMUM);
			if (!opt_prop.getIsAuto(this))
			{
				setInlineProgressionDimensionIfSpecified_Optimum(
					is_absolutely_positioned, opt_prop);
			}
			else
			{
				Property min_prop = ipd.get(Ids.MINIMUM);
				if (!min_prop.getIsAuto(this))
				{
					setInlineProgressionDimensionIfSpecified_Minimum(
						is_absolutely_positioned, min_prop);
				}
			}
		}

		/// <summary>
		/// A specified minimum block-progression-dimension grows the block to that height, borders
		/// and padding included; the block never shrinks. Only the leading part of a split block
		/// grows, and a minimum taller than the region is ignored with a warning.
		/// </summary>
		public void setBlockProgressionDimensionIfSpecified(bool bParentIsReferenceArea)
		{
			if (getHasBeenSplit() && !getIsLeadingPart())
			{
				return;
			}
			if (!OrientationHelper.isHorizontal(this) || !getHasProperty(Ids.BLOCK_PROGRESSION_DIMENSION))
			{
				return;
			}
			Property min_prop = get(Ids.BLOCK_PROGRESSION_DIMENSION).get(Ids.MINIMUM);
			if (min_prop.getIsAuto(this))
			{
				return;
			}
			int preferred_value = min_prop.getMps(this) + getBordersAndPaddingBlockProgressionDimension();
			if (allocation_block_progression_dimension >= preferred_value)
			{
				// A block container sums its children into the content size and adds borders and
				// padding only after this call, so the content size is raised too.
				content_block_progression_dimension = Math.Max(content_block_progression_dimension,
					preferred_value - getBordersAndPaddingBlockProgressionDimension());
				return;
			}
			FORegion region = getContainingRegion();
			if (region != null && preferred_value > region.content_block_progression_dimension)
			{
				Logger.getLogger().warning("minimum height specified on block at " + getXMLLocation()
					+ " is greater than region size, will be ignored");
				return;
			}
			allocation_block_progression_dimension = preferred_value;
			content_block_progression_dimension
				= allocation_block_progression_dimension
				- getBordersAndPaddingBlockProgressionDimension();
		}

		public virtual void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter) { }
		
		public virtual void getLengthOfLongestLineForTableAutoFormat(MinContent mc)
		{
		}

		public virtual void updateAfterAttributesSet() { }

		public void setStartsNewColumn(bool starts)
		{
			_startsNewColumn = starts;
		}

		public bool startsNewColumn()
		{
			return _startsNewColumn;
		}

		/// <summary>
		/// Only applies to blocks layed out in the flow rather than reference areas.
		/// </summary>
		/// <param name="rc">The RenderingContext.</param>
		/// <param name="stack">The AreaStack.</param>
		/// <param name="sol">The Solution.</param>
		/// <param name="context">The GetAreaContext.</param>
		/// <param name="current_column_number">The current column number.</param>
		public virtual void getPartialSolutionsImpl(RenderingContext rc,
			AreaStack stack,
			Solution sol,
			GetAreaContext context,
			int current_column_number)
		{
			throw new IbexException("getPartialSolutionsImpl() not implemented for " + this.GetType().Name);
		}

		public void getPartialSolutions(RenderingContext rc,
			AreaStack stack,
			Solution sol,
			GetAreaContext context,
			int current_column_number)
		{
			if (getSpaceBeforeIsTooBig(context))
			{
				// can't be split here, try again at the top of the next page.
				return;
			}

			context.padding = getBordersAndPaddingBlockProgressionDimension();
			if (getPaddingIsTooBig(context))
			{
				// can't be split here, try again at the top of the next page.
				return;
			}

			GetAreaContext childContext = new GetAreaContext(context);	
			childContext.setChildContextMPSFromParentContext(context, this);

			// Keep-together is not enforced while clipping, so clipped content can still be split.
			if (!context.clipping)
			{
				if (getKeepTogetherAndNotAtTopOfPage(rc, context, childContext))
				{
					return;
				}
			}


			// A NormalFlowReferenceArea is not pushed; any other block goes on the stack for its
			// children and is popped straight after.
			bool pushed = ! (this is NormalFlowReferenceArea);
			if(pushed)
				stack.push(this);
			getPartialSolutionsImpl(rc, stack, sol, childContext, current_column_number);
			if(pushed)
				stack.pop();
			
			// No solution at the top of a page will not improve on a later page, so space before
			// is dropped to 0 and layout is tried once more.
			int numSolutions = sol.getSubSolutionCount();
			if (numSolutions == 0)
			{
				// There are no solutions - see if we are at top of page.
				if (context.getAtTopOfPage())
				{
					if(space_before > 0)
					{
						Logger logger = Logger.getLogger();
						logger.warning(getDescriptionForErrorMessages() + " at " + getXMLLocation()
							+ " with space before = " + this.space_before/1000
							+ "pts is too big to fit on page, reducing space before to 0");
						// reduce the space before to 0:
						childContext.setAtTopOfPage(true);
						space_before = 0;
						if(pushed)
							stack.push(this);
						getPartialSolutionsImpl(rc, stack, sol, childContext, current_column_number);
						if(pushed)
							stack.pop();
					}
				}
			}
		}

		public BlockLevelNode split(RenderingContext rc,
			AreaStack stack,
			FORegion region,
			Solution best,
			GenericList unpositionedBlocks,
			int current_column_number)
		{

			bool b = getHasBeenSplit(); // --> this can cause table body to break

			// This node becomes the part that is kept and the returned tail is the rest. Both
			// heights are worked out again once content has moved.
			BlockLevelNode tail = splitImpl(rc, stack, 
				region, best, unpositionedBlocks, current_column_number);

			setPart(ePart.tail);
			if (tail != null)
			{
				tail.recalculate_own_block_progression_dimension(rc);
				this.recalculate_own_block_progression_dimension(rc);
				tail.suppressBottomBorderOfLeadingPart();
				this.suppressTopBorderOfTrailingPart();
			}
			return tail;
		}

		public bool position_child_blocks(RenderingContext rc,
			AreaStack stack, 
			int bpd_limit, 
			bool discardOverflow,
			Spacing spacing,
			int current_column_number_zerobased) 
		{
			// The push and pop must stay paired around the child layout. The height so far and the
			// contained floats are reset so a second layout starts fresh.
			stack.push(this);
			clear_floats_contained_in_this_ref_area();
			cumulative_block_progression_dimension = 0;
			bool everything = position_child_elements_impl(rc, stack,
				bpd_limit, discardOverflow, spacing, current_column_number_zerobased);
			stack.pop();
			return everything;
		}

		// can't think of a better name for this
		/// <summary>
		/// Used in row processing in RowHelperAdaptor as part of the process of layout
		/// when cells in a row need expanding to fill the height of the row if their content
		/// is smaller than the other cells.   Because all the cells in a row have a common
		/// BPD set.
		/// </summary>
		/// <param name="minHeight_Mps">the height to set</param>
		public void expandInRowBPDTo(int minHeight_Mps)
		{
			// but not if this one doesn't have it's own height set on it...
			if(getHasBPDProperty())
			{
				return;
			}
			int change = minHeight_Mps - allocation_block_progression_dimension;
			if (change > 0) // only resize if needed
			{
				_expansion_to_row_size = change; 
				allocation_block_progression_dimension += change;
				content_block_progression_dimension += change;
			}
		}

		public override bool getCanCalculateOwnWidthFromSpan()
		{
			if (!getHasProperty(Ids.SPAN))
			{
				return false;
			}
			String prop = get(Ids.SPAN).getSpecifiedWithUnits();
			// all, none or a span of 0 mean the width cannot come from the span.
			if ("all".Equals(prop))
			{
				return false;
			}
			if ("none".Equals(prop))
			{
				return false;
			}
			int span = IntHelper.intFromString(prop);
			if (span != 0)
			{
				return true;
			}
			return false;
		}

		public override int getOwnWidthFromSpan(int current_column_number_zerobased, AreaStack stack)
		{
			if (!getHasProperty(Ids.SPAN))
			{
				return 0;
			}
			String prop = get(Ids.SPAN).getSpecifiedWithUnits();
			int span = IntHelper.intFromString(prop);
			// need to get access to whole preceding set of Reas at this point.
			// I mean set of Reas outside this block.
			FORegion region = stack.getRegion();
			// Without a region on the stack there are no columns, so the width is 0.
			if (region != null)
			{
				return region.getSpannedWidth(
					current_column_number_zerobased, span);
			}
			else
			{
				return 0;
			}
		}
	}
}
