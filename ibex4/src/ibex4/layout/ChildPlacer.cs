/*
 * Lays out a parent's children, in order, onto the area stack. placeChildren works through a queue
 * copied from the parent's child list. Inline children go to a placer chosen per node. Any
 * remainder the placer returns is put at the head of the queue and after the child in the parent's
 * list, so the split piece is placed next. Block children first close the paragraph line in
 * progress. They then get resolved space-before, are positioned, and lay out their own children
 * through position_child_blocks with a child Spacing. Each in-flow block adds to the container's
 * cumulative progression dimension and may trigger the off-region test that ends placement early.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;

namespace ibex4.layout {
	/// <summary> Places the block and inline children of a parent into the area stack.</summary>
	internal class ChildPlacer {
		/// <summary>
		/// Returns false only when placement stopped because a block ran past the region.
		/// </summary>
		public static bool placeChildren(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, IParentOfBlockOrInlineLevelNodeList parent_of_children, FOBlock formatted_elements_container, int current_column_number_zerobased) {
			BlockLevelNode previous_block = null;
			bool all_placed = true;

			var pending = new GListBase<BlockOrInlineLevelNode>();
			pending.add_range(parent_of_children.getCopyOfChildList());

			int inline_sequence_number = 0;

			while (!pending.empty()) {
				BlockOrInlineLevelNode child = pending.remove_first();
				child.calcTraits();

				if (child is InlineLevelNode) {
					var inline_child = (InlineLevelNode)child;
					// Markers take no sequence number, so for text, marker, text the text nodes
					// get 0 and 1.
					if (!(child is InlineMarker)) {
						inline_child.sequence_number_ignoring_inline_markers = inline_sequence_number++;
					}

					Placer placer = InlinePlacerFactory.make(child);
					if (placer != null) {
						// A node formatted before gets fresh edges before being placed again.
						if (inline_child.num_times_formatted > 0) {
							inline_child.generateNewEdges(rc);
						}
						inline_child.num_times_formatted++;
						inline_child.getOwnBackgroundFromNested();

						InlineLevelNode remainder = placer.placeNormally(rc, stack, spacing, previous_block, child, current_column_number_zerobased);
						if (stack.peek() is FOLine) {
							stack.pop();
						}
						if (remainder != null) {
							pending.push_front(remainder);
							parent_of_children.insert_after(child, remainder);
						}
					}
				} else {
					// A block ends the current paragraph: its last line is aligned and the active
					// line cleared, so later inlines start a new line.
					formatted_elements_container.alignAndSpaceOutLastLineOfPara(rc, stack);
					formatted_elements_container.setActiveLine(null);

					var block = (BlockLevelNode)child;
					block.start_encroachment = 0;
					block.invalidateIndentCaches();

					if (spacing != null) {
						spacing.update(previous_block, block, previous_block == null);
						block.space_before = spacing.getResolvedSpace();
					}

					stack.getReferenceArea();
					LayoutManager.position_child_block(rc, stack, block, formatted_elements_container.cumulative_block_progression_dimension, current_column_number_zerobased);
					formatted_elements_container.push_back_formatted_element(block);

					Spacing child_spacing = null;
					if (spacing != null) {
						child_spacing = spacing.spawnChild(block);
					}

					int child_bpd_limit = block.getBlockProgressionDimensionLimit();
					bool child_discard_overflow = block.getDiscardOverflow(rc);
					block.position_child_blocks(rc, stack, child_bpd_limit, child_discard_overflow, child_spacing, current_column_number_zerobased);
					if (spacing != null) {
						spacing.absorbSpaceAfterFromLastChild(rc, child_spacing, block);
					}

					if (!block.getIsAbsolutelyPositioned()) {
						// For example, an allocation of 100 with 12 before and 6 after adds 118.
						// Absolutely positioned blocks add nothing, never stop placement and never
						// become previous_block.
						int used_bpd = block.allocation_block_progression_dimension + block.space_before + block.space_after;
						formatted_elements_container.cumulative_block_progression_dimension += used_bpd;

						if (getCanStopFormattingBecauseOffRegion(stack, bpd_limit, child, child.getCumulativeOffsetFromReferenceAreaV(stack))) {
							all_placed = false;
							break;
						}
						previous_block = block;
					}
				}
			}

			if (formatted_elements_container.getFormattedLinesAndBlocksCount() > 0) {
				formatted_elements_container.populateEmptyLines();
			}

			return all_placed;
		}

		/// <summary>
		/// Tests the block's bottom edge, its offset plus its own allocation.
		/// </summary>
		public static bool getCanStopFormattingBecauseOffRegion(AreaStack stack, int height_limit, ObjectWithAttributes block, int blockCumulativeOffsetFromReferenceAreaV) {
			return getCanStopFormattingBecausePointIsOffRegion(stack, height_limit, block, blockCumulativeOffsetFromReferenceAreaV + block.allocation_block_progression_dimension);
		}

		/// <summary>
		/// Returns true only outside table footers, with no height limit (int.MaxValue), no
		/// rotation, and a region that exists and is not a LimitedRegion. Even then it needs the
		/// depth to exceed the region's allocation: with a region of 1000, a depth of 1010 stops,
		/// while 1000 does not.
		/// </summary>
		public static bool getCanStopFormattingBecausePointIsOffRegion(AreaStack stack, int height_limit, ObjectWithAttributes block, int depth_down_region) {
			if (stack.getInsideTableFooter()) {
				return false;
			}
			if (height_limit != int.MaxValue) {
				return false;
			}
			if (block.getCumulativeRotationDegreesFromRegion() != 0) {
				return false;
			}

			FORegion region = stack.getRegion();
			if (region == null) {
				return false;
			}
			if (region is LimitedRegion) {
				return false;
			}
			if (depth_down_region > region.allocation_block_progression_dimension) {
				return true;
			}
			return false;
		}
	}
}
