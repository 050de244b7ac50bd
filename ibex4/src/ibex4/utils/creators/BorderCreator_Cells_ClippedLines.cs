using ibex4.renderer;
using ibex4.collections;
using ibex4.logical;
using ibex4.color;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.destinations.pdf;
using ibex4.constants;
using ibex4.logging;

namespace ibex4.utils.creators {

    /// <summary>
    /// Cell border creator that clips each side to a mitred quadrilateral before stroking, and
    /// skips or widens strokes so a border shared with the cell below or to the right is stroked
    /// once, by this cell.
    /// </summary>
    class BorderCreator_Cells_ClippedLines : BorderCreator {

        public BorderCreator_Cells_ClippedLines (RenderingContext rc, ObjectWithAttributes source, SegmentListWrapper block)
            : base (rc, source, block)
        {
        }


        /// <summary>
        /// Padding added around the clip region; this class and BorderCreator_ClippedLines both
        /// return the same 3000.
        /// </summary>
        protected override int getClipRegionExpansion() {
            return 3000;
        }


        /// <summary>
        /// Strokes the top border inside a trapezoid clip whose slanted ends meet the left and
        /// right borders at a mitre.
        /// </summary>
        protected override void drawTopBorderSolid (RenderingContext rc, Corners corners, FOColour top_color, int column_number_to_render) {
            // The cast throws InvalidCastException if _source is not an FOTableCell; a null
            // _source passes the cast and exits on the next check.
            FOTableCell cell_right = (FOTableCell)_source;

            if (cell_right == null) {
                return;
            }

            // The bottom border of my cell also renders the top border of the cell below to save duplication, and
            // when this cell is where that gets called we must not re-render it again, as in a rotated table the bottom
            // cell is rotated differently so the wrong merging happens if we try to render a "solid" border on top
            // of one that has already been rendered.
            if (cell_right.top_border_rendered_already) {
                // The cell above set this flag in drawBottomBorderSolid and already stroked this
                // edge, widened to cover this cell's top width.
                return;
            }

            PointPath path = startNewPath();
            XY topright = new XY (corners.inner_right, corners.inner_top);
            XY topleft = new XY (corners.inner_left, corners.inner_top);

            FOColour borderColour = top_color;
            // Because the lines meet at a diamond I need to un-clip the left border width and right border width at
            // the top line's extremities, in order to get that neat join rather than one border causing a new line into the middle of the other that's obvious because
            // the other colour meets in the middle.
            int my_right_collapse = getHorizontalClipOffset(_right_width, _top_width);
            // The collapse pulls the inner edge in and pushes the outer edge out by the same
            // amount, so the clip ends slant to meet the neighbouring border's clip.
            int my_left_collapse = getHorizontalClipOffset(_left_width, _top_width);

            int nudge = 0;
            // With no left collapse, the clip is shifted 2000 units left so the top line still
            // reaches past the left border instead of stopping short of it.
            if (my_left_collapse==0) {
                nudge = -2000; // vertical lines do this on _different_ border at the join
            }

            // Clip first, then stroke: the stroke is only visible inside this trapezoid, so its
            // square ends never paint over the neighbouring borders.
            path.moveTo(corners.inner_left  + my_left_collapse  + nudge, corners.inner_top  - _effective_clip_offset)
                .lineTo(corners.inner_right - my_right_collapse,         corners.inner_top  - _effective_clip_offset)
                .lineTo(corners.outer_right + my_right_collapse,         corners.outer_top  + _effective_clip_offset)
                .lineTo(corners.outer_left  - my_left_collapse  + nudge, corners.outer_top  + _effective_clip_offset)
                .closeAndClip();

            // now draw the cell's border over the clip
            int y = corners.outer_top - _top_width / 2;
            path.setStrokingColor (rc, borderColour)
                .moveTo (corners.outer_left, y).lineTo (corners.outer_right, y)
                .setWidth (_top_width)
                .stroke();
        }


        // I Used to do this only if this (block) and block below were both type Cell, but now that I'm rendering BODIES as well I also allow them to be rendered
        // via the more efficient/correct method of clipping the bozes connecting lines, especially important for rotated tables.
        // So basically, if the border colour below me is the same as my bottom border, don't "stroke" my border.  Instead just clip it and let the Cell Below 
        // render the connecting line (so that I don't get double thick lines).
        // This works across the clipped boundaries of normal blocks, but not (by design) for clipped *rotated* blocks, because their clip regions are not neccessarily
        // contiguous.
        protected override void drawBottomBorderSolid (RenderingContext rc, Corners corners, FOColour bottom_color, int column_number_to_render) {
            // Same cast as in drawTopBorderSolid; a null _source skips the merge check and draws a
            // plain bottom border.
            FOTableCell cell_right = (FOTableCell)_source;
            bool canDoNotStrokeHack = false;
            int thickness = 0;

            // The cell below is found by this column's offset from the cell's first column, so a
            // column-spanning cell checks each column segment separately.
            FOTableCell cell_below = cell_right != null ? cell_right.getCellBelowFromOffset (column_number_to_render - cell_right.getColumnNumberLowestZeroBased()) : null;
            if (cell_right!=null && cell_below!=null) {
                Borders theirBorders = cell_below.getBorders();
                if (theirBorders != null) {
                    // The offset is taken again from the cell below's own first column, because
                    // that cell may start in a different column.
                    int colno = column_number_to_render - cell_below.getColumnNumberLowestZeroBased();
                    border_style bottom_style = theirBorders.getStyleBefore (colno);
                    FOColour bottom_colour = theirBorders.getColorBefore (colno);
                    thickness = theirBorders.getWidthTop (colno);
                    // The edges merge only when the cell below's top is SOLID and its colour
                    // Equals this bottom colour. Any other style, or a null colour, leaves both
                    // cells to draw their own line.
                    if (bottom_style==border_style.SOLID && bottom_colour!=null && bottom_colour.Equals (bottom_color)) {
                        canDoNotStrokeHack = true;
                    }
                }
            }
            if (canDoNotStrokeHack) {
                // This must be set before the cell below is drawn, otherwise that cell strokes the
                // edge a second time.
                cell_below.top_border_rendered_already = true; // dirty hack that means he wont do it later.
            }

            PointPath path = startNewPath();
            XY bottomright = new XY (corners.inner_right, corners.inner_bottom);
            XY bottomleft = new XY (corners.inner_left, corners.inner_bottom);

            FOColour borderColour = bottom_color;

            // Because the lines meet at a diamond I need to un-clip the left border width and right border width at
            // the line's extremities, in order to get that neat join rather than one border causing a new line into the middle of the other that's obvious because
            // the other colour meets in the middle.
            int my_right_collapse = getHorizontalClipOffset(_right_width, _bottom_width);
            int my_left_collapse = getHorizontalClipOffset(_left_width, _bottom_width);

            // try a nudge!
            int nudge = 0;
            if (my_left_collapse==0) {
                nudge = -2000; // vertical lines do this on _different_ border at the join
            }

            // The clip follows the same mitre and 2000 nudge rule as the top border, but mirrored:
            // outer edge at the bottom, inner edge above.
            path.moveTo(corners.outer_left  - my_left_collapse  + nudge, corners.outer_bottom - _effective_clip_offset)
                .lineTo(corners.outer_right + my_right_collapse,         corners.outer_bottom - _effective_clip_offset)
                .lineTo(corners.inner_right - my_right_collapse,         corners.inner_bottom + _effective_clip_offset)
                .lineTo(corners.inner_left  + my_left_collapse  + nudge, corners.inner_bottom + _effective_clip_offset)
                .closeAndClip();

            // now draw the cell's border over the clip.  notice this actually "starts" like the "bottom-up" line
            int y = corners.outer_bottom + _bottom_width/2;
            int width = _bottom_width;
        
            // now in the Cell Below I remember that I have already drawn the line.  It maybe thicker than the actual one declared for him.  I need to offset
            // the thickness I draw here by that thickness, and move upward by half that thickness, so that the two lines go from:
            //              +----+
            //              |    |
            //            --+----+--  <= same height now
            //              |    |
            //            --+----+--   <= height of line declared in model -for the cell below
            //              +----+
            if (canDoNotStrokeHack) {
                // Example: bottom width 1000 and cell-below top width 600 give one 1600-wide
                // stroke whose centre moves down 300, so it also covers the cell below's top band.
                width += thickness;
                y -= thickness/2;
            }

            path.setStrokingColor (rc, borderColour)
                .moveTo (corners.outer_left, y).lineTo (corners.outer_right, y)
                .setWidth (width)
                .stroke();
        }


        /// <summary>
        /// Strokes the right border. When every cell to the right has a matching solid left border,
        /// this cell strokes that edge for them, widened to cover their left width.
        /// </summary>
        protected override void drawRightBorderSolid (RenderingContext rc, Corners corners, FOColour right_color) {
            FOTableCell cell_right = (FOTableCell)_source;
            bool canDoNotStrokeHack = false;

            int thickness = 0;

            GListBase<FOTableCell> cells_to_the_right = null;
            if (cell_right!=null) {
                cells_to_the_right = cell_right.getCellsRight();
                if (cells_to_the_right!=null) {
                    int match_count = 0;
                    foreach (FOTableCell cell_below in cells_to_the_right) {
                        Borders theirBorders = cell_below.getBorders();
                        if (theirBorders != null) {
                            // Offset 0 is always used, so only the first column segment of each
                            // right-hand cell is checked.
                            int colno = 0; //right borders are always on one row. it can only have a thickness per-row
                            border_style left_style = theirBorders.getStyleStart (colno);
                            FOColour left_colour = theirBorders.getColorStart (colno);
                            // This is overwritten on each pass, so the widening uses the left
                            // width of the last cell in the list.
                            thickness = theirBorders.getWidthLeft (colno);
                            if (left_style==border_style.SOLID && left_colour!=null && left_colour.Equals (right_color)) {
                                match_count++;
                            }
                        }
                    }
                    // All right-hand cells must match; one mismatch means each cell draws its own
                    // line. An empty list gives 0 == 0 and still counts as a match.
                    if (match_count==cells_to_the_right.size()) {
                        canDoNotStrokeHack = true;
                    }
                }
            }
            if (canDoNotStrokeHack && cells_to_the_right!=null) {
                // dirty hack that means he wont do it later.
                // Also, I'm not sure _how_ many rows it spans, but I'm pretty certain he will be asking for this border (for the left side) once per row, so the worst thing that'll happen is we pass a few times
                // over it, marking it as not to be rendered each time.  Marking it as rendered is important so that he doesn't _ask_ for the width (so that it doesn't get to be rendered again!)
                foreach (FOTableCell cell_below in cells_to_the_right) {
                    // This is a counter rather than a flag because a right-hand cell spanning rows
                    // can be reached once for each row beside it. drawLeftBorderSolid compares the
                    // counter to the rowspan.
                    cell_below.left_border_rendered_already_across_n_rows++;  
                }
            }

            PointPath path = startNewPath();
            XY topright = new XY (corners.inner_right, corners.inner_top);
            XY bottomright = new XY (corners.inner_right, corners.inner_bottom);

            FOColour borderColour = right_color;

            // Because the lines meet at a diamond I need to un-clip the top border width and bottom border width at
            // the line's extremities, in order to get that neat join rather than one border causing a new line into the middle of the other that's obvious because
            // the other colour meets in the middle.
            {
                bool need_top_unclip = false;
                // An end is unclipped only where a top or bottom border has thickness (outer
                // differs from inner). If neither end has one, no clip is set and the stroke is
                // drawn unclipped.
                if (corners.outer_top != corners.inner_top) {
                    need_top_unclip = true;
                }
                bool need_bottom_unclip = false;
                if (corners.outer_bottom != corners.inner_bottom) {
                    need_bottom_unclip = true;
                }

                int top_border_collapse_to_reverse = getVerticalClipOffset (_right_width, _top_width); // can only rely on being above centrepoint of right border
                int bottom_border_collapse_to_reverse = getVerticalClipOffset (_right_width, _bottom_width); // can only rely on being below centrepoint of right border
                if (need_top_unclip && need_bottom_unclip==true) {
                    path.moveTo    (corners.inner_right - _effective_clip_offset, corners.inner_bottom + bottom_border_collapse_to_reverse)
                        .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_bottom - bottom_border_collapse_to_reverse)
                        .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_top    + top_border_collapse_to_reverse)
                        .lineTo    (corners.inner_right - _effective_clip_offset, corners.inner_top    - top_border_collapse_to_reverse)
                        .closeAndClip();
                }
                else if (need_top_unclip) {
                    path.moveTo    (corners.inner_right - _effective_clip_offset, corners.outer_bottom)
                        .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_bottom)
                        .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_top    + top_border_collapse_to_reverse)
                        .lineTo    (corners.inner_right - _effective_clip_offset, corners.inner_top    - top_border_collapse_to_reverse)
                        .closeAndClip();
                }
                else if (need_bottom_unclip) {
                    path.moveTo    (corners.inner_right - _effective_clip_offset, corners.inner_bottom + bottom_border_collapse_to_reverse)
                        .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_bottom - bottom_border_collapse_to_reverse)
                        .lineTo    (corners.outer_right + _effective_clip_offset, corners.outer_top)
                        .lineTo    (corners.inner_right - _effective_clip_offset, corners.outer_top)
                        .closeAndClip();
                }
                //else - neither need unclipping, so just fall through to the default which is to not clip, it's two simple coords; inner_right/inner_bottom etc

                // now draw the cell's border over the clip.  notice this actually "starts" like the "bottom-up" line
                int x = corners.inner_right + _right_width / 2;
                int width = _right_width;
            
                // now in the Cell to the right I remember that I have already drawn the line.  It maybe thicker than the actual one declared for him.  I need to offset
                // the thickness I draw here by that thickness, and move over by half that thickness.
                if (canDoNotStrokeHack) {
                    width += thickness;
                    // The stroke grows rightwards by the neighbour's width. Example: 800 plus 400
                    // gives a 1200-wide stroke with its centre moved 200 to the right.
                    x += thickness/2;
                }
                path.setStrokingColor (rc, borderColour)
                    .moveTo (x, corners.outer_top).lineTo (x, corners.outer_bottom)
                    .setWidth (width)
                    .stroke();
            }
        }


        /// <summary>
        /// Strokes the left border unless the cell to the left already stroked it as part of its
        /// right border.
        /// </summary>
        protected override void drawLeftBorderSolid (RenderingContext rc, AreaStack stack, Corners corners, FOColour left_color) {
            FOTableCell cell_left = (FOTableCell)_source;
            if (cell_left == null) {
                return;
            }

            // The cell to the left may already have stroked this border as part of its right border, in which case
            // it has counted it in left_border_rendered_already_across_n_rows.  Don't stroke it again if so.
            if (cell_left.getRowspan() == 1 && cell_left.left_border_rendered_already_across_n_rows==cell_left.getRowspan() && ! cell_left.getRTL()) {
                return;
            }


            PointPath path = startNewPath();
            XY topright = new XY (corners.inner_left, corners.inner_top);
            XY bottomright = new XY (corners.inner_left, corners.inner_bottom);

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

                // The vertical clip offsets come from getVerticalClipOffset using the left width
                // and the top or bottom width, as on the right side.
                int top_border_collapse_to_reverse = getVerticalClipOffset (_left_width, _top_width); // can only rely on being above centrepoint of left border
                int bottom_border_collapse_to_reverse = getVerticalClipOffset (_left_width, _bottom_width); // can only rely on being below centrepoint of left border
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
                        .lineTo    (corners.inner_left + _effective_clip_offset, corners.inner_top    - top_border_collapse_to_reverse)
                        .lineTo    (corners.outer_left - _effective_clip_offset, corners.outer_top    + top_border_collapse_to_reverse)
                        .closeAndClip();
                }
                else if (need_bottom_unclip) {
                    // This repeats the value already computed above, so the result is the same.
                    bottom_border_collapse_to_reverse = getVerticalClipOffset (_left_width, _bottom_width);
                    path.moveTo    (corners.outer_left - _effective_clip_offset, corners.outer_bottom - bottom_border_collapse_to_reverse)
                        .lineTo    (corners.inner_left + _effective_clip_offset, corners.inner_bottom + bottom_border_collapse_to_reverse)
                        .lineTo    (corners.inner_left + _effective_clip_offset, corners.outer_top)
                        .lineTo    (corners.outer_left - _effective_clip_offset, corners.outer_top)

                        .closeAndClip();
                }
                //else - neither need unclipping, so just fall through to the default which is to not clip, it's two simple coords; inner_left/inner_bottom etc

                // now draw the cell's border over the clip
                int x = corners.outer_left + _left_width/2;
                path.setStrokingColor (rc, borderColour)
                    .moveTo (x, corners.outer_top).lineTo (x, corners.outer_bottom)
                    .setWidth (_left_width)
                    .stroke();
            }
        }
    }
}
