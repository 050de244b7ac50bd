/*
 * Writes a formatted block to PDF output through one shared static instance. In order, it records
 * ids and index keys, pushes an allocation transform, draws the parent's background, pushes a
 * content transform and writes the block's lines and nested blocks, then pops the content
 * transform, draws borders and pops the allocation transform. Each push is matched by a pop, so
 * the transformation stack is left as it was found.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf.writers
{
	internal class PDFFOBlockWriter : IDCollector, IPDFWriter
	{
		/// <summary>
		/// Protected, so callers go through instance().
		/// </summary>
		protected PDFFOBlockWriter()
		{
		}

		public static PDFFOBlockWriter instance()
		{
			return _instance;
		}
	
		public virtual void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
		{			
			FOBlock fo_block = (FOBlock)obj;

			// A null object returns before anything is pushed; an object of another type would
			// throw at the cast above instead.
			if (fo_block == null)
			{
				return;
			}

			collectIdsAndIndexKeys(adapter, stack, tstack, fo_block, add_objects);

			Transform allocation_transform = TransformationHelper.makeAllocationTransform(tstack, fo_block);
			tstack.push(allocation_transform);

			// to avoid duplicating backgrounds and borders, each block
			// is responsible for background/border written for
			// it's parent, not itself
			adapter.writeBackground(stack, tstack, fo_block, true /* parent's only */, add_objects);
			RenderingContext rc = adapter.getRC();
			// A block split across areas is counted once: only its leading part or an unsplit
			// block increments the count.
			if (fo_block.getIsLeadingPart() || fo_block.getHasBeenSplit() == false)
			{
				rc.incrementBlockElementWrittenCount();
			}

			Transform content_transform = TransformationHelper.makeContentTransform(tstack, fo_block);
			tstack.push(content_transform);

			int linecount = fo_block.getFormattedLinesAndBlocksCount();
			if (linecount > 0)
			{
				// These flags are set before the enumerator writes the lines, so each line already
				// knows whether it ends its paragraph.
				fo_block.setLastLineInParagraphFlags();
				WriterFactory.writeEnumerator(adapter, stack, tstack, fo_block.getFormattedLinesAndBlocksEnumerator(), add_objects, pass_type);
			}
			// Borders are written after the content transform is popped, so they use only the
			// allocation transform.
			tstack.pop();
		
			// write borders on top
			adapter.writeBorders(stack, tstack, fo_block, add_objects);

			tstack.pop();
		}
		private static PDFFOBlockWriter _instance = new PDFFOBlockWriter();
	}
}
