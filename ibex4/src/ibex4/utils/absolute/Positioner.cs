/*
 * Places an absolutely positioned block inside its containing reference area. The block's content
 * rectangle starts as the container's, with width and height swapped when the areas are not
 * parallel. The block's left, right, top, bottom and dimension properties then choose which
 * subclass setters adjust it. Finally the outer rectangle is copied from the content one and grown
 * by padding according to the rotation. setBlock must be given the same block before position is
 * called.
 */
namespace ibex4.utils.absolute
{
    using ibex4.constants;
    using ibex4.logical;
    using ibex4.properties;

    /// <summary>
    /// Each subclass is expected to implement IAreasAreParallel or IAreasAreNotParallel; if it
    /// implements neither, the cast to IAreasAreNotParallel in position throws once any branch
    /// runs.
    /// </summary>
    internal abstract class Positioner
    {
        /// <summary>
        /// Fixed at construction; selects which padding side widens each edge at the end of
        /// position.
        /// </summary>
        private eReferenceOrientation _ultimate_rotation;
        /// <summary>
        /// Read by setValues and the padding step, while other steps use the block passed to
        /// position, so the two must be the same object.
        /// </summary>
        protected ObjectWithAttributes _block;
        /// <summary>
        /// Distances from getMps, valid only when the matching flag is set.
        /// </summary>
        protected int _left;
        protected int _right;
        protected int _height;
        protected int _width;
        protected int _top;
        protected int _bottom;
        /// <summary>
        /// Set by setValues from which properties the block has; width and height count as absent
        /// when their optimum is auto.
        /// </summary>
        protected bool _left_exists;
        protected bool _right_exists;
        protected bool _width_exists;
        protected bool _height_exists;
        protected bool _top_exists;
        protected bool _bottom_exists;

        public Positioner(eReferenceOrientation ultimate_rotation)
        {
            this._ultimate_rotation = ultimate_rotation;
        }

        /// <summary>
        /// Both arguments must be non-null, or nothing happens, and setBlock must have been called
        /// first, or setValues dereferences a null _block.
        /// </summary>
        public void position(ObjectWithAttributes containing_reference_area, ObjectWithAttributes block)
        {
            if ((containing_reference_area != null) && (block != null))
            {
                // The setters below run after this copy, so they start from the container's
                // content rectangle.
                this.setContentSameAsContainer(containing_reference_area, block);
                this.setValues();
                // First pass, on left and right. Parallel areas pair these with the
                // inline-progression dimension; non-parallel areas pair them with the
                // block-progression dimension, because the content dimensions were swapped.
                if (this is IAreasAreParallel)
                {
                    // With both sides given, any width is ignored.
                    if (this._left_exists && this._right_exists)
                    {
                        ((IAreasAreParallel) this).setLeft();
                        ((IAreasAreParallel) this).setRight();
                    }
                    else if (this._left_exists)
                    {
                        if (this._width_exists)
                        {
                            ((IAreasAreParallel) this).setLeftAndWidth();
                        }
                        else
                        {
                            ((IAreasAreParallel) this).setLeft();
                        }
                    }
                    else if (this._right_exists)
                    {
                        if (this._width_exists)
                        {
                            ((IAreasAreParallel) this).setRightAndWidth();
                        }
                        else
                        {
                            ((IAreasAreParallel) this).setRight();
                        }
                    }
                    else if (this._width_exists)
                    {
                        ((IAreasAreParallel) this).setWidth();
                    }
                }
                else if (this._left_exists && this._right_exists)
                {
                    ((IAreasAreNotParallel) this).setLeft();
                    ((IAreasAreNotParallel) this).setRight();
                }
                else if (this._left_exists)
                {
                    // Height pairs with left or right here because the axes are crossed.
                    if (this._height_exists)
                    {
                        ((IAreasAreNotParallel) this).setLeftAndHeight();
                    }
                    else
                    {
                        ((IAreasAreNotParallel) this).setLeft();
                    }
                }
                else if (this._right_exists)
                {
                    if (this._height_exists)
                    {
                        ((IAreasAreNotParallel) this).setRightAndHeight();
                    }
                    else
                    {
                        ((IAreasAreNotParallel) this).setRight();
                    }
                }
                else if (this._height_exists)
                {
                    ((IAreasAreNotParallel) this).setHeight();
                }
                // Second pass, on top and bottom, with the dimension not used above: height when
                // parallel, width when not.
                if (this is IAreasAreParallel)
                {
                    // With both top and bottom given, any height is ignored.
                    if (this._top_exists && this._bottom_exists)
                    {
                        ((IAreasAreParallel) this).setTop();
                        ((IAreasAreParallel) this).setBottom();
                    }
                    else if (this._top_exists)
                    {
                        if (this._height_exists)
                        {
                            ((IAreasAreParallel) this).setTopAndHeight();
                        }
                        else
                        {
                            ((IAreasAreParallel) this).setTop();
                        }
                    }
                    else if (this._bottom_exists)
                    {
                        if (this._height_exists)
                        {
                            ((IAreasAreParallel) this).setBottomHeight();
                        }
                        else
                        {
                            ((IAreasAreParallel) this).setBottom();
                        }
                    }
                    else if (this._height_exists)
                    {
                        ((IAreasAreParallel) this).setHeight();
                    }
                }
                else if (this._top_exists && this._bottom_exists)
                {
                    ((IAreasAreNotParallel) this).setTop();
                    ((IAreasAreNotParallel) this).setBottom();
                }
                else if (this._top_exists)
                {
                    // Width pairs with top or bottom here because the axes are crossed.
                    if (this._width_exists)
                    {
                        ((IAreasAreNotParallel) this).setTopAndWidth();
                    }
                    else
                    {
                        ((IAreasAreNotParallel) this).setTop();
                    }
                }
                else if (this._bottom_exists)
                {
                    if (this._width_exists)
                    {
                        ((IAreasAreNotParallel) this).setBottomWidth();
                    }
                    else
                    {
                        ((IAreasAreNotParallel) this).setBottom();
                    }
                }
                else if (this._width_exists)
                {
                    ((IAreasAreNotParallel) this).setWidth();
                }
                // The outer rectangle starts equal to the content rectangle, and its
                // block-progression dimension is locked so later layout keeps it.
                block.y = block.content_y;
                block.inline_progression_dimension = block.content_inline_progression_dimension;
                block.x = block.content_x;
                block.block_p_d = block.content_block_p_d;
                block.bpd_locked = true;
                // Padding is read from the parameter block but applied to _block.
                int padding_left = block.get(Ids.PADDING_LEFT).getMps(block);
                int padding_right = block.get(Ids.PADDING_RIGHT).getMps(block);
                int padding_top = block.get(Ids.PADDING_TOP).getMps(block);
                int padding_bottom = block.get(Ids.PADDING_BOTTOM).getMps(block);
                // Moves x back by one padding and y forward by another, and widens both dimensions
                // by a pair of paddings. With zero rotation and 1000 on each side, x 10000, y
                // 50000, ipd 20000, bpd 30000 become 9000, 51000, 22000 and 32000. Any other
                // orientation value leaves the rectangle unpadded.
                switch (this._ultimate_rotation)
                {
                    case eReferenceOrientation.zero:
                        this._block.x -= padding_left;
                        this._block.inline_progression_dimension += padding_left;
                        this._block.inline_progression_dimension += padding_right;
                        this._block.y += padding_top;
                        this._block.block_p_d += padding_top;
                        this._block.block_p_d += padding_bottom;
                        break;

                    // At ninety the paddings shift one side round: top moves x, right moves y, and
                    // the two dimensions swap which pair widens them.
                    case eReferenceOrientation.ninety:
                        this._block.x -= padding_top;
                        this._block.inline_progression_dimension += padding_top;
                        this._block.inline_progression_dimension += padding_bottom;
                        this._block.y += padding_right;
                        this._block.block_p_d += padding_right;
                        this._block.block_p_d += padding_left;
                        break;

                    // Same widths as zero, but x moves by the right padding and y by the bottom
                    // one.
                    case eReferenceOrientation.one_eighty:
                        this._block.x -= padding_right;
                        this._block.inline_progression_dimension += padding_left;
                        this._block.inline_progression_dimension += padding_right;
                        this._block.y += padding_bottom;
                        this._block.block_p_d += padding_top;
                        this._block.block_p_d += padding_bottom;
                        break;

                    // Same widths as ninety, but x moves by the bottom padding and y by the left
                    // one.
                    case eReferenceOrientation.two_seventy:
                        this._block.x -= padding_bottom;
                        this._block.inline_progression_dimension += padding_top;
                        this._block.inline_progression_dimension += padding_bottom;
                        this._block.y += padding_left;
                        this._block.block_p_d += padding_right;
                        this._block.block_p_d += padding_left;
                        break;
                }
            }
        }

        public void setBlock(ObjectWithAttributes block)
        {
            this._block = block;
        }

        /// <summary>
        /// Copies position as is. Parallel areas copy sizes straight across, while non-parallel
        /// areas swap them; e.g. a container with ipd 100000 and bpd 50000 gives a crossed block
        /// ipd 50000 and bpd 100000.
        /// </summary>
        private void setContentSameAsContainer(ObjectWithAttributes containing_reference_area, ObjectWithAttributes block)
        {
            block.content_x = containing_reference_area.content_x;
            block.content_y = containing_reference_area.content_y;
            if (this is IAreasAreParallel)
            {
                block.content_block_p_d = containing_reference_area.content_block_p_d;
                block.content_inline_progression_dimension = containing_reference_area.content_inline_progression_dimension;
            }
            else
            {
                block.content_block_p_d = containing_reference_area.content_inline_progression_dimension;
                block.content_inline_progression_dimension = containing_reference_area.content_block_p_d;
            }
        }

        /// <summary>
        /// Reads everything from _block, not from the block passed to position.
        /// </summary>
        private void setValues()
        {
            this._left_exists = this._block.getHasProperty(Ids.LEFT);
            this._right_exists = this._block.getHasProperty(Ids.RIGHT);
            this._width_exists = this._block.getHasProperty(Ids.INLINE_PROGRESSION_DIMENSION);
            this._height_exists = this._block.getHasProperty(Ids.BLOCK_PROGRESSION_DIMENSION);
            this._top_exists = this._block.getHasProperty(Ids.TOP);
            this._bottom_exists = this._block.getHasProperty(Ids.BOTTOM);
            if (this._left_exists)
            {
                this._left = this._block.get(Ids.LEFT).getMps(this._block);
            }
            if (this._right_exists)
            {
                this._right = this._block.get(Ids.RIGHT).getMps(this._block);
            }
            if (this._top_exists)
            {
                this._top = this._block.get(Ids.TOP).getMps(this._block);
            }
            if (this._bottom_exists)
            {
                this._bottom = this._block.get(Ids.BOTTOM).getMps(this._block);
            }
            if (this._height_exists)
            {
                // An auto optimum clears the flag, so the passes fall back to the one-side setter;
                // e.g. left with an auto height calls only setLeft.
                Property property = this._block.get(Ids.BLOCK_PROGRESSION_DIMENSION).get(Ids.OPTIMUM);
                if (property.getIsAuto(this._block))
                {
                    this._height_exists = false;
                }
                else
                {
                    this._height = property.getMps(this._block);
                }
            }
            if (this._width_exists)
            {
                Property property2 = this._block.get(Ids.INLINE_PROGRESSION_DIMENSION).get(Ids.OPTIMUM);
                if (property2.getIsAuto(this._block))
                {
                    this._width_exists = false;
                }
                else
                {
                    this._width = property2.getMps(this._block);
                }
            }
        }
    }
}
