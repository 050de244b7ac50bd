using ibex4.renderer;
using ibex4.collections;
using ibex4.logical;
using ibex4.color;
using ibex4.formattingobjects.tables;
using ibex4.destinations.pdf;
using ibex4.constants;
using ibex4.logging;

namespace ibex4.utils.creators {

    /// <summary>
    /// Border creator that clips each side to a mitred quadrilateral and never merges shared edges;
    /// every cell strokes all four of its own borders.
    /// </summary>
    class BorderCreator_ClippedLines : BorderCreator {
        public BorderCreator_ClippedLines (RenderingContext rc, ObjectWithAttributes source, SegmentListWrapper block)
            : base (rc, source, block)
        {
        }

        protected override int getClipRegionExpansion() {
            return 3000;
        }

        protected override void drawTopBorderSolid (RenderingContext rc, Corners corners, FOColour top_color, int column_number_to_render) {
            PointPath path = startNewPath();
            XY topright = new XY (corners.inner_right, corners.inner_top);
            XY topleft = new XY (corners.inner_left, corners.inner_top);

            FOColour borderColour = top_color;

            // Because the lines meet at a diamond I need to un-clip the left border width and right border width at
            // the top line's extremities, in order to get that neat join rather than one border causing a new line into the middle of the other that's obvious because
            // the other colour meets in the middle.
            {
                // Despite the names, the first value is the left-end collapse and the second is
                // the right-end collapse.
                int top_border_collapse_width_to_reverse = getHorizontalClipOffset (_left_width, _top_width);
                int bottom_border_collapse_width_to_reverse = getHorizontalClipOffset (_right_width, _top_width);

                bool need_left_unclip = false;
                if (corners.outer_left != corners.inner_left) {
                    need_left_unclip = true;
                }
                bool need_right_unclip = false;
                if (corners.outer_right != corners.inner_right) {
                    need_right_unclip = true;
                }

                // just know how to un-do the clipping here, that's all.
                if (allow_clipping) {
                    if (need_left_unclip && need_right_unclip==true) {
                        path.moveTo    (corners.inner_left  + top_border_collapse_width_to_reverse, corners.inner_top  - _effective_clip_offset)
                            .lineTo    (corners.inner_right - bottom_border_collapse_width_to_reverse, corners.inner_top - _effective_clip_offset)
                            .lineTo    (corners.outer_right + bottom_border_collapse_width_to_reverse, corners.outer_top + _effective_clip_offset)
                            .lineTo    (corners.outer_left  - top_border_collapse_width_to_reverse,    corners.outer_top + _effective_clip_offset)
                            .closeAndClip();
                    }
                    else if (need_left_unclip) {
                        // Only the left end is mitred; the right end of the clip is cut straight
                        // at outer_right.
                        path.moveTo    (corners.inner_left + top_border_collapse_width_to_reverse, corners.inner_top - _effective_clip_offset)
                            .lineTo    (corners.outer_right, corners.inner_top - _effective_clip_offset)
                            .lineTo    (corners.outer_right, corners.outer_top + _effective_clip_offset)
                            .lineTo    (corners.outer_left - top_border_collapse_width_to_reverse,    corners.outer_top + _effective_clip_offset)
                            .closeAndClip();
                    }
                    else if (need_right_unclip) {
                        // Only the right end is mitred; the left end of the clip is cut straight
                        // at outer_left.
                        path.moveTo    (corners.inner_right - bottom_border_collapse_width_to_reverse, corners.inner_top - _effective_clip_offset)
                            .lineTo    (corners.outer_right + bottom_border_collapse_width_to_reverse, corners.outer_top + _effective_clip_offset)
                            .lineTo    (corners.outer_left, corners.outer_top                           + _effective_clip_offset)
                            .lineTo    (corners.outer_left, corners.inner_top  - _effective_clip_offset)
                            .closeAndClip();
                    }
                    //else - neither need unclipping, so just fall through to the default which is to not clip, it's two simple coords; inner_left/inner_top etc
                }

                // now draw the cell's border over the clip
                int y = corners.outer_top - _top_width / 2;
                path.setStrokingColor (rc, borderColour)
                    .moveTo (corners.outer_left, y).lineTo (corners.outer_right, y)
                    .setWidth (_top_width)
                    .stroke();
            }
        }


        protected override void drawBottomBorderSolid (RenderingContext rc, Corners corners, FOColour bottom_color, int column_number_to_render) {
            PointPath path = startNewPath();
            XY bottomright = new XY (corners.inner_right, corners.inner_bottom);
            XY bottomleft = new XY (corners.inner_left, corners.inner_bottom);

            FOColour borderColour = bottom_color;

            // Because the lines meet at a diamond I need to un-clip the left border width and right border width at
            // the line's extremities, in order to get that neat join rather than one border causing a new line into the middle of the other that's obvious because
            // the other colour meets in the middle.
            {
                int top_border_collapse_width_to_reverse = getHorizontalClipOffset (_left_width, _bottom_width);
                int bottom_border_collapse_width_to_reverse = getHorizontalClipOffset (_right_width, _bottom_width);

                bool need_left_unclip = false;
                if (corners.outer_left != corners.inner_left) {
                    need_left_unclip = true;
                }
                bool need_right_unclip = false;
                if (corners.outer_right != corners.inner_right) {
                    need_right_unclip = true;
                }

                // just know how to un-do the clipping here, that's all.
                if (allow_clipping) {
                    if (need_left_unclip && need_right_unclip==true) {
                        path.moveTo    (corners.outer_left  - top_border_collapse_width_to_reverse,    corners.outer_bottom - _effective_clip_offset)
                            .lineTo    (corners.outer_right + bottom_border_collapse_width_to_reverse, corners.outer_bottom - _effective_clip_offset)
                            .lineTo    (corners.inner_right - bottom_border_collapse_width_to_reverse, corners.inner_bottom + _effective_clip_offset)
                            .lineTo    (corners.inner_left  + top_border_collapse_width_to_reverse,    corners.inner_bottom + _effective_clip_offset)
                            .closeAndClip();
                    }
                    else if (need_left_unclip) {
                        // This is the bottom-border mirror of the top case: the left end slants
                        // and the right end is straight.
                        path.moveTo    (corners.outer_left - top_border_collapse_width_to_reverse,    corners.outer_bottom - _effective_clip_offset)
                            .lineTo    (corners.outer_right, corners.outer_bottom - _effective_clip_offset)
                            .lineTo    (corners.outer_right, corners.inner_bottom + _effective_clip_offset)
                            .lineTo    (corners.inner_left + top_border_collapse_width_to_reverse,    corners.inner_bottom + _effective_clip_offset)
                            .closeAndClip();
                    }
                    else if (need_right_unclip) {
                        path.moveTo    (corners.outer_left, corners.outer_bottom - _effective_clip_offset)
                            .lineTo    (corners.outer_right + bottom_border_collapse_width_to_reverse, corners.outer_bottom - _effective_clip_offset)
                            .lineTo    (corners.inner_right - bottom_border_collapse_width_to_reverse, corners.inner_bottom + _effective_clip_offset)
                            .lineTo    (corners.outer_left, corners.inner_bottom + _effective_clip_offset)
                            .closeAndClip();
                    }
                    //else - neither need unclipping, so just fall through to the default which is to not clip, it's two simple coords; inner_left/inner_top etc
                }

                // now draw the cell's border over the clip
                int y = corners.outer_bottom + _bottom_width / 2;
                path.setStrokingColor (rc, borderColour)
                    .moveTo (corners.outer_left, y).lineTo (corners.outer_right, y)
                    .setWidth (_bottom_width)
                    .stroke();
            }
        }


        protected override void drawRightBorderSolid (RenderingContext rc, Corners corners, FOColour right_color) {
            PointPath path = startNewPath();
            XY topright = new XY (corners.inner_right, corners.inner_top);
            XY bottomright = new XY (corners.inner_right, corners.inner_bottom);

            FOColour borderColour = right_color;

            // Because the lines meet at a diamond I need to un-clip the top border width and bottom border width at
            // the line's extremities, in order to get that neat join rather than one border causing a new line into the middle of the other that's obvious because
            // the other colour meets in the middle.
            {
                int top_border_collapse_to_reverse = getVerticalClipOffset (_right_width, _top_width); // can only rely on being above centrepoint of right border
                int bottom_border_collapse_to_reverse = getVerticalClipOffset (_right_width, _bottom_width); // can only rely on being below centrepoint of right border

                bool need_top_unclip = false;
                if (corners.outer_top != corners.inner_top) {
                    need_top_unclip = true;
                }
                bool need_bottom_unclip = false;
                if (corners.outer_bottom != corners.inner_bottom) {
                    need_bottom_unclip = true;
                }

                // just know how to un-do the clipping here, that's all.
                if (allow_clipping) {
                    if (need_top_unclip && need_bottom_unclip==true) {
                        path.moveTo    (corners.inner_right - _effective_clip_offset, corners.inner_bottom + bottom_border_collapse_to_reverse)
                            .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_bottom - bottom_border_collapse_to_reverse)
                            .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_top    + top_border_collapse_to_reverse)
                            .lineTo    (corners.inner_right - _effective_clip_offset, corners.inner_top    - top_border_collapse_to_reverse)
                            .closeAndClip();
                    }
                    else if (need_top_unclip) {
                        // The bottom end is not mitred, so the clip runs straight across at
                        // outer_bottom.
                        path.moveTo    (corners.inner_right - _effective_clip_offset, corners.outer_bottom)
                            .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_bottom)
                            .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_top + top_border_collapse_to_reverse)
                            .lineTo    (corners.inner_right - _effective_clip_offset, corners.inner_top - top_border_collapse_to_reverse)
                            .closeAndClip();
                    }
                    else if (need_bottom_unclip) {
                        // The top end is not mitred, so the clip runs straight across at
                        // outer_top.
                        path.moveTo    (corners.inner_right - _effective_clip_offset, corners.inner_bottom + bottom_border_collapse_to_reverse)
                            .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_bottom - bottom_border_collapse_to_reverse)
                            .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_top)
                            .lineTo    (corners.inner_right - _effective_clip_offset, corners.outer_top)
                            .closeAndClip();
                    }
                    //else - neither need unclipping, so just fall through to the default which is to not clip, it's two simple coords; inner_right/inner_bottom etc
                }

                // now draw the cell's border over the clip.  notice this actually "starts" like the "bottom-up" line
                int x = corners.inner_right + _right_width / 2;
                path.setStrokingColor (rc, borderColour)
                    .moveTo (x, corners.outer_top).lineTo (x, corners.outer_bottom)
                    .setWidth (_right_width)
                    .stroke();
            }
        }


        protected override void drawLeftBorderSolid (RenderingContext rc, AreaStack stack, Corners corners, FOColour left_color) {
            PointPath path = startNewPath();
            XY topleft = new XY (corners.inner_left, corners.inner_top);
            XY bottomleft = new XY (corners.inner_left, corners.inner_bottom);

            // clip is done on top and bottom of border.
            FOColour borderColour = left_color;
            {
                bool need_top_unclip = false;
                if (corners.outer_top != corners.inner_top) {
                    need_top_unclip = true;
                }
                bool need_bottom_unclip = false;
                if (corners.outer_bottom != corners.inner_bottom) {
                    need_bottom_unclip = true;
                }

                int top_border_collapse_to_reverse = getVerticalClipOffset (_left_width, _top_width); // can only rely on being above centrepoint of left border
                int bottom_border_collapse_to_reverse = getVerticalClipOffset (_left_width, _bottom_width); // can only rely on being below centrepoint of left border

                if (allow_clipping) {
                    if (need_top_unclip && need_bottom_unclip==true) {
                        path.moveTo    (corners.outer_left - _effective_clip_offset, corners.outer_bottom - bottom_border_collapse_to_reverse)
                            .lineTo    (corners.inner_left + _effective_clip_offset, corners.inner_bottom + bottom_border_collapse_to_reverse)
                            .lineTo    (corners.inner_left + _effective_clip_offset, corners.inner_top    - top_border_collapse_to_reverse)
                            .lineTo    (corners.outer_left - _effective_clip_offset, corners.outer_top    + top_border_collapse_to_reverse)
                            .closeAndClip();
                    }
                    else if (need_top_unclip) {
                        path.moveTo    (corners.outer_left - _effective_clip_offset, corners.outer_bottom)
                            .lineTo    (corners.inner_left + _effective_clip_offset, corners.outer_bottom)
                            .lineTo    (corners.inner_left + _effective_clip_offset, corners.inner_top - top_border_collapse_to_reverse)
                            .lineTo    (corners.outer_left - _effective_clip_offset, corners.outer_top + top_border_collapse_to_reverse)
                            .closeAndClip();
                    }
                    else if (need_bottom_unclip) {
                        // This repeats the value already computed above, so the result is the
                        // same.
                        bottom_border_collapse_to_reverse = getVerticalClipOffset (_left_width, _bottom_width);
                        path.moveTo    (corners.outer_left - _effective_clip_offset, corners.outer_bottom - bottom_border_collapse_to_reverse)
                            .lineTo    (corners.inner_left + _effective_clip_offset, corners.inner_bottom + bottom_border_collapse_to_reverse)
                            .lineTo    (corners.inner_left + _effective_clip_offset, corners.outer_top)
                            .lineTo    (corners.outer_left - _effective_clip_offset, corners.outer_top)
                            .closeAndClip();
                    }
                    //else - neither need unclipping, so just fall through to the default which is to not clip, it's two simple coords; inner_left/inner_bottom etc
                }

                // now draw the cell's border over the clip
                int x = corners.outer_left + _left_width / 2;
                path.setStrokingColor (rc, borderColour)
                    .moveTo (x, corners.outer_top).lineTo (x, corners.outer_bottom)
                    .setWidth (_left_width)
                    .stroke();
            }
        }

        /// <summary>
        /// This one static flag is shared by every instance, so changing it changes all borders
        /// drawn by this class.
        /// </summary>
        private static bool allow_clipping = true;
    }
}
