using System;
using ibex4.renderer;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.collections;
using ibex4.visitors;
using ibex4.utils.columnwidthcalcs;
using ibex4.properties.generated;

namespace ibex4.layout
{
    internal class InlineContainerPlacer : AbstractInlinePlacer
    {

        public InlineContainerPlacer() : base(Behaviours.inline_container)
        {
        }

        public override InlineLevelNode placeNormally(RenderingContext rc, AreaStack stack, Spacing spacing, 
            BlockOrInlineLevelNode prevAreaForSpacing, BlockOrInlineLevelNode node, int current_column_number_zerobased)
        {
            // All placement happens in positionChildren; nothing is returned for the caller to
            // place.
            positionChildren(rc, stack, spacing, node, current_column_number_zerobased);
            return null;
        }

        /// <summary>
        /// Only for block-level inline children, not normal inline containment.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="stack"></param>
        /// <param name="spacing"></param>
        /// <param name="node"></param>
        /// <param name="current_column_number_zerobased"></param>
        public override void positionChildren(RenderingContext rc, AreaStack stack, Spacing spacing, BlockOrInlineLevelNode node, int current_column_number_zerobased) {

            FOInlineContainer ic = (FOInlineContainer)node;
            int columnwidth = 0;    // it's possible that set-up width will be overridden by the parent width-hint.
            // A positive property 100 fixes the width and skips the measuring pass below.
            if (ic.getHasProperty(100)) {
            	int column_width = ic.getOpt(100);
            	if (column_width > 0) {
                    columnwidth = column_width;
        	}
            }
            
            Boolean forcedLineBreak = false;
            int maximum_block_stack = int.MaxValue;
            FOBlock fo = ic.getBlockLevelAspect();
            // The shrink-wrap pass runs only when no width was set and the container has both a
            // block aspect and a parent.
            if (fo != null && columnwidth==0 && ic.getParent() != null) {
                
        		// ok, we now have an alloted block width; what would the various MinMax options apply to
        		int available_width = ic.getParent().content_inline_progression_dimension;
                // internal positioning
        		stack.push(fo);

        		// The block is cleared and its block progression reset before each pass, so the
        		// measuring layout leaves nothing behind for the final one.
        		fo.clearFormattedElements();
        		fo.cumulative_block_progression_dimension = 0;
        		ChildPlacer.placeChildren(rc, stack, maximum_block_stack, forcedLineBreak, spacing, fo, fo, current_column_number_zerobased);
        		stack.pop();

                AutoData autoData = fo.getCalculateAutoData(rc, 0);
        		// get the width it's shrink-wrapping to...CalculateAutoDataVisitor will give us the max-width constraint
                // (as in specified width), we don't have the exact width, just the number of iPD. But a specified width
                // at least hints how we might want to tie this down.

        		// only autos are because hopefully specified widths will have been caught by another area that wraps
        		// a float/abs-pos/floatanchor and reports the width to IPD. In any case we don't want to mess with
        		// children's idea of themselves.

                int autoMaybeConstrained = autoData.all_words_mps;
        		FindSpecifiedWidthVisitor sfoWidthVisitor = new FindSpecifiedWidthVisitor(rc);
                ic.accept(sfoWidthVisitor);
                int specifiedWidth = sfoWidthVisitor.getMinWidth();
                // Example: auto 30000 with a specified 50000 gives 50000; auto 30000 with no
                // specified width and 100000 available gives 30000; auto 150000 gives the
                // available 100000.
                if (autoMaybeConstrained < specifiedWidth) {
        			columnwidth = specifiedWidth;
        		} else if (autoMaybeConstrained < available_width) {
                    columnwidth = autoMaybeConstrained;
        		} else {
        			columnwidth = available_width;
        		}
        	}
            
            ic.content_inline_progression_dimension = columnwidth;
            ic.allocation_inline_progression_dimension = ic.content_inline_progression_dimension;
            if (fo != null) {
                // Borders, padding do count to the allocation dimensions. They just aren't 
                // included in the explicitly assigned 'width' hence definition of content-rectangle,
                fo.calcTraits().calcBackgroundTraits();
                // Allocation is the content width plus the block's inline border and padding, e.g.
                // 30000 + 2 × 1000 = 32000.
                ic.allocation_inline_progression_dimension += fo.getBorderAndPaddingInline();
            }

            FOBlock block = stack.getBlockNotWrapper();
            // The container is placed on the line as one word, using its allocation width.
            base.placeOneWord(rc, stack, block, ic, current_column_number_zerobased);

            // this needs to happen after the wordplacement.
            // the parent block-area idea of offset can be carried into the children.
            // should be okay even on split object --this whole object should go on the next line.
            fo.setAreaFieldsAndColorsFrom(ic, false, false);
            
            // Children start inside the border and padding.
            fo.content_offset_top_edge = fo.getBorderAndPaddingBefore();
            fo.content_offset_left_edge = fo.getBorderAndPaddingStart();

            // internal positioning
            stack.push(fo);

            // Second layout pass, this time at the final width.
            fo.clearFormattedElements();
            fo.cumulative_block_progression_dimension = 0;
            ChildPlacer.placeChildren(rc, stack, maximum_block_stack, forcedLineBreak, spacing, fo, fo, current_column_number_zerobased);
            stack.pop();

        }

    }
}
