using ibex4.collections;
using ibex4.layout;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;

using ibex4.exceptions;


namespace ibex4.formattingobjects
{
	/// <summary>
	/// Summary description for SolutionHelperAdaptor_FOTableBody.
	/// </summary>
internal class SolutionHelperAdaptor_FOTableBody : SolutionHelperAdaptor
{
	 FOTableBody _body;
	public SolutionHelperAdaptor_FOTableBody(FOTableBody block)
		: base(block)
	{
		_body = block;
	}

	public override void preprocess()
	{
	}

	/// <summary>
	/// Fixed headers come only from a FOTableWithFixedHeaders container; without a containing table
	/// the base rule applies.
	/// </summary>
	public  override bool  getHeadersAreFixed()
	{
		 FOTable result = _body.getContainingTable();
		
		if (result != null)
		{
			return (result is FOTableWithFixedHeaders);
		}
		return base.getHeadersAreFixed();
	}
	public  override bool  empty()
	{
		return _body.getRowCount() == 0;
	}
	
	public override GenericListRO getChildElementsRO()
	{
		 RowCollection result = _body.getRows();
		
		if (result == null)
			return null;
		else
			return result.getGenericList();
	}
	public override BlockLevelNode createObjectOfSameClass()
	{
		// Row copying and child cloning are switched off only for this one Clone call, so the
		// clone starts without rows. Both flags are then restored on the source and set on the
		// clone, leaving later clones to copy rows as usual.
		_body._copyRowsOnClone = false;
		_body.setCloneChildren(false);
		 FOTableBody clone = (FOTableBody) _body.Clone();
		_body._copyRowsOnClone = true;
		_body.setCloneChildren(true);
		clone._copyRowsOnClone = true;
		clone.setCloneChildren(true);
		return clone;
	}
	/// <summary>
	/// Heads that are not table bodies and children that are not rows are ignored without any
	/// error.
	/// </summary>
	public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
	{
		if (!(head is FOTableBody) || !(child is FOTableRow))
		{
			return ;
		}
		
		 FOTableBody recipient = (FOTableBody) head;

		 FOTableRow newRow = (FOTableRow) child;
		recipient.addRow(newRow);
	}

	public override ObjectWithAttributes first()
	{
		if (_body == null || _body.empty())
		{
			return null;
		}
		return _body.first_row();
	}
	/// <summary>
	/// Note that the heado is guaranteeed to be already fully area generated,
	///,so we can check things like isLastAreaInColumn
	///	added all of the next block (ie know whether we have to split in the
	///	middle of a block)
	///	added as many lines for next block as could be added - now we know
	///	where the line breaks are going to be in the other part.  at this
	///	point, if we were doing page splitting, we would push back a partly
	///	made other part and retry if we hadn't added the whole next block
	///	That would be inefficient due to reinit of area
	///	and algorithms would get quite complicated
	///	added more lines for other part if necessary
	///	renderbefores and renderafters == babe we got what we need, from
	///	the last top component ie usually the single column
	/// </summary>
	/// <param name="rc"></param>
	/// <param name="stack"></param>
	/// <param name="region"></param>
	/// <param name="heado"></param>
	/// <param name="didSplitLastRow">
	/// should really be determined by rc...(it's all about spacing
	///	we CANNOT fit ANY more rows on page).
	/// </param>
	public override void postSplitProcessing(RenderingContext rc, AreaStack stack, ibex4.regions.FORegion region, BlockLevelNode heado, bool didSplitLastRow)
	{
		if (heado is FOTableBody)
		{
			FOTableBody theOther = (FOTableBody) heado;


			
			GenericList rowstodestroy = new GenericList();
			
			// Dangling rowspans must be collected before the early return below, since the search
			// also fills rowstodestroy for the later split.
			GenericMap danglingrowspancells = theOther.findDanglingRowspans(rowstodestroy);

			if (theOther == null || theOther.getRowCount() == 0)
			{
				return ;
			}
			
			// The body height is refreshed before the rowspan split so that the split sees the
			// current size of the carried-over rows.
			theOther.recalcOwnBPD(rc);

			if (didSplitLastRow)
			{
				_body.splitRowspanCellsEndingInLastRow(rc, stack, region, theOther, rowstodestroy);
				
			}
			// Splitting rowspan cells can leave the other part with no rows; in that case there is
			// nothing left to size.
			if (theOther == null || theOther.getRowCount() == 0)
			{
				return ;
			}
			// Row heights are worked out first and cells stretched to them, because the cells
			// passing through the last row are split against those heights.
			theOther.postSplitCalcRowHeightThenExpandCellsToRowHeight(rc);
			
			if (!(GenericMap.empty(danglingrowspancells)))
			{
				_body.splitCellsPassingThroughLastRow(rc, stack, region, danglingrowspancells, theOther, didSplitLastRow);
			}
			
			// The height is computed again because the splits above may have changed rows and
			// cells.
			theOther.recalcOwnBPD(rc);
			
			theOther.resetRowspansAtEndOfTable();
		}
	}
		
	public override Solution getClassSpecificSolution()
	{
		 return new TableBodySplittingSolution(_body);
	}
public override ObjectWithAttributes remove_first()
	{
		return _body.remove_first();
	}
	
	/// <summary>
	/// Anything other than a table row has no pending rowspan and gives 0.
	/// </summary>
	public override int getPendingRowspanForCellsWhichHaveKeepTogether(ObjectWithAttributes arow, int mps)
	{
		if (!(arow is FOTableRow))
		{
			return 0;
		}
		
		 FOTableRow realRow = (FOTableRow) arow;
		return realRow.pendingRowspanForCellsWhichHaveKeepTogether(mps);
	}
	
	public override bool shouldTryAndSplitRow(int acceptedBlocks, int blocksWithKeepWithNext, int availableExcludingHeader, GetAreaContext context)
	{
		return _body.shouldTryAndSplitRow((int) acceptedBlocks, (int) blocksWithKeepWithNext, (int) availableExcludingHeader, context);
	}
}
}
