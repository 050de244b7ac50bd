namespace ibex4.utils.absolute
{
    using ibex4.collections;
    using ibex4.constants;
    using ibex4.logical;
    using ibex4.renderer;

    /// <summary>
    /// Picks the Positioner for the orientation of the containing area and of the block, and
    /// places the block in that area. The class names read Positioner_(area)_(block).
    /// </summary>
    internal abstract class AbstractPositioner
    {
        /// <summary>
        /// fixed_to_page places the block in the page viewport area instead of the nearest
        /// reference area. positioned_by_user is false for a block that is only rotated: it is then
        /// placed in the area it was laid out in, its parent.
        /// </summary>
        public static void positionAbsolute(AreaStack stack, ObjectWithAttributes block, bool fixed_to_page, bool positioned_by_user)
        {
            ObjectWithAttributes containing_area;
            if (fixed_to_page)
            {
                containing_area = stack.getPageViewportArea();
            }
            else if (positioned_by_user)
            {
                containing_area = stack.getReferenceArea();
            }
            else
            {
                containing_area = block.getParent();
            }
            if (containing_area == null)
            {
                return;
            }
            Positioner positioner = make(containing_area.traits_cumulative_orientation, block.traits_orientation);
            positioner.setBlock(block);
            positioner.position(containing_area, block);
            // The positioner leaves the sizes of an area turned against its container in the
            // area's own directions; the writers read them in the container's.
            if (positioner is IAreasAreNotParallel)
            {
                int t = block.allocation_inline_progression_dimension;
                block.allocation_inline_progression_dimension = block.allocation_block_progression_dimension;
                block.allocation_block_progression_dimension = t;
            }
            if (positioned_by_user)
            {
                // The positioner works in x and y, y upwards; the writers place an area by its
                // offsets inside the containing area, y downwards.
                block.allocation_offset_left_edge = block.x - containing_area.content_x;
                block.allocation_offset_top_edge = containing_area.content_y - block.y;
                block.content_offset_left_edge = block.content_x - block.x;
                block.content_offset_top_edge = block.y - block.content_y;
                // Those offsets are drawn from the parent's content, which may lie inside the area.
                ObjectWithAttributes parent = block.getParent();
                if (parent != null && !ReferenceEquals(parent, containing_area))
                {
                    block.allocation_offset_left_edge -= parent.getCumulativeOffsetFromReferenceAreaH(stack) + parent.content_offset_left_edge;
                    block.allocation_offset_top_edge -= parent.getCumulativeOffsetFromReferenceAreaV(stack) + parent.content_offset_top_edge;
                }
            }
        }

        /// <summary>
        /// position="fixed": the block is placed relative to the page.
        /// </summary>
        public static void positionFixed(RenderingContext rc, AreaStack stack, ObjectWithAttributes block)
        {
            positionAbsolute(stack, block, true, true);
        }

        private static Positioner make(eReferenceOrientation area, eReferenceOrientation block)
        {
            switch (area)
            {
                case eReferenceOrientation.ninety:
                    switch (block)
                    {
                        case eReferenceOrientation.ninety: return new Positioner_Ninety_Then_Ninety();
                        case eReferenceOrientation.one_eighty: return new Positioner_Ninety_OneEighty();
                        case eReferenceOrientation.two_seventy: return new Positioner_Ninety_TwoSeventy();
                        default: return new Positioner_Ninety__Zero();
                    }
                case eReferenceOrientation.one_eighty:
                    switch (block)
                    {
                        case eReferenceOrientation.ninety: return new Positioner_OneEighty_Ninety();
                        case eReferenceOrientation.one_eighty: return new Positioner_OneEighty_OneEighty();
                        case eReferenceOrientation.two_seventy: return new Positioner_OneEighty_TwoSeventy();
                        default: return new Positioner_OneEighty__Zero();
                    }
                case eReferenceOrientation.two_seventy:
                    switch (block)
                    {
                        case eReferenceOrientation.ninety: return new Positioner_TwoSeventy_Then_Ninety();
                        case eReferenceOrientation.one_eighty: return new Positioner_TwoSeventy_OneEighty();
                        case eReferenceOrientation.two_seventy: return new Positioner_TwoSeventy_TwoSeventy();
                        default: return new Positioner_TwoSeventy__Zero();
                    }
                default:
                    switch (block)
                    {
                        case eReferenceOrientation.ninety: return new Positioner__Zero_Ninety();
                        case eReferenceOrientation.one_eighty: return new Positioner__Zero_OneEighty();
                        case eReferenceOrientation.two_seventy: return new Positioner__Zero_TwoSeventy();
                        default: return new Positioner__Zero__Zero();
                    }
            }
        }
    }
}
