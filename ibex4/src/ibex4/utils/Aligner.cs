/*
 * Moves laid-out children down inside a container to carry out display-align values of "after" and
 * "center". Both alignCollection overloads drop children rejected by
 * selector_excl_abs_pos_block_containers. They measure the leftover space below the last kept
 * child and add it to every kept child's top offset, or add half of it for center. The three
 * helper classes read DISPLAY_ALIGN and pass in the matching child collection. Any other align
 * value leaves the offsets unchanged.
 */
using System;
using System.Collections;

using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.regions;

namespace ibex4.utils
{
	internal abstract class Aligner
	{
		// property id of display-align
		protected const short DISPLAY_ALIGN = 94;

		// if there's leftover vertical space, let the formatter put them where the align parameter wants them
		protected void alignCollection (ObjectWithAttributes container, string align, IEnumerator enumerator)
		{
			if (enumerator == null) {
				return;
			}
			// The enumerator is consumed here and cannot be reused afterwards.
			ListSelector selector = Selectors.selector_excl_abs_pos_block_containers;
			GenericList lok = new GenericList ();
			while (enumerator.MoveNext ()) {
				object o = enumerator.Current;
				if (selector.include_in_subset (o)) {
					lok.push_back (o);
				}
			}
			if ((lok == null ) || (lok.empty ())) {
				return;
			}
			if ("after".Equals (align) || "center".Equals (align)) {
				int height = container.content_block_progression_dimension;
				ObjectWithAttributes last = (ObjectWithAttributes)lok.last_untyped ();
				int start = last.allocation_offset_top_edge + last.allocation_block_progression_dimension;
				// Example: height 100000, with the last child at top 20000 and size 50000, gives
				// start 70000 and leftover 30000. Taking off space_after 10000 leaves 20000, and
				// center halves that to 10000.
				int extraBlockSpace = height - start;
				extraBlockSpace -= last.space_after;	
				if ("center".Equals (align)) {
					extraBlockSpace /= 2;
				}
				// When the content fills or overflows the container, the leftover is zero or
				// negative and nothing moves, so children are never shifted upward.
				if (extraBlockSpace > 0) {
					foreach (ObjectWithAttributes o in lok) {
						o.allocation_offset_top_edge += extraBlockSpace;
					}
				}
			}
		}

		protected void alignCollection (ObjectWithAttributes container, string align, IReadOnlyList blocks)
		{
			if ((blocks == null) || (GenericList.empty (blocks))) {
				return;
			}
			IReadOnlyList fertig = blocks.subset (Selectors.selector_excl_abs_pos_block_containers);
			if ((fertig == null) || (fertig.empty ())) {
				return;
			}
			// This overload does not subtract the last child's space_after, unlike the enumerator
			// overload.
			if ("after".Equals (align) || "center".Equals (align)) {
				Int32 height = container.content_block_progression_dimension;
				ObjectWithAttributes last = (ObjectWithAttributes)fertig.last_untyped ();
				int start = last.allocation_offset_top_edge + last.allocation_block_progression_dimension;
				int extraBlockSpace = height - start;
				if ("center".Equals (align)) {
					extraBlockSpace /= 2;
				}
				if (extraBlockSpace > 0) {
					foreach (ObjectWithAttributes o in fertig) {
						o.allocation_offset_top_edge += extraBlockSpace;
					}
				}
			}
		}
	}
	internal class VerticalAlignmentHelperForFOBlock : Aligner
	{
		public void align (FOBlock block)
		{
			// Only reference areas are aligned; other blocks keep their offsets.
			if (!(block is AReferenceArea)) {
				return;
			}
			string align = block.get (DISPLAY_ALIGN).getString (block);
			alignCollection (block, align, block.getFormattedLinesAndBlocksEnumerator ());
		}
	}

	internal class VerticalAlignmentHelperForBlockWithBlockLevelChildren : Aligner
	{
		public void align (BlockWithBlockLevelChildren block_w_block_level_children)
		{
			if (!(block_w_block_level_children is AReferenceArea)) {
				return;
			}
			// Returning early on an empty block avoids building an empty collection.
			if (block_w_block_level_children.empty ()) {
				return;
			}
			string align = block_w_block_level_children.get (DISPLAY_ALIGN).getString (block_w_block_level_children);
			alignCollection (block_w_block_level_children, align, block_w_block_level_children.GetEnumerator ());
		}
	}

	internal class VerticalAlignmentHelperForSubRegion : Aligner
	{
	    public void align (FORegion region, SubRegion subregion)
	    {
		    // The property is taken from the region but evaluated against the subregion. "auto"
		    // returns at once, before the SRAs are fetched.
		    string align = region.get (DISPLAY_ALIGN).getString (subregion);
		    if ("auto".Equals (align)) {
			    return;
		    }
		    GenericList SRAs = subregion.getSRAs ();
		    alignCollection (subregion, align, SRAs);
	    }
	}
}
