/*
 * Models an inline-container: an inline node whose content is laid out as block-level flow by a
 * BlockLevelAspect it owns. Its block size is taken from that aspect, it accepts no text or
 * character data, and when it moves it shifts the aspect's content by the same amount. Visitors
 * are routed into the aspect rather than into this node's own child list.
 */
using System;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.constants;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;
using ibex4.interfaces;
using ibex4.collections;

namespace ibex4.formattingobjects.inline
{
    /// <summary>	
    /// Like a sizeless viewport containing a block flow.
    /// </summary>
    internal class FOInlineContainer : InlineLevelNodeWithChildren, AReferenceArea, IPDFWritable
    {
        private BlockLevelAspect _block_level_aspect;

        public FOInlineContainer(RenderingContext rc)
            : base(rc)
        {
            // The aspect's parent is set to this node, which links it into the tree under the
            // container.
            _block_level_aspect = new BlockLevelAspect(rc);
            _block_level_aspect.setParent(this);
        }

        public override Object Clone()
        {
            FOInlineContainer f = (FOInlineContainer)base.Clone();
            return f;
        }

        public override bool getCanContainCharacterData()
        {
            return false;
        }

        public override bool getAllowsText()
        {
            return false;
        }

        public override String getDescriptionForErrorMessages()
        {
            return "inline-container";
        }

        public override bool getCanContainBlockLevelChildren()
        {
            return true;
        }

        public BlockLevelAspect getBlockLevelAspect()
        {
            return _block_level_aspect;
        }

        public override int recalculateWidth()
        {
            return allocation_inline_progression_dimension;
        }

        /// <summary>
        /// Computes nothing; the inline width stays at whatever
        /// allocation_inline_progression_dimension already holds, which is what recalculateWidth
        /// returns.
        /// </summary>
        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
        }

        /// <summary>
        /// Push and pop bracket the aspect's traversal so the visitor sees the aspect's content
        /// nested in this container; the node itself is not visited.
        /// </summary>
        public override void accept(IVisitor visitor)
        {
            visitor.push(this);
            _block_level_aspect.accept(visitor);
            visitor.pop();
        }

        public IPDFWriter getWriter()
        {
            return new PDFFOInlineContainerWriter();
        }

        public override void OnRepositioned(int old_allocation_offset_start_edge, int old_allocation_offset_before_edge)
        {
            // Example: a move from (1000, 2000) to (4000, 2000) gives a delta of (3000, 0), and
            // the aspect's content is offset by that amount; a move of zero does nothing.
            int delta_x = (int)(allocation_offset_left_edge - old_allocation_offset_start_edge);
            int delta_y = (int)(allocation_offset_top_edge - old_allocation_offset_before_edge);

            if ((delta_x == 0) && (delta_y == 0))
            {
                return;
            }
            else
            {
                _block_level_aspect.offsetObject(delta_x, delta_y);
            }
        }

        public override int recalculateBlockProgressionDimension()
        {
            // The aspect recomputes its own height first, then its content and allocation heights
            // are copied here so the container and aspect agree.
            _block_level_aspect.recalculate_own_block_progression_dimension(_block_level_aspect.getRC());
            content_block_progression_dimension = _block_level_aspect.content_block_progression_dimension;
            allocation_block_progression_dimension = _block_level_aspect.allocation_block_progression_dimension;
            return allocation_block_progression_dimension;
        }

        public override height_source getHeightSource()
        {
            return height_source.calculate;
        }

        public override bool getHeightPropertyAppliesToThisElement()
        {
            return true;
        }

        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
        {
            if (_block_level_aspect == null)
                return null;

            return _block_level_aspect.getCalculateAutoData(rc, depth);
        }

        public int getCountOfVerticalChildren()
        {
            // Counts this node's own child list, not the aspect's content.
            return ibex4.collections.GenericList.size(_children); 
        }
    }
}
