/*
 * Lays out a table together with its caption as one block with at most two children. The caption
 * goes before or after the table according to a string property of this object. Pagination works
 * by splitting: getAreaImpl builds a head copy holding the part of the table that fits and, when
 * it belongs there, the caption, and tearOffLastChildren builds the matching tail. Moving the
 * caption into whichever piece shows it, and clearing it here, stops it from being emitted twice.
 * Positioning then stacks the children in caption-side order, and alignment shifts each one
 * across.
 */
using System;
using System.Collections;
using xslfo.collections;
using xslfo.constants;
using xslfo.destinations.pdf.writers;
using xslfo.exceptions;
using xslfo.formattingobjects;
using xslfo.formattingobjects.lists;
using xslfo.fonts;
using xslfo.fonts.charsets;
using xslfo.fonts.encodings;
using xslfo.fonts.metrics;
using xslfo.fonts.truetype;
using xslfo.fonts.truetype.tables;
using xslfo.instructions;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logging;
using xslfo.logical;
using xslfo.properties.enums;
using xslfo.properties.generated;
using xslfo.properties.support;
using xslfo.properties.types;
using xslfo.renderer;
using xslfo.utils;
using xslfo.xml;
using xslfo.xml.tags;
using torbera.constants;

namespace xslfo.formattingobjects
{
	internal class FOTableAndCaption:FOBlock, ABlockWithSubordinateObjects, IPDFWritable
	{
		private FOTableCaption _caption = null;
		private FOTable _table = null;

		public FOTableAndCaption(RenderingContext rc)
            : base(rc)
        {
		}

        /// <summary>
        /// Replaces the children carried over by the base clone with their own Clone results when
        /// they are present.
        /// </summary>
        public override object Clone()
        {
            FOTableAndCaption t = (FOTableAndCaption)base.Clone();
            if (_caption != null)
            {
                t._caption = (FOTableCaption)_caption.Clone();
            }
            if (_table != null)
            {
                t._table = (FOTable)_table.Clone();
            }
            return t;
        }

		public FOTableCaption getCaption()
		{
			return _caption;
		}


		public FOTable getTable()
		{
			return _table;
		}


		/// <summary>
		/// Also makes this object the caption's parent; passing null clears the caption without
		/// changing any parent link.
		/// </summary>
		public void setCaption(FOTableCaption caption)
		{
			_caption = caption;
			if (_caption != null)
			{
				_caption.setParent(this);
			}
		}


		public void setTable(FOTable table)
		{
			_table = table;
			if (_table != null)
			{
				_table.setParent(this);
			}
		}

		/// <summary>
		/// The caption comes first unless the string read from property 201 equals after or bottom;
		/// any other value, including null, places it first.
		/// </summary>
		private bool captionIsFirst()
		{
			bool isFirst = true;
			String captionSide = get(201).getString(this);
			if ("after".Equals(captionSide) || "bottom".Equals(captionSide))
			{
				isFirst = false;
			}
			return isFirst;
		}


		/// <summary>
		/// Returns null, meaning nothing could be placed, in three cases: there is no table, the
		/// caption cannot fit beside the table, or the table yields no area. Available space is the
		/// context's mps minus its padding. A caption placed first is charged up front: with mps
		/// 500 and padding 20, a 100-unit caption leaves 380 for the table. A caption placed after
		/// is only checked when the whole table fits: a 300-unit table and a 200-unit caption leave
		/// 180, which is too little, so null is returned.
		/// </summary>
		public override FOBlock getAreaImpl(GetAreaContext context)
		{
			FOTableAndCaption ftc = new FOTableAndCaption(_r);
            ftc.initialiseHead(this);
			if (_table==null)
			{
				return null;
			}
			int mps = context.mps-context.padding;

			bool first = captionIsFirst();
			bool captionFits = false;
			if (!first && _caption != null)
			{
				if (_table.area_blockProgressionDimension <= mps) 
				{
					int remainingCaptionMPS = mps-_table.area_blockProgressionDimension;
					if (remainingCaptionMPS < _caption.area_blockProgressionDimension) 
					{
						// can't fit
						return null;
					}
					captionFits = true;
				}
			}
			if (first && _caption != null)
			{
				mps -= _caption.area_blockProgressionDimension;
			}
			if (mps < 0)
			{
				return null;
			}
			GetAreaContext innerCtx = new GetAreaContext(context);
			// The inner layout is told it is not at the top of the page and gets only the space
			// left after a leading caption.
			innerCtx.atTopOfPage = false;
			innerCtx.mps = mps;
			FOTable fot = (FOTable)_table.getArea(innerCtx);
			if (fot==null)
			{
				return null;
			}
			// A caption that goes into the head is cleared here so this remainder keeps none. An
			// after-caption that did not fit stays behind for the piece that finishes the table.
			if (first)
			{
				ftc.setCaption(_caption);
				_caption= null;
			}
			else if (captionFits)
			{
				ftc.setCaption(_caption);
				_caption = null;
			}
			else 
			{
				ftc.setCaption(null);
			}
			ftc.setTable(fot);
			return ftc;
		}


		/// <summary>
		/// The caption is checked with the caller's top-of-page flag, while the table is always
		/// checked as not being at the top of the page.
		/// </summary>
		public override bool containsChildrenWithPageBreaks(bool currentlyAtTopOfPage)
		{
			if (_caption!=null)
			{
				if (_caption.containsChildrenWithPageBreaks(currentlyAtTopOfPage))
				{
					return true;
				}
			}
			if (_table!=null)
			{
				if (_table.containsChildrenWithPageBreaks(false))
				{
					return true;
				}
			}
			return false;
		}


		public override void calculateTraitsRecursively(RenderingContext rc, eReferenceOrientation orientationOfParent)
		{
			if (this is AReferenceArea)
			{
				orientationOfParent = calculateRotation(orientationOfParent);
			}
			calcTraits(orientationOfParent);
			if (_caption!=null)
			{
				_caption.calculateTraitsRecursively(rc, orientationOfParent);
			}
			if (_table!=null)
			{
				_table.calculateTraitsRecursively(rc, orientationOfParent);
			}
		}


		/// <summary>
		/// A column or page keep on this object takes precedence; otherwise the table's keep is
		/// returned, flagged as coming from a child.
		/// </summary>
		public override KWNResult getKeepWithNext()
		{
			KWNResult result = base.getKeepWithNext();
			if (result.column||result.page)
			{
				return result;
			}
			if (_table!=null)
			{
				result = _table.getKeepWithNext();
				result.keepIsOnChild = true;
			}
			return result;
		}

		public override bool isEmpty()
		{
			return _table == null;
		}

		public override void offsetChildren(int x, int y)
		{
			if (_caption!=null)
			{
				_caption.offsetObject(x,y);
				_caption.offsetChildren(x,y);
			}
			if (_table!=null)
			{
				_table.offsetObject(x,y);
				_table.offsetChildren(x,y);
			}
		}

		public override int getEstimatedDepth()
		{
			area_estimate = 0;
			if (_caption!=null)
			{
				area_estimate+=_caption.getEstimatedDepth();
			}
			if (_table!=null)
			{
				area_estimate+=_table.getEstimatedDepth();
			}
			return area_estimate;
		}

		public override string getBlockDescriptionForErrorMessages()
		{
			return "table-and-caption";
		}

		public bool onlyOneChild()
		{
			return true;
		}

	
		protected override IList getChildrenForSplitting()
		{
			return null;
		}

		protected override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			return null;
		}


		/// <summary>
		/// When height maps to block progression, this object's extent is rebuilt as borders and
		/// padding plus each present child's space before, space after and extent. Otherwise only a
		/// specified inline dimension is applied.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			if (heightIsBPD())
			{
				area_blockProgressionDimension = amountOfBlockPDBordersAndPadding();
				if (_caption!=null)
				{
					area_blockProgressionDimension += _caption.area_resolvedSpaceBefore;
					area_blockProgressionDimension += _caption.area_resolvedSpaceAfter;
					area_blockProgressionDimension += _caption.area_blockProgressionDimension;
				}
				if (_table!=null)
				{
					area_blockProgressionDimension += _table.area_resolvedSpaceBefore;
					area_blockProgressionDimension += _table.area_resolvedSpaceAfter;
					area_blockProgressionDimension += _table.area_blockProgressionDimension;
				}
				setDownPageDimensionIfSpecified(rc);
				return;
			}
			setInlineProgressionDimensionIfSpecified(rc);
		}

		public bool allChildrenHaveKeepWithNext()
		{
			if (_table != null)
			{
				return _table.allChildrenHaveKeepWithNext();
			}
			return false;
		}


		/// <summary>
		/// Follows caption-side order and falls back to the table when there is no caption;
		/// getLastChild mirrors this.
		/// </summary>
		public FOBlock getFirstChild()
		{
			if (captionIsFirst())
			{
				if (_caption != null)
				{
					return _caption;
				}
			}
			return _table;
		}


		public FOBlock getLastChild()
		{
			if (!captionIsFirst())
			{
				if (_caption != null)
				{
					return _caption;
				}
			}
			return _table;
		}

		/// <summary>
		/// Places one child at the running offset. It resolves the child's space before from the
		/// shared spacing, positions the child, lays out the child's own children with a spawned
		/// spacing, and then lets the child's trailing space be absorbed.
		/// </summary>
		void positionTableOrCaption(
		    PositioningContext pc,
		    FOBlock tableOrCaption,
		    ObjectWithAttributes controllingReferenceArea,
		    int blockProgressionDimensionLimit,
		    bool discardOverflow,
		    Spacing spacing,
		    int cumulativeBlockProgressionDimension)
		{
		    if (tableOrCaption == null)
		    {
			    return;
		    }

		    spacing.update(null,tableOrCaption);
		    int resolved = spacing.resolvedSpace;
		    tableOrCaption.area_resolvedSpaceBefore = resolved;
		    
		    AbstractRegionLayoutManager.positionChildBlock(
			    pc,
			    traits_orientation,
			    controllingReferenceArea,
			    this,
			    tableOrCaption,
			    cumulativeBlockProgressionDimension,
			    1);
		    	    
		    Spacing childSpacing = spacing.spawnChild(tableOrCaption);
		    tableOrCaption.positionChildBlocks(
			    pc,
			    controllingReferenceArea,
			    tableOrCaption.blockProgressionDimensionLimit(),
			    tableOrCaption.discardOverflow(
				    pc.rc),
			    childSpacing);
		    spacing.absorbSpaceAfterFromLastChild(pc.rc,
						    childSpacing,
						    tableOrCaption);
		}

		/// <summary>
		/// Children are stacked in caption-side order. After the first child, the offset grows by
		/// its extent plus its space before and after, so the second child starts below it. This
		/// object's own extent is recomputed once both are placed.
		/// </summary>
		public override void positionChildBlocks(
		    PositioningContext pc,
		    ObjectWithAttributes controllingReferenceArea,
		    int blockProgressionDimensionLimit,
		    bool discardOverflow,
		    Spacing spacing)
		{
		    int cumulativeBlockProgressionDimension = 0;

		    if (captionIsFirst())
		    {
			    if (_caption != null)
			    {
				    positionTableOrCaption(
					    pc,
					    _caption,
					    controllingReferenceArea,
					    blockProgressionDimensionLimit,
					    discardOverflow,
					    spacing,
					    cumulativeBlockProgressionDimension);

				    cumulativeBlockProgressionDimension += _caption.area_blockProgressionDimension;
				    cumulativeBlockProgressionDimension += _caption.area_resolvedSpaceBefore;
				    cumulativeBlockProgressionDimension += _caption.area_resolvedSpaceAfter;
			    }
			    if (_table != null)
			    {
				    positionTableOrCaption(
					    pc,
					    _table,
					    controllingReferenceArea,
					    blockProgressionDimensionLimit,
					    discardOverflow,
					    spacing,
					    cumulativeBlockProgressionDimension);
			    }
		    }
		    else
		    {
			    if (_table != null)
			    {
				    positionTableOrCaption(
					    pc,
					    _table,
					    controllingReferenceArea,
					    blockProgressionDimensionLimit,
					    discardOverflow,
					    spacing,
					    cumulativeBlockProgressionDimension);

                    cumulativeBlockProgressionDimension += _table.area_blockProgressionDimension;
                    cumulativeBlockProgressionDimension += _table.area_resolvedSpaceBefore;
                    cumulativeBlockProgressionDimension += _table.area_resolvedSpaceAfter;
			    }
			    if (_caption != null)
			    {
				    positionTableOrCaption(
					    pc,
					    _caption,
					    controllingReferenceArea,
					    blockProgressionDimensionLimit,
					    discardOverflow,
					    spacing,
					    cumulativeBlockProgressionDimension);
			    }
		    }
		    recalcOwnBPD(pc.rc);
		}

		public override void dumpPosition()
		{
			if (_caption!=null)
			{
				_caption.dumpPosition();
			}
			if (_table!=null)
			{
				_table.dumpPosition();
			}
		}

		/// <summary>
		/// Builds the tail piece after a split, linked to this block as its original and sharing
		/// its parent. Returns null when there is no table or the table has nothing to tear off. A
		/// caption placed first never goes to the tail, because getAreaImpl puts it in the head. An
		/// after-caption moves to the tail and is cleared here.
		/// </summary>
		public FOBlock tearOffLastChildren()
		{
			if (_table == null)
			{
				return null;
			}
			FOTableAndCaption t = new FOTableAndCaption(_r);
            t.initialiseTail(this);
			t.setOriginalBlock(this);
			t.setParent(getParent());
			FOTable table = (FOTable)_table.tearOffLastChildren();
			if (table==null)
			{
				return null;
			}
			if (captionIsFirst())
			{
				t.setCaption(null);
			}
			else 
			{
				t.setCaption(_caption);
				_caption = null;
			}
			t.setTable(table);
			return t;
		}

		/// <summary>
		/// Shifts each child across by the unused inline space when aligned right, or by half of it
		/// when centred. With a 400 content width and a 300-wide caption, right alignment moves the
		/// caption 100 and centring moves it 50. Children as wide as the content or wider are not
		/// moved, and neither is anything under other alignments.
		/// </summary>
		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			applyAnyRelativePositioning();
			String alignment = getTextAlignConsideringWritingMode();
			eHorizontal horiz = HorizontalAlignment.translate(this, alignment);
			int ipd = area_content_inlineProgressionDimension;
			if (_caption!=null)
			{
				int size = ipd-_caption.area_inlineProgressionDimension;
				if (size > 0)
				{
					if (horiz == eHorizontal.right)
					{
						_caption.offsetObjectAndChildren(size,0);
					}
					else if (horiz == eHorizontal.center)
					{
						_caption.offsetObjectAndChildren(size/2,0);
					}
				}
				_caption.performPostLayoutExpansionAndAlignment(rc);
			}
			if (_table != null)
			{
				int size = ipd-_table.area_inlineProgressionDimension;
				if (size > 0)
				{
					if (horiz == eHorizontal.right)
					{
						_table.offsetObjectAndChildren(size,0);
					}
					else if (horiz == eHorizontal.center)
					{
						_table.offsetObjectAndChildren(size/2,0);
					}
				}
				_table.performPostLayoutExpansionAndAlignment(rc);
			}
		}


		/// <summary>
		/// Collects the caption's footnotes before the table's, whichever side the caption is on.
		/// </summary>
		public override void getNestedFootnotes(GenericList here)
		{
			if (_caption!=null)
			{
				_caption.getNestedFootnotes(here);
			}
			if (_table!=null)
			{
				_table.getNestedFootnotes(here);
			}
		}


		public override void getNestedFootnoteAnchorIds(GenericList here)
		{
			if (_caption!=null)
			{
				_caption.getNestedFootnoteAnchorIds(here);
			}
			if (_table!=null)
			{
				_table.getNestedFootnoteAnchorIds(here);
			}
		}

		/// <summary>
		/// A new writer is created on every call.
		/// </summary>
		public IPDFWriter getWriter()
		{
		    return new PDFFOTableAndCaptionWriter();
		}
	}
}
