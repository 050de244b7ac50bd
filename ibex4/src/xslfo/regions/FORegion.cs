/*
 * Models a named page region attached to a logical page, holding its top-level blocks in the order
 * they were placed plus a running estimate of their depth. addBlock stores a block, tags it with
 * the region name, marks the page as having placed areas and adds the block's estimated depth;
 * remove subtracts the estimate kept for the last incomplete block. isProbablyFull and
 * setEstimatedDepthInBodyRegion divide that estimate by the column count, and limited regions skip
 * both. calculateContentRectangle derives the content box from borders and padding, which
 * performPostLayoutExpansionAndAlignment then uses to shift blocks for display-align. Footnote and
 * column hooks are virtual defaults meaning no footnotes and one column.
 */
using System;
using System.Text;
using torbera.constants;
using xslfo.collections;
using xslfo.constants;
using xslfo.destinations.pdf.writers;
using xslfo.exceptions;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.creators;
using xslfo.utils.traits;
using xsltdotnet;
using xsltdotnet.xpath;

namespace xslfo.regions
{
	internal class FORegion : ObjectWithAttributes, AnObjectWithBorders, AReferenceArea, IDisposable, IPDFWritable, IVisitable
	{
		public FORegion(RenderingContext rc) : base(rc)
		{
		}

		public FORegion(RenderingContext rc, LogicalPage page, string name, eRegionType type) : base(rc)
		{
			_name            = name;
			_logicalPage     = page;
			_type            = type;
			// The region is parented to the page's reference area, so layout code that reads the
			// parent finds the page.
			setParent(page.getReferenceArea());
		}

		public void setLogicalPage(LogicalPage p)
		{
			_logicalPage = p;
		}

		public bool isProbablyFull()
		{
			// A limited region never reports itself full, since it has no estimate-driven page
			// breaking.
			if (isLimited())
				return false;

			int cols = getColumnCount();
			// Guards the division below against a column count of zero.
			if (cols == 0)
				return false;

			// Example: an estimate of 120000 over 2 columns gives 60000 per column; a content
			// depth of 40000 times 1.4 is 56000, so the region counts as full.
			float fudge = 1.4f; // account for gaps between blocks

			int would_have_been = _estimatedDepthSoFar/cols;

			if (would_have_been > (int)(area_content_blockProgressionDimension*fudge))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only returns the average depth per column; no field is changed. Limited regions and zero
		/// columns give 0.
		/// </summary>
		public int setEstimatedDepthInBodyRegion()
		{
			if (isLimited())
				return 0;

			int cols = getColumnCount();
			if (cols == 0)
				return 0;

			int would_have_been = (_estimatedDepthSoFar/cols);

			return would_have_been; 
		}

		public string getName()
		{
			return _name;
		}
	
		public eRegionType getType()
		{
			return _type;
		}

		public override string ToString()
		{
			var s = new StringBuilder();
			s.Append("region: "+_name
			               +" used:"+_exists
			               +" x:"+area_x
			               +" y:"+area_y
			               +" width:"+area_inlineProgressionDimension
			               +" height:"+area_blockProgressionDimension);
			return s.ToString();
		}

		public virtual bool isLimited()
		{
			return false;
		}

		public PDFDocumentBase getDocument()
		{
			return _logicalPage.getDocument();
		}

		public int getLogicalPageNumber()
		{
			return _logicalPage.getLogicalPageNumber();
		}

		public void addTopLevelBlocks(GenericList blocks)
		{
			_topLevelBlocks.AddRange(blocks);
		}

		public void addBlockNoDuplicates(FOBlock block)
		{
			// Skipping blocks already present stops their estimated depth from being counted
			// twice.
			if (_topLevelBlocks.Contains(block))
				return;
			addBlock(block);
		}

		public void addBlock(FOBlock block)
		{
			_logicalPage.setAreasPlacedFlag(true);

			_topLevelBlocks.Add(block);
			block.setAttribute(eAreaAttributeCodes.area_end_name, getName());

			bool isEstimateable=false;

			// Absolutely positioned blocks add to the depth estimate only if they contain children
			// with page breaks.
			if (!block.isAbsolutelyPositioned())
			{
				isEstimateable=true;
			}
			else if (block.containsChildrenWithPageBreaks(false))
			{
				isEstimateable=true;
			}

			if (isEstimateable)
			{
				int est = block.getEstimatedDepth();
				_estimatedDepthSoFar+=est;
				if (block.isIncomplete())
				{
					// Only the most recent incomplete block's estimate is kept; each later
					// incomplete block overwrites it.
					_estimatedDepthOfLastIncompleteBlock = est;
				}
			}
		}

		public void setName(string s)
		{
			_name = s;
		}

		public void setExists(bool b)
		{
			_exists = b;
		}

		public bool atTopOfPage()
		{
			return(_topLevelBlocks.Count == 0);
		}

		public virtual GenericList getTopLevelBlocks()
		{
			return _topLevelBlocks;
		}

		public override bool isReferenceArea()
		{
			return true;
		}

		///<summary> For debugging purposes </summary>
		public override void dumpPosition()
		{
			foreach (FOBlock child in _topLevelBlocks)
			{
				child.dumpPosition();
			}
		}

		public virtual void rearrangeForSpanAll()
		{
		}

		public virtual void positionFootnotes()
		{
		}

		public virtual void positionFootnoteSeparatorRegion()
		{
		}

		public virtual void limitFootnotesToWhatIsOnPage()
		{
		}

		public virtual void removeFootnote(FOFootnote fn)
		{
		}

		public int getBlockProgressionDimensionExcludingFootnotes()
		{
			return area_content_blockProgressionDimension;
		}

		public bool isEmpty()
		{
			return(_topLevelBlocks.Count == 0);
		}

		public bool exists()
		{
			return _exists;
		}

		public void getBorders(RenderingContext rc, SegmentListHolder append, GenericList putBackgroundImagesHere, bool backgroundOnly)
		{
			// Borders are built only when some border is set, but the background step always runs.
			if (_borders.hasAny())
			{
				BorderCreator b = rc.getBorderCreator(this, this, traits, append);
				b.createBorders(rc, this, backgroundOnly);
			}

			BackgroundCreator bc = rc.getBackgroundCreator(this, this, traits, append, putBackgroundImagesHere);
			bc.createBackground(rc, this, backgroundOnly);
		}

		public void calculateContentRectangle()
		{
			// For right-to-left text the content starts after the end-side border and padding
			// instead of the start side.
			if (!traits_rtl) 
			{
				area_content_x = area_x + amountOfBorderAndPaddingStartEx();
			}
			else 
			{
				area_content_x = area_x + amountOfBorderAndPaddingEndEx();
			}
			area_content_inlineProgressionDimension = area_inlineProgressionDimension - amountOfBordersAndPaddingInline();
			
			int bwb = getBorderWidthBefore();
			int pb  = getPaddingBefore();
			int pa  = getPaddingAfter();
			int bwa = getBorderWidthAfter();

			// Y decreases down the page. For example, area_y 800000 with border-before 1000 and
			// padding-before 2000 puts the content top at 797000; a height of 500000 minus 1000,
			// 1000, 2000 and 3000 leaves 493000.
			area_content_y = area_y - bwb - pb;
			area_content_blockProgressionDimension = area_blockProgressionDimension - bwb - bwa - pb - pa;
		}

		///<summary>
		///Returns the width of the content area of a column. Also
		///includes inline progression (margins etc) and padding and
		///border width. If allColumns=true returns the width available
		///for all columns. This is different from area_content_inlineProgressionDimension
		///when there is more than one column</summary>
		public virtual int getColumnWidth(bool allColumns)
		{
			// The base region has one column, so both values of allColumns give the whole content
			// width.
			return area_content_inlineProgressionDimension;
		}

		/// <summary>
		/// <para> Returns the number of columns in this region. </para>
		/// </summary>
		public virtual int getColumnCount()
		{
			return 1;
		}

		public LogicalPage getLogicalPage()
		{
			return _logicalPage;
		}

		public void Dispose()
		{
			// After Dispose, _logicalPage is null, so addBlock, getDocument and
			// getLogicalPageNumber would throw.
			clearParent();
			_logicalPage = null;
			_topLevelBlocks.Clear();
		}

		public void performPostLayoutExpansionAndAlignment()
		{
			string val = get(eAreaAttributeCodes.area_display_align).getString(this);
			// An invalid display-align value returns before both the shifting and the per-block
			// pass below.
			if (!AttributeValidator.isValid(eAreaAttributeCodes.area_display_align,val))
				return;
			if ("after".Equals(val) || "center".Equals(val))
			{
				// calculate the difference between the bottom of the last block
				// and the bottom of the area_content_rectangle, if not 0 flush the blocks down/up 

				GenericList blocks = getTopLevelBlocks();
				if (blocks.Count == 0)
				   return;
				FOBlock last_block  = (FOBlock)blocks.last();
				// A bottom is y minus height. Example: content y 700000 and height 600000 put the
				// content bottom at 100000; a last block at y 300000, height 50000 ends at 250000,
				// leaving 150000 spare.
				int bottom_of_last  = last_block.area_y - last_block.area_blockProgressionDimension;
				int bottom_of_content = area_content_y - area_content_blockProgressionDimension;
				int extra_space = bottom_of_last - bottom_of_content; // up is positive down is negative

				if (extra_space > 0)
				{
					// Center moves blocks by half the spare space (75000 in the example above);
					// after moves them by all of it.
					if ("center".Equals(val)) extra_space = extra_space/2;
					GenericList blockschildren = getTopLevelBlocks();
					foreach (FOBlock child in blockschildren)
					{
						// The block and all its descendants are moved down by the same amount, so
						// their relative positions do not change.
						child.offsetObject(0,0-extra_space);
						child.offsetChildren(0,0-extra_space);
					}
				}
			}	
			// Every block gets its own post-layout pass for any valid display-align, including
			// before.
			foreach (FOBlock block in _topLevelBlocks)
			{
				block.performPostLayoutExpansionAndAlignment(_r);
			}
		}

		/// <summary>
		/// Predicate function to test whether a FOBlock has already 
		/// been positioned in this FORegion.
		/// </summary>
		/// <param name="block">The FOBlock sought in this FORegion</param>
		/// <returns>True if the FOBlock has already been positioned in this Region.</returns>
		public bool alreadyHas(FOBlock block)
		{
			return _topLevelBlocks != null && _topLevelBlocks.Contains(block);
		}


		/// <summary>
		/// Remove a FOBlock from this FORegion.
		/// </summary>
		/// <param name="block">The FOBlock to be removed from this FORegion.</param>
		public void remove(FOBlock block)
		{
			if (_topLevelBlocks != null)
			{
				_topLevelBlocks.Remove(block);
				// The depth estimate is reduced by the value addBlock recorded for the most recent
				// incomplete block.
				_estimatedDepthSoFar -= _estimatedDepthOfLastIncompleteBlock;
			}
		}

		/// <summary>
		/// <para> Returns true if this region has footnotes. </para>
		/// </summary>
		public virtual bool hasFootnotes()
		{
			return false;
		}

		public virtual int getHeightOfFootnotes()
		{
			return 0;
		}

		public virtual int getHeightOfFootnoteSeparator()
		{
			return 0;
		}

		public virtual int getCountOfFootnotes()
		{
			return 0;
		}

		public virtual FootnoteRegion getFootnoteRegion()
		{
			return null;
		}

		public virtual FootnoteSeparatorRegion getFootnoteSeparatorRegion()
		{
			return null;
		}

		public int getYPositionOfBottomOfLastContentBlock()
		{
			int ypos = area_y;
			// An empty region reports its own top, area_y.
			if (_topLevelBlocks != null && _topLevelBlocks.size() > 0)
			{
				FOBlock block      = (FOBlock)_topLevelBlocks.last();
				ypos               = (block.area_y-block.area_blockProgressionDimension);
			}	
			return ypos;
		}

		public virtual void layoutFootnotes()
		{
		}

		public virtual void layoutSeparator()
		{
		}

		public IPDFWriter getWriter()
		{
			// Each call creates a new writer instance.
			return new PDFRegionWriter();
		}

		public void accept(IVisitor visitor)
		{
			// Only the top-level blocks are visited; the region itself is not passed to the
			// visitor.
			if (_topLevelBlocks != null && !_topLevelBlocks.empty())
				_topLevelBlocks.accept(visitor);
		}

		/// <summary>
		/// Running sum of estimated depths over all columns, grown by addBlock and reduced by
		/// remove.
		/// </summary>
		private int _estimatedDepthSoFar;
		private int _estimatedDepthOfLastIncompleteBlock;
		private eRegionType _type;
		private string _name;
		private LogicalPage _logicalPage;
		private bool _exists;
		private GenericList _topLevelBlocks = new GenericList();
	}
}
