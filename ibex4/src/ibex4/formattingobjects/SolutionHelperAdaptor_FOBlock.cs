/*
 * Wraps an FOBlock so that a SolutionHelperAdaptor caller can query and split it, forwarding
 * nearly every call to the block. Children are the block's formatted lines and nested blocks,
 * reached through first, remove_first and the index accessors. They can be appended to a head
 * block that createObjectOfSameClass builds, and footnotes move to that head through
 * moveFootnotes.
 */
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.formattingobjects
{
	internal class SolutionHelperAdaptor_FOBlock : SolutionHelperAdaptor
	{
		private FOBlock _block;

		public SolutionHelperAdaptor_FOBlock(FOBlock block) : base(block)
		{
			_block = block;
		}

		/// <summary>
		/// Only the orphan limit is copied into the child context; widows are left untouched here.
		/// </summary>
		public override void populateWidowOrphanValues(GetAreaContext childContext)
		{
			childContext.orphans = _block.getOrphans();
		}

		public override bool getWidowsOrphansPreventSplit(bool clipping)
		{
			int widows = _block.getWidows();
			int orphans = _block.getOrphans();
			// With clipping on, the check below runs with both limits at zero.
			if (clipping)
			{
				orphans = widows = 0;
			}
			if (_block.getWidowsAndOrphansPreventSplit(widows, orphans))
			{
				return true;
			}
			return false;
		}

		public override bool empty()
		{
			return _block.empty();
		}

		public override ObjectWithAttributes first()
		{
			if (_block.empty())
			{
				return null;
			}
			return _block.firstLineOrBlock();
		}

		public override ObjectWithAttributes getChildElementAt(int index)
		{
			return _block.getFormattedElementAt(index);
		}

		public override int getChildElementsSize()
		{
			return _block.getFormattedLinesAndBlocksCount();
		}

		public override ObjectWithAttributes remove_first()
		{
			// Unlike first, this also returns null when _block itself is null.
			if (_block == null || _block.empty())
			{
				return null;
			}
			return _block.removeFirstLineOrBlockAndRemoveElementsFromFOTree();
		}

		public override bool getTypeCannotBeSplit(ObjectWithAttributes obj)
		{
			// Floats and lines count as unsplittable; any other object gets false.
			if (obj is FOFloatBase || obj is FOLine)
			{
				return true;
			}
			return false;
		}

		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
		{
			FOBlock resBlock = _block.createObjectOfSameClass(rc);
			return resBlock;
		}

		public override void moveFootnotes(BlockLevelNode head)
		{
			// The cast throws InvalidCastException if head is not an FOBlock.
			_block.fixFootnotesOnSplit((FOBlock)head);
		}

		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		{
			// Heads that are not FOBlock, and children that are neither FOLine nor BlockLevelNode,
			// are skipped without error.
			if (!(head is FOBlock))
			{
				return;
			}
			if (!(child is FOLine) && !(child is BlockLevelNode))
			{
				return;
			}
			FOBlock headBlock = (FOBlock)head;
			if (child is FOLine)
			{
				headBlock.push_back_formatted_element((FOLine)child);
				return;
			}
			if (child is BlockLevelNode)
			{
				headBlock.push_back_formatted_element((BlockLevelNode)child);
			}
		}

		public override Solution getClassSpecificSolution()
		{
			return new BlockSplittingSolution(_block);
		}

		public override bool getRemainingLinesAreNotEnoughForWidows(int accepted)
		{
			bool x = _block.getRemainingLinesAreNotEnoughForWidows(accepted);
			return x;
		}
	}
}
