using xslfo.formattingobjects;
using xslfo.regions;
using xslfo.xml;
using xslfo.xml.tags;
using xslfo.xml.fo;
using xslfo.interfaces;
using xslfo.collections;
using xslfo.logical;
using xslfo.properties;
using xslfo.layout.blocklayout;
using xslfo.constants;
using xslfo.fonts;
using xslfo.rendering;
using xslfo.resolution;
using xslfo.datastructures;
using xslfo.utils.caches;
using xslfo.utils.helpers;
using xslfo.utils;
using torbera.utils;
using torbera.logging;
using xslfo.layout;
namespace xslfo.layout.footnotes
{
	/// <summary>
	/// Each strategy returns true once it has made room for the footnotes or deferred them, and
	/// false to let another strategy try.
	/// </summary>
	internal abstract class FootnoteLayoutImplementation
	{
		protected FootnoteLayoutImplementation()
		{
		}
		public abstract bool layout(FootnoteLayoutContext context);
		/// <summary>
		/// Merges the first two blocks back together when they are pieces of the same original
		/// block or lineset; the first is removed and prepended to the second.
		/// </summary>
		protected void repairSplit(GenericList blocks)
		{
			if(blocks.size() > 1)
			{	// try to fix a potential split (the first block was 
				// at the bottom of the page and we did not repair
				// the split because it looked like we would be adding 
				// footnotes)
				ObjectWithAttributes first = (ObjectWithAttributes)blocks.getAt(0);
				ObjectWithAttributes second = (ObjectWithAttributes)blocks.getAt(1);
				
				if(first is FOBlock && second is FOBlock)
				{
					FOBlock firstBlock = (FOBlock)first;
					FOBlock secondBlock = (FOBlock)second;
					if(firstBlock.isSameOriginalBlockOrLineset(secondBlock))
					{
						blocks.RemoveFirst();
						secondBlock.prepend(firstBlock);
					}
				}
			}
		}
		protected void repairSplit(FootnoteLayoutContext context)
		{
			repairSplit(context.pendingBlocks);
		}
	}
	


	internal class FNL_AlreadyRoomOnPage : FootnoteLayoutImplementation
	{
		public override bool layout(FootnoteLayoutContext context)
		{
			// Free space is measured from the bottom of the last content block down to the bottom
			// of the region.
			int mpd1 = context.region.area_y - context.region.area_blockProgressionDimension;
			int mpd2 = context.region.getYPositionOfBottomOfLastContentBlock();
			int diff = mpd2 - mpd1;
			// A negative difference means the content already overflows the region.
			if(diff < 0)
			{
				return false;
			}

			// not enough room for the footnotes and the separator
			if(diff < (context.heightOfFootnotes + context.heightOfSeparator))
			{
				return false;
			}

			// just do nothing, everything is already setup
			return true;				
		}

	}
	/// <summary>
	/// Moves trailing top-level blocks onto the pending list so that the blocks that remain, plus
	/// the footnotes and separator, fit on the page.
	/// </summary>
	internal class FNL_MoveLastBlock : FootnoteLayoutImplementation
	{

		public override bool layout(FootnoteLayoutContext context)
		{
			// move the last generated block area fo the
			// next page

			// if we have one thing, there is nothing to move
			GenericList topLevelBlocks = context.region.getTopLevelBlocks();
			if(topLevelBlocks.size() == 1)
			{
				return false;
			}

			//   for each block before the last one evaluate its mbpd+sb+sa
			// until we go too far, we can then render the blocks that fit
			// and move the rest to the next page
			
			// this gets the total area available after reserving the total
			// footnote, footnote separator, and after-region space
			int totalMPD = context.region.area_blockProgressionDimension - context.heightOfFootnotes - context.heightOfSeparator;
			int mpdRemaining = totalMPD;
			int numBlocksAdded = 0;
			int countOfKeptWithNext = 0;
			// Blocks kept with the next block are counted separately and committed only together
			// with a following block that is not kept with next.
			while((numBlocksAdded + countOfKeptWithNext) < topLevelBlocks.size())
			{
				FOBlock block = (FOBlock)topLevelBlocks.getAt(numBlocksAdded + countOfKeptWithNext);
				int blocksMPD = (block.area_blockProgressionDimension + 
					block.area_resolvedSpaceBefore + 
					block.area_resolvedSpaceAfter);
				if(blocksMPD <= mpdRemaining)
				{
					bool keptOrFirst = false;
					if(numBlocksAdded == 0)
					{
						keptOrFirst = true;
					}
					else if(!block.keepWithNextWithinPage())
					{
						keptOrFirst = true;
					}
					if(keptOrFirst)
					{
						numBlocksAdded++;
						numBlocksAdded += countOfKeptWithNext;
						countOfKeptWithNext = 0;
					}
					else
					{
						countOfKeptWithNext++;
					}
					mpdRemaining -= blocksMPD;
				}
				else
				{
					// If even the first block does not fit, this strategy cannot help.
					if(numBlocksAdded == 0)
					{
						return false;
					}
					
					// Example: with 1000 remaining out of a total of 4000, 25 percent would be
					// left empty; above the user agent's limit, this strategy gives up.
					if(totalMPD > 0)
					{
						float pct = 100f * mpdRemaining / totalMPD;
						if(pct > context.rc.getUserAgent().FootnoteMaxPercentageOfPageWhichCanBeEmpty)
						{
							// to much empty space left, we are going to have to
							// do something else
							return false;
						}
					}
					
					// if anything from the remaining area is in the footnote
					// list, we are going to have to put the whole thing on 
					// top of the next page

					GenericList needsFootnoteIds = new GenericList();
					for(int i= 0; i < numBlocksAdded; i++)
					{
						FOBlock block2 = (FOBlock)topLevelBlocks.getAt(i);
						block2.getNestedFootnoteAnchorIds(needsFootnoteIds);
					}
					// dump remaining blocks on page
					if(needsFootnoteIds.empty())
					{
						// When none of the blocks that fit anchor footnotes, every block stays on
						// the page and the footnotes are all deferred instead.
						numBlocksAdded += topLevelBlocks.size();
						FootnoteRegion footnoteRegion = context.region.getFootnoteRegion();
						if(footnoteRegion != null)
						{
							GenericList l = footnoteRegion.getTopLevelBlocks();
							context.pendingFootnotes.AddRange(l);
							l.Clear();
						}
					}
					// move the last block (i)
					for(int i = topLevelBlocks.size(), blocksLen = numBlocksAdded; i > blocksLen; i--)
					{
						// move the last block to the front of the pending blocks
						FOBlock block3 = (FOBlock)topLevelBlocks.RemoveLast();
						context.pendingBlocks.push_front(block3);
					}
					return true;
				}
			}
			return false;
		}

	}

	

	internal class FNL_SplitLastBlock : FootnoteLayoutImplementation
	{

		/// <summary>
		/// Splits the first top-level block that does not fit into the space left after reserving
		/// room for the footnotes.
		/// </summary>
		public override bool layout(FootnoteLayoutContext context)
		{
			//
			// get the last block render the first section 
			// of that block within the space provided
			// then move the remaining blocks to the next page
			//
			// The idea here is that your document probably has blocks
			// that are small compared to the page size. A very large
			// block would probably not fit on one page and thus
			// would need to be split anyway, simply stick with this
			// assumption.
			//
			GenericList topLevelBlocks = context.region.getTopLevelBlocks();
			
			int totalMPD = context.region.area_blockProgressionDimension - context.heightOfFootnotes - context.heightOfSeparator;
			int mpdRemaining = totalMPD;
			for(int i= 0, ilen = topLevelBlocks.size(); i < ilen; i++)
			{
				FOBlock block = (FOBlock)topLevelBlocks[i];
				int blocksMPD = (block.area_blockProgressionDimension + 
					block.area_resolvedSpaceBefore + 
					block.area_resolvedSpaceAfter);
				// A block must leave strictly positive space; an exact fit goes on to the split.
				if((mpdRemaining - blocksMPD) > 0)
				{
					mpdRemaining -= blocksMPD;
				}
				else
				{
					
					if(i == 0)
					{
						// this is a pretty big block...it doesn't fit in the space
						// remaining on this page, nothing before to split, try
						// to split it nonetheless
						return false;
					}
					// must be last block AND footnotes are getting in the way
					// do the block split So first

					GetAreaContext gac = new GetAreaContext();
					// This is always false here, because i is never 0 at this point.
					gac.atTopOfPage = (i == 0); // if we are here, there is something 
					// already on the page containing the column
					gac.clipping = false;

					// we have used up everything
					bool lastBlock = false;
					gac.mps = mpdRemaining;
					gac.multiColumn = false;
					gac.rc = context.rc;
					// getArea returns the part of the block that fits within mps; the original
					// block keeps the remainder, which moves to the pending list.
					FOBlock splitBlock = block.getArea(gac);
					if(splitBlock != null)
					{
						if((i + 1) == topLevelBlocks.size())
						{
							lastBlock = true;
						}
						// move the block plus the contents from the next 
						// index onward into the pending list
						for(int j = topLevelBlocks.size(); j > i; j--)
						{
							context.pendingBlocks.push_front(topLevelBlocks.RemoveLast());
						}
						topLevelBlocks.truncate(i);
						topLevelBlocks.push_back(splitBlock);
					}
					else
					{
						// only reason has to be we didn't like the split
						return false;
					}
					// the last block MIGHT have been the 
					// result of a split, try and fix it
					if(lastBlock)
					{
						repairSplit(context);
					}
					return true;
				}
			}
			return false;
		}
	}
	internal class FNL_SplitOneLargeBlock : FootnoteLayoutImplementation
	{
		/// <summary>
		/// Handles a page holding a single block by splitting it at the space left after the
		/// footnotes.
		/// </summary>
		public override bool layout(FootnoteLayoutContext context)
		{
			// if we have one thing, there is nothing to move
			GenericList topLevelBlocks = context.region.getTopLevelBlocks();
			if(topLevelBlocks.size() != 1)
			{
				return false;
			}
			// this gets the total area available after reserving the total
			// footnote, footnote separator, and after-region space
			int totalMPD = context.region.area_blockProgressionDimension - context.heightOfFootnotes - context.heightOfSeparator;
			
			FOBlock block = (FOBlock)topLevelBlocks.first();
			GetAreaContext gac = new GetAreaContext();
			gac.atTopOfPage = true;
			gac.clipping = false;
			// we have used up everything
			gac.mps = totalMPD;
			gac.multiColumn = false;
			gac.rc = context.rc;
			FOBlock splitBlock = block.getArea(gac);
			if(splitBlock != null)
			{
				// if there are any footnotes within the footnote area, 
				// they will have to wait for the next page
				GenericList nested = new GenericList();
				splitBlock.getNestedFootnoteAnchorIds(nested);
				// If the first piece anchors no footnotes, both pieces stay on this page after
				// repairSplit and the footnotes are deferred.
				if(nested.size() == 0)
				{	
					// all is well so far, there does not appear to be any
					// nested footnotes in the block
					GenericList newList = new GenericList();
					newList.push_back(splitBlock);
					newList.push_back(block);
					repairSplit(newList);
					// ok, we split this thing, now it is time
					// to put the rest of the blocks in the list
					// so it can be output to the
					// page as soon as this method exits
					topLevelBlocks.Clear();
					for(int i = 0; i < newList.size() ; i++)
					{
						topLevelBlocks.push_back(newList.getAt(i));
					}
					FootnoteRegion footnoteRegion = context.region.getFootnoteRegion();
					if(footnoteRegion != null)
					{
						GenericList l = footnoteRegion.getTopLevelBlocks();
						context.pendingFootnotes.AddRange(l);
						l.Clear();
					}
				}
				else
				{
					// Otherwise only the first piece stays, and the rest of the block moves to the
					// next page.
					topLevelBlocks.Clear();
					topLevelBlocks.push_back(splitBlock);

					context.pendingBlocks.push_front(block);
					repairSplit(context);
				}
				return true;
			}
			else
			{
				// If the block cannot be split, it still returns true, deferring all the footnotes
				// so that the block is output as it is.
				Logger.getLogger().info("cannot fit block (id=" + block.getId() + ") and footnotes, cannot split block, moving footnotes to next page");
				FootnoteRegion footnoteRegion = context.region.getFootnoteRegion();
				if(footnoteRegion != null)
				{
					GenericList l = footnoteRegion.getTopLevelBlocks();
					context.pendingFootnotes.AddRange(l);
					l.Clear();
				}
				return true;
			}
		}
	}
}
