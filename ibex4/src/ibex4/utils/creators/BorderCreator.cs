/*
 * Builds the vector paths that draw the four border bands of a formatting object's area, one
 * column of a spanning table cell at a time. createBorders reads per-side styles and colours and
 * drops the left or right width when the rendered column is not at the cell's edge. It then
 * computes a Corners record of outer, inner and middle edges plus corner radii, in a frame whose
 * top edge is y = 0 so the bottom is negative. drawBorders traces a single curved outline when any
 * radius is set, then draws each side by its style, handing solid sides to the subclass. Every
 * path comes from startNewPath, which appends it to the shared border block as it is created, so
 * the block holds paths in drawing order.
 */
using System;
using ibex4.logical;
using ibex4.utils;
using ibex4.utils.curves;
using ibex4.constants;
using ibex4.color;
using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.renderer;
using ibex4.formattingobjects.tables;

namespace ibex4.utils.creators
{
    /// <summary>
    /// Base for border creators: it holds the geometry for inset, outset, groove, ridge, double,
    /// dotted and dashed sides and leaves solid sides and the clip expansion to subclasses.
    /// </summary>
    abstract class BorderCreator : DecorationCreator
    {
        /// <summary>
        /// Added to the widest side width in drawBorders to form _effective_clip_offset, which the
        /// two clip-offset helpers scale.
        /// </summary>
        protected abstract int getClipRegionExpansion();
        /// <summary>
        /// Solid-side hooks, called by the per-side methods only for SOLID style; the left one also
        /// gets the area stack, and the top and bottom ones get the column being rendered, since a
        /// spanning cell is drawn column by column.
        /// </summary>
        protected abstract void drawLeftBorderSolid(RenderingContext rc, AreaStack stack, Corners corners, FOColour color);
        protected abstract void drawRightBorderSolid(RenderingContext rc, Corners corners, FOColour color);
        protected abstract void drawTopBorderSolid(RenderingContext rc, Corners corners, FOColour color, int column_number_to_render);
        protected abstract void drawBottomBorderSolid(RenderingContext rc, Corners corners, FOColour color, int column_number_to_render);

        /// <summary>
        /// Keeps the rendering context, the source object and the block that receives every path;
        /// borders are read from the source only when it is not null.
        /// </summary>
        public BorderCreator(RenderingContext rc, ObjectWithAttributes source, SegmentListWrapper block)        
        {
            _rc = rc;
            _source = source;
            if (_source != null)
            {
                _borders = _source.getBorders();
            }
            _border_block = block;
        }

        /// <summary>
        /// Appends a new path to the border block at creation and sets its stroke width, so the
        /// order of paths in the block follows the order in which the draw methods start them.
        /// </summary>
        protected PointPath startNewPath(int width)
        {
            PointPath move = new PointPath(_rc);
            _border_block.push_back(move);
            move.setWidth(width);
            return move;
        }

        /// <summary>
        /// Same as the width overload but leaves the width to the caller, which either sets it or
        /// fills the path instead of stroking it.
        /// </summary>
        protected PointPath startNewPath()
        {
            PointPath move = new PointPath(_rc);
            _border_block.push_back(move);
            return move;
        }

        /// <summary>
        /// Draws the borders for one column of the source. For a cell spanning columns 2 to 4
        /// rendered at column 3, neither first nor last column is covered, so both vertical widths
        /// are dropped and only the top and bottom bands appear for that column; the offset within
        /// the cell, here 1, selects per-column styles and colours.
        /// </summary>
        public void createBorders(RenderingContext rc, AreaStack stack, ObjectWithAttributes priority_source, int column_number_of_first_column_covered, int column_number_of_last_column_covered, int column_number_to_render)
        {
            bool first_column_covered = (column_number_to_render == column_number_of_first_column_covered);
            bool last_column_covered = (column_number_to_render == column_number_of_last_column_covered);
            // Left and right offsets hold the same value; the end side's style and colour are read
            // with the right one, the other sides with the left one.
            _column_offset_within_cell_left = column_number_to_render - column_number_of_first_column_covered;
            _column_offset_within_cell_right = _column_offset_within_cell_left;

            // When this returns false nothing is added to the border block; the width fields used
            // below are those in place after this call.
            bool borders_present = calculateRotatedBorderWidths();
            if (!borders_present)
            {
                return;
            }

            // Inner columns of a span lose their left or right band so vertical borders appear
            // only at the cell's outer edges.
            if (!first_column_covered)
            {
                _left_width = 0;
            }
            if (!last_column_covered)
            {
                _right_width = 0;
            }
            // Before, after, start and end become top, bottom, left and right in the drawBorders
            // call below.
            border_style before_style = _borders.getStyleBefore(_column_offset_within_cell_left);
            border_style after_style = _borders.getStyleAfter(_column_offset_within_cell_left);
            border_style start_style = _borders.getStyleStart(_column_offset_within_cell_left);
            border_style end_style = _borders.getStyleEnd(_column_offset_within_cell_right);
            FOColour color_before = _borders.getColorBefore(_column_offset_within_cell_left);
            FOColour color_after = _borders.getColorAfter(_column_offset_within_cell_left);
            FOColour color_start = _borders.getColorStart(_column_offset_within_cell_left);
            FOColour color_end = _borders.getColorEnd(_column_offset_within_cell_right);

            Corners corners = new Corners();
            int outer_left_offset = 0;
            int outer_right_offset = 0;

            // The allocation width is taken as covering every spanned column, so the widths of
            // columns left and right of the rendered one are subtracted to narrow the rectangle to
            // that column. Example: widths 3000, 4000, 5000, span 0 to 2, rendering column 1 gives
            // outer_left_offset 3000 and outer_right_offset 5000, a rectangle from 3000 to the
            // allocation width minus 5000.
            if ((_source is FOTableCell) && (((FOTableCell)_source).getColspan() > 1))
            {
                FOTableCell cell = (FOTableCell)_source;
                FOTable table = cell.getContainingTable();
                if (table != null)
                {
                    int[] widths = table.getColWidths();
                    if (widths != null)
                    {
                        // Columns from the first covered up to, but not including, the rendered
                        // one lie to its left.
                        for (int k = column_number_of_first_column_covered; k < column_number_to_render; k++)
                        {
                            // Column numbers outside the width array are skipped instead of
                            // indexed.
                            if ((k >= 0) && (k < widths.Length))
                            {
                                outer_left_offset += widths[k];
                            }
                        }
                        // Columns after the rendered one through the last covered lie to its
                        // right.
                        for (int k = column_number_to_render + 1; k <= column_number_of_last_column_covered; k++)
                        {
                            if ((k >= 0) && (k < widths.Length))
                            {
                                outer_right_offset += widths[k];
                            }
                        }
                    }
                }
            }

            // Example for an unspanned area with allocation 100000 by 20000 and widths left 1000,
            // right 2000, top 500, bottom 500: outer runs 0 to 100000 by 0 to -20000, inner runs
            // 1000 to 98000 by -500 to -19500.
            corners.outer_left = outer_left_offset;
            corners.outer_top = 0;
            corners.outer_right = _source.allocation_inline_progression_dimension - outer_right_offset;
            corners.outer_bottom = corners.outer_top - _source.allocation_block_progression_dimension;
            corners.inner_left = corners.outer_left + _left_width;
            corners.inner_right = corners.outer_right - _right_width;
            corners.inner_top = corners.outer_top - _top_width;
            corners.inner_bottom = corners.outer_bottom + _bottom_width;
            if (_source != null)
            {
                // Each corner radius comes from a property of the source; any value above zero
                // sends drawBorders through the single curved outline.
                corners.radius_top_left = _source.get(311).getMps(_source);
                corners.radius_top_right = _source.get(312).getMps(_source);
                corners.radius_bottom_left = _source.get(313).getMps(_source);
                corners.radius_bottom_right = _source.get(314).getMps(_source);
            }
            // Middle lines sit halfway across each band using integer division: a 1000 left band
            // gives middle_left 500, and a 500 top band gives middle_top -500 + 250 = -250.
            corners.middle_left = corners.outer_left + (corners.inner_left - corners.outer_left) / 2;
            corners.middle_right = corners.inner_right + (corners.outer_right - corners.inner_right) / 2;
            corners.middle_top = corners.inner_top + (corners.outer_top - corners.inner_top) / 2;
            corners.middle_bottom = corners.outer_bottom + (corners.inner_bottom - corners.outer_bottom) / 2;

            // Arguments follow the callee's top, bottom, right, left order, with end as right and
            // start as left.
            drawBorders(rc, stack, corners, before_style, after_style, end_style, start_style, color_before, color_after, color_end, color_start, column_number_to_render);
        }

        /// <summary>
        /// Draws the curved outline first when needed, then each side with a non-zero width by its
        /// style.
        /// </summary>
        void drawBorders(RenderingContext rc, AreaStack stack, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color, int column_number_to_render)
        {
            // One rounded corner is enough to trace the whole outline as a curve.
            bool borders_curved = corners.radius_bottom_left > 0 || corners.radius_bottom_right > 0 || corners.radius_top_left > 0 || corners.radius_top_right > 0;
            if (borders_curved)
            {
                drawBorderAsSingleCurve(rc, corners, top_style, bottom_style, right_style, left_style, top_color, bottom_color, right_color, left_color);
            }

            // The widest band plus the subclass expansion gives _effective_clip_offset; it is set
            // before the side methods run, so the clip-offset helpers see the current value.
            // Example: widths 1000, 2000, 500, 500 and expansion 100 give 2100.
            _max_width = Math.Max(_right_width, _left_width);
            _max_width = Math.Max(_max_width, _top_width);
            _max_width = Math.Max(_max_width, _bottom_width);
            _effective_clip_offset = getClipRegionExpansion() + _max_width;
            if (_left_width > 0)
            {
                // With a curved outline, a solid side is skipped because the curve already strokes
                // it; other styles are still drawn here alongside the outline.
                if (!borders_curved || border_style.SOLID != left_style)
                {
                    drawLeftBorder(rc, stack, corners, top_style, bottom_style, right_style, left_style, top_color, bottom_color, right_color, left_color);
                }
            }
            if (_right_width > 0)
            {
                if (!borders_curved || border_style.SOLID != right_style)
                {
                    drawRightBorder(rc, corners, top_style, bottom_style, right_style, left_style, top_color, bottom_color, right_color, left_color);
                }
            }
            if (_top_width > 0)
            {
                if (!borders_curved || border_style.SOLID != top_style)
                {
                    drawTopBorder(rc, corners, top_style, bottom_style, right_style, left_style, top_color, bottom_color, right_color, left_color, column_number_to_render);
                }
            }
            if (_bottom_width > 0)
            {
                if (!borders_curved || border_style.SOLID != bottom_style)
                {
                    drawBottomBorder(rc, corners, top_style, bottom_style, right_style, left_style, top_color, bottom_color, right_color, left_color, column_number_to_render);
                }
            }
        }

        /// <summary>
        /// Bevel styles fill the trapezoid between the outer top edge and the inner top corners.
        /// The top uses the lighter shade for outset and the darker for inset, the reverse of the
        /// bottom and right sides.
        /// </summary>
        void drawTopBorder(RenderingContext rc, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color, int column_number_to_render)
        {
            PointPath move = null;
            int width = 0;

            XY right_inner = new XY(corners.inner_right, corners.inner_top);
            XY left_inner = new XY(corners.inner_left, corners.inner_top);
            FOColour color = top_color;
            FOColour colortwo = top_color;
            // Groove and ridge need two shades: the first fills the whole band, the second the
            // inner half.
            switch (top_style)
            {
                case border_style.OUTSET:
                    colortwo = color = top_color.lighter();
                    break;
                case border_style.INSET:
                    colortwo = color = top_color.darker();
                    break;
                case border_style.GROOVE:
                    color = top_color.darker();
                    colortwo = top_color.lighter();
                    break;
                case border_style.RIDGE:
                    color = top_color.lighter();
                    colortwo = top_color.darker();
                    break;
            }
            switch (top_style)
            {
                case border_style.OUTSET:
                case border_style.INSET:
                case border_style.GROOVE:
                case border_style.RIDGE:
                    {
                        move = startNewPath();
                        move.setFillColor(color).moveTo(corners.outer_left, corners.outer_top).lineTo(corners.outer_right, corners.outer_top).lineTo(right_inner).lineTo(left_inner).closeSubPath().fill();
                        // The second trapezoid runs from points halfway into the outer corners
                        // down to the inner corners and is appended after the full fill, so it
                        // comes later in the block over the inner half of the band.
                        if (border_style.RIDGE == top_style || border_style.GROOVE == top_style)
                        {
                            move = startNewPath();
                            move.setFillColor(colortwo);
                            XY outer_left = new XY();
                            outer_left.ax = corners.outer_left + _left_width / 2;
                            outer_left.ay = corners.outer_top - _top_width / 2;
                            XY outer_right = new XY();
                            outer_right.ax = corners.outer_right - _right_width / 2;
                            outer_right.ay = corners.outer_top - _top_width / 2;
                            move.moveTo(outer_left).lineTo(outer_right).lineTo(corners.inner_right, corners.inner_top).lineTo(corners.inner_left, corners.inner_top).closeSubPath().fill();
                        }
                    }
                    break;
                case border_style.DOUBLE:
                    {
                        // Double borders stroke two lines, each DoubleBorderProportion of the band
                        // width, one half a line-width below the outer edge and one half a
                        // line-width above the inner edge, the inner one reaching a line-width
                        // past both inner corners. Example: top 900 and proportion 0.25 give
                        // 225-wide lines at y -112 and inner_top + 112.
                        width = (int)(_top_width * rc.Settings.DoubleBorderProportion);
                        startNewPath().setStrokingColor(rc, top_color).setWidth(width).moveTo(corners.outer_left, corners.outer_top - width / 2).lineTo(corners.outer_right, corners.outer_top - width / 2).stroke().moveTo(corners.inner_left - width, corners.inner_top + width / 2).lineTo(corners.inner_right + width, corners.inner_top + width / 2).stroke();
                    }
                    break;
                case border_style.DOTTED:
                case border_style.DASHED:
                    {
                        // Dotted and dashed share one line stroked at the full band width along
                        // the middle of the band.
                        if (border_style.DASHED == top_style)
                        {
                            move = startNewPath();
                            move.setDashed();
                        }
                        else
                        {
                            move = startNewPath();
                            move.setDotted();
                        }
                        XY move_xy = new XY();
                        move_xy.ax = corners.outer_left;
                        move_xy.ay = corners.outer_top - _top_width / 2;
                        XY move_to_xy = new XY();
                        // The end point is the start plus the absolute outer width, so the line
                        // runs left to right.
                        move_to_xy.ax = move_xy.ax + Math.Abs(corners.outer_right - corners.outer_left);
                        move_to_xy.ay = move_xy.ay;
                        move.moveTo(move_xy).lineTo(move_to_xy).setStrokingColor(rc, top_color).setWidth(_top_width).stroke();
                    }
                    break;
                // Solid tops are drawn entirely by the subclass.
                case border_style.SOLID:
                    drawTopBorderSolid(rc, corners, top_color, column_number_to_render);
                    break;
            }
        }
        /// <summary>
        /// Mirrors the top band: offsets from the bottom edge are added rather than subtracted, and
        /// the bevel shades swap, with outset darker and inset lighter.
        /// </summary>
        void drawBottomBorder(RenderingContext rc, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color, int column_number_to_render)
        {
            PointPath move = null;
            int width = 0;

            XY right_inner = new XY(corners.inner_right, corners.inner_bottom);
            XY left_inner = new XY(corners.inner_left, corners.inner_bottom);
            FOColour color = bottom_color;
            FOColour colortwo = bottom_color;
            switch (bottom_style)
            {
                case border_style.OUTSET:
                    colortwo = color = bottom_color.darker();
                    break;
                case border_style.INSET:
                    colortwo = color = bottom_color.lighter();
                    break;
                case border_style.GROOVE:
                    colortwo = bottom_color.darker();
                    color = bottom_color.lighter();
                    break;
                case border_style.RIDGE:
                    color = bottom_color.darker();
                    colortwo = bottom_color.lighter();
                    break;
            }
            switch (bottom_style)
            {
                case border_style.OUTSET:
                case border_style.INSET:
                case border_style.GROOVE:
                case border_style.RIDGE:
                    move = startNewPath();
                    move.setFillColor(color).moveTo(corners.outer_left, corners.outer_bottom).lineTo(corners.outer_right, corners.outer_bottom).lineTo(right_inner).lineTo(left_inner).closeSubPath().fill();
                    if (border_style.RIDGE == bottom_style || border_style.GROOVE == bottom_style)
                    {
                        move = startNewPath();
                        move.setFillColor(colortwo);
                        XY outer_left = new XY();
                        outer_left.ax = corners.outer_left + _left_width / 2;
                        // Halfway points rise from outer_bottom by half the bottom width, since y
                        // grows toward the interior at the bottom.
                        outer_left.ay = corners.outer_bottom + _bottom_width / 2;
                        XY outer_right = new XY();
                        outer_right.ax = corners.outer_right - _right_width / 2;
                        outer_right.ay = corners.outer_bottom + _bottom_width / 2;
                        move.moveTo(outer_left).lineTo(outer_right).lineTo(corners.inner_right, corners.inner_bottom).lineTo(corners.inner_left, corners.inner_bottom).closeSubPath().fill();
                    }
                    break;
                case border_style.DOUBLE:
                    {
                        // The outer line sits half a line-width above outer_bottom and the inner
                        // one half a line-width below inner_bottom, again reaching a line-width
                        // past the inner corners.
                        width = (int)(_bottom_width * rc.Settings.DoubleBorderProportion);
                        startNewPath().setStrokingColor(rc, bottom_color).setWidth(width).moveTo(corners.outer_left, corners.outer_bottom + width / 2).lineTo(corners.outer_right, corners.outer_bottom + width / 2).stroke().moveTo(corners.inner_left - width, corners.inner_bottom - width / 2).lineTo(corners.inner_right + width, corners.inner_bottom - width / 2).stroke();
                    }
                    break;
                case border_style.DOTTED:
                case border_style.DASHED:
                    {
                        if (border_style.DASHED == bottom_style)
                        {
                            move = startNewPath();
                            move.setDashed();
                        }
                        else
                        {
                            move = startNewPath();
                            move.setDotted();
                        }
                        XY move_xy = new XY();
                        move_xy.ax = corners.outer_left;
                        // The centre line sits half the bottom width above outer_bottom and spans
                        // the full outer width.
                        move_xy.ay = corners.outer_bottom + _bottom_width / 2;
                        XY move_to_xy = new XY();
                        move_to_xy.ax = move_xy.ax + Math.Abs(corners.outer_right - corners.outer_left);
                        move_to_xy.ay = move_xy.ay;
                        move.moveTo(move_xy).lineTo(move_to_xy).setStrokingColor(rc, bottom_color).setWidth(_bottom_width).stroke();
                    }
                    break;
                case border_style.SOLID:
                    drawBottomBorderSolid(rc, corners, bottom_color, column_number_to_render);
                    break;
            }
        }
        /// <summary>
        /// Bevel styles fill the quadrilateral from the inner right corners out to the outer right
        /// corners, shaded like the bottom. It takes no column number, since only the column at the
        /// cell's right edge keeps a right width.
        /// </summary>
        void drawRightBorder(RenderingContext rc, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color)
        {
            PointPath move = null;
            int width = 0;
            XY right_inner_top = new XY(corners.inner_right, corners.inner_top);
            XY right_inner_bottom = new XY(corners.inner_right, corners.inner_bottom);
            FOColour color = right_color;
            FOColour colortwo = right_color;
            switch (right_style)
            {
                case border_style.OUTSET:
                    colortwo = color = right_color.darker();
                    break;
                case border_style.INSET:
                    colortwo = color = right_color.lighter();
                    break;
                case border_style.GROOVE:
                    colortwo = right_color.darker();
                    color = right_color.lighter();
                    break;
                case border_style.RIDGE:
                    colortwo = right_color.lighter();
                    color = right_color.darker();
                    break;
            }
            switch (right_style)
            {
                case border_style.OUTSET:
                case border_style.INSET:
                case border_style.GROOVE:
                case border_style.RIDGE:
                    move = startNewPath();
                    move.setFillColor(color).moveTo(right_inner_top).lineTo(corners.outer_right, corners.outer_top).lineTo(corners.outer_right, corners.outer_bottom).lineTo(right_inner_bottom).closeSubPath().fill();
                    if (border_style.RIDGE == right_style || border_style.GROOVE == right_style)
                    {
                        move = startNewPath();
                        XY outer_top = new XY();
                        // The second shade's outer points sit half the right width in from the
                        // right edge and half the top and bottom widths in from those edges, and
                        // join the inner corners.
                        outer_top.ax = corners.outer_right - _right_width / 2;
                        outer_top.ay = corners.outer_top - _top_width / 2;
                        XY outer_bottom = new XY();
                        outer_bottom.ax = corners.outer_right - _right_width / 2;
                        outer_bottom.ay = corners.outer_bottom + _bottom_width / 2;
                        move.setFillColor(colortwo).moveTo(corners.inner_right, corners.inner_top).lineTo(outer_top.ax, outer_top.ay).lineTo(outer_bottom).lineTo(corners.inner_right, corners.inner_bottom).closeSubPath().fill();
                    }
                    break;
                case border_style.DOUBLE:
                    {
                        // Unlike top and bottom, these lines span only their own edge's height:
                        // the inner one half a line-width right of inner_right from inner_top to
                        // inner_bottom, the outer one half a line-width left of outer_right over
                        // the full outer height.
                        width = (int)(_right_width * rc.Settings.DoubleBorderProportion);
                        startNewPath().setStrokingColor(rc, right_color).setWidth(width).moveTo(corners.inner_right + width / 2, corners.inner_top).lineTo(corners.inner_right + width / 2, corners.inner_bottom).stroke().moveTo(corners.outer_right - width / 2, corners.outer_top).lineTo(corners.outer_right - width / 2, corners.outer_bottom).stroke();
                    }
                    break;
                case border_style.DOTTED:
                case border_style.DASHED:
                    {
                        move = startNewPath();
                        if (border_style.DASHED == right_style)
                        {
                            move.setDashed();
                        }
                        else
                        {
                            move.setDotted();
                        }
                        XY move_xy = new XY();
                        // A vertical line down the middle of the right band over the full outer
                        // height, stroked at the full band width.
                        move_xy.ax = corners.outer_right - _right_width / 2;
                        move_xy.ay = corners.outer_top;
                        XY move_to_xy = new XY();
                        move_to_xy.ax = move_xy.ax;
                        move_to_xy.ay = corners.outer_bottom;
                        move.moveTo(move_xy).lineTo(move_to_xy).setStrokingColor(rc, right_color).setWidth(_right_width).stroke();
                    }
                    break;
                case border_style.SOLID:
                    drawRightBorderSolid(rc, corners, right_color);
                    break;
            }
        }
        /// <summary>
        /// Left band, shaded like the top with outset lighter and inset darker; it alone receives
        /// the area stack, which it passes only to the solid hook.
        /// </summary>
        void drawLeftBorder(RenderingContext rc, AreaStack stack, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color)
        {
            PointPath move = null;
            int width = 0;
            XY left_inner_top = new XY(corners.inner_left, corners.inner_top);
            XY left_inner_bottom = new XY(corners.inner_left, corners.inner_bottom);
            FOColour color = left_color;
            FOColour colortwo = left_color;
            switch (left_style)
            {
                case border_style.OUTSET:
                    colortwo = color = left_color.lighter();
                    break;
                case border_style.INSET:
                    colortwo = color = left_color.darker();
                    break;
                case border_style.GROOVE:
                    colortwo = left_color.lighter();
                    color = left_color.darker();
                    break;
                case border_style.RIDGE:
                    colortwo = left_color.darker();
                    color = left_color.lighter();
                    break;
            }
            switch (left_style)
            {
                case border_style.OUTSET:
                case border_style.INSET:
                case border_style.GROOVE:
                case border_style.RIDGE:
                    {
                        move = startNewPath();
                        move.setFillColor(color).moveTo(left_inner_top).lineTo(corners.outer_left, corners.outer_top).lineTo(corners.outer_left, corners.outer_bottom).lineTo(left_inner_bottom).closeSubPath().fill();
                        if (border_style.RIDGE == left_style || border_style.GROOVE == left_style)
                        {
                            move = startNewPath();

                            move.setFillColor(colortwo);
                            XY outer_top = new XY();
                            // The second shade's outer points sit half the left width in from the
                            // left edge and half the top and bottom widths in from those edges.
                            outer_top.ax = corners.outer_left + _left_width / 2;
                            outer_top.ay = corners.outer_top - _top_width / 2;
                            XY outer_bottom = new XY();
                            outer_bottom.ax = corners.outer_left + _left_width / 2;
                            outer_bottom.ay = corners.outer_bottom + _bottom_width / 2;
                            move.moveTo(corners.inner_left, corners.inner_top).lineTo(outer_top.ax, outer_top.ay).lineTo(outer_bottom).lineTo(corners.inner_left, corners.inner_bottom).closeSubPath().fill();
                        }
                    }
                    break;
                case border_style.DOUBLE:
                    {
                        // The inner line sits half a line-width left of inner_left and the outer
                        // one half a line-width right of outer_left.
                        width = (int)(_left_width * rc.Settings.DoubleBorderProportion);
                        startNewPath().setStrokingColor(rc, left_color).setWidth(width).moveTo(corners.inner_left - width / 2, corners.inner_top).lineTo(corners.inner_left - width / 2, corners.inner_bottom).stroke().moveTo(corners.outer_left + width / 2, corners.outer_top).lineTo(corners.outer_left + width / 2, corners.outer_bottom).stroke();
                    }
                    break;
                case border_style.DOTTED:
                case border_style.DASHED:
                    {
                        move = startNewPath();
                        if (border_style.DASHED == left_style)
                        {
                            move.setDashed();
                        }
                        else
                        {
                            move.setDotted();
                        }
                        XY move_xy = new XY();
                        // Centre of the left band, running from outer_top to outer_bottom.
                        move_xy.ax = corners.outer_left + _left_width / 2;
                        move_xy.ay = corners.outer_top;
                        XY move_to_xy = new XY();
                        move_to_xy.ax = move_xy.ax;
                        move_to_xy.ay = corners.outer_bottom;
                        move.moveTo(move_xy).lineTo(move_to_xy).setStrokingColor(rc, left_color).setWidth(_left_width).stroke();
                    }
                    break;
                case border_style.SOLID:
                    drawLeftBorderSolid(rc, stack, corners, left_color);
                    break;
            }
        }

        /// <summary>
        /// Scales _effective_clip_offset by the ratio of horizontal to vertical width and
        /// truncates. Example: offset 2100, vertical 1000, horizontal 500 gives 1050. A zero
        /// vertical width returns 0 instead of dividing.
        /// </summary>
        protected int getVerticalClipOffset(int vertical_border_width, int horizontal_border_width)
        {
            if (vertical_border_width != 0)
            {
                float relative_size = ((float)horizontal_border_width) / ((float)vertical_border_width);
                float expanded_height = (_effective_clip_offset * relative_size);
                return (int)expanded_height;
            }
            return 0;
        }

        /// <summary>
        /// Inverse ratio of the vertical helper: offset times vertical over horizontal. Example:
        /// offset 2100, vertical 1000, horizontal 500 gives 4200; a zero horizontal width returns
        /// 0.
        /// </summary>
        protected int getHorizontalClipOffset(int vertical_border_width, int horizontal_border_width)
        {
            if (horizontal_border_width != 0)
            {
                float relative_size = ((float)vertical_border_width) / ((float)horizontal_border_width);
                float expanded_width = (_effective_clip_offset * relative_size);
                return (int)expanded_width;
            }
            return 0;
        }
        /// <summary>
        /// Walks the outline clockwise: top line, top-right corner, right line, bottom-right
        /// corner, bottom line, bottom-left corner, left line, top-left corner. Straight runs lie
        /// on the middle of their band and stop short of each corner by its radius, and every piece
        /// opens with its own moveTo, so pieces are separate sub-paths. The first path uses the top
        /// width and colour.
        /// </summary>
        private void drawBorderAsSingleCurve(RenderingContext rc, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color)
        {
            PointPath move = startNewPath();
            int current_width = _top_width;
            FOColour current_color = top_color;
            XY p1 = new XY();
            XY p2 = new XY();
            int distance = 0;
            BezierResult control_points = null;
            move.setWidth(current_width).setStrokingColor(rc, current_color);
            if (_top_width > 0)
            {
                // A square corner lets the top line begin at the outer left edge; a rounded one
                // begins where the top-left curve ends.
                if (corners.radius_top_left == 0)
                {
                    move.moveTo(corners.outer_left, corners.outer_top - _top_width / 2);
                }
                else
                {
                    move.moveTo(corners.inner_left + corners.radius_top_left, corners.outer_top - _top_width / 2);
                }
                if (corners.radius_top_right == 0)
                {
                    move.lineX(corners.outer_right - _left_width / 2);
                }
                else
                {
                    move.lineX(corners.inner_right - corners.radius_top_right);
                }
            }
            // Each corner curve joins the end of one side's centre line to the start of the next;
            // Bezier.calculateControlPoints gets the horizontal gap as distance, with the flag
            // alternating false, true, false, true around the corners.
            if (_top_width > 0 && corners.radius_top_right > 0)
            {
                p1.ax = corners.inner_right - corners.radius_top_right;
                p1.ay = corners.inner_top + _top_width / 2;
                p2.ax = corners.inner_right + _right_width / 2;
                p2.ay = corners.inner_top - corners.radius_top_right;
                distance = Math.Abs(p1.ax - p2.ax);
                control_points = Bezier.calculateControlPoints(false, p1, p2, distance);
                move.moveTo(p1).curveTo(p2, control_points.control1, control_points.control2);
            }
            // Segments of one width share a path; when the width changes, the current path is
            // stroked and a new one started at the new width.
            if (_right_width > 0)
            {
                if (_right_width != current_width)
                {
                    move.stroke();
                    move = startNewPath(_right_width);
                    current_width = _right_width;
                }
                // Runs down the middle of the right band from below the top-right radius to above
                // the bottom-right radius; with zero radii it spans inner_top to inner_bottom.
                move.setWidth(_right_width).moveTo(corners.inner_right + _right_width / 2, corners.inner_top - corners.radius_top_right).lineY(corners.inner_bottom + corners.radius_bottom_right);
            }
            if (_bottom_width > 0 && corners.radius_bottom_right > 0)
            {
                if (_bottom_width != current_width)
                {
                    move.stroke();
                    move = startNewPath(_bottom_width);
                    current_width = _bottom_width;
                }
                // Bottom-right curve, from the foot of the right line to the right end of the
                // bottom line.
                p1.ax = corners.inner_right + _right_width / 2;
                p1.ay = corners.inner_bottom + corners.radius_bottom_right;
                p2.ax = corners.inner_right - corners.radius_bottom_right;
                p2.ay = corners.inner_bottom - _bottom_width / 2;
                distance = Math.Abs(p1.ax - p2.ax);
                control_points = Bezier.calculateControlPoints(true, p1, p2, distance);
                move.moveTo(p1).curveTo(p2, control_points.control1, control_points.control2);
            }
            if (_bottom_width > 0)
            {
                if (_bottom_width != current_width)
                {
                    move.stroke();
                    move = startNewPath(_bottom_width);
                    current_width = _bottom_width;
                }
                // The bottom line runs right to left to continue the clockwise walk.
                move.setWidth(_bottom_width).moveTo(corners.inner_right - corners.radius_bottom_right, corners.inner_bottom - _bottom_width / 2).lineX(corners.inner_left + corners.radius_bottom_left);
            }
            if (_bottom_width > 0 && corners.radius_bottom_left > 0)
            {
                if (_bottom_width != current_width)
                {
                    move.stroke();
                    move = startNewPath(_bottom_width);
                    current_width = _bottom_width;
                }
                // Bottom-left curve, from the left end of the bottom line to the foot of the left
                // line.
                p1.ax = corners.inner_left + corners.radius_bottom_left;
                p1.ay = corners.inner_bottom - _bottom_width / 2;
                p2.ax = corners.inner_left - _left_width / 2;
                p2.ay = corners.inner_bottom + corners.radius_bottom_left;
                distance = Math.Abs(p1.ax - p2.ax);
                control_points = Bezier.calculateControlPoints(false, p1, p2, distance);
                move.moveTo(p1).curveTo(p2, control_points.control1, control_points.control2);
            }
            if (_left_width > 0)
            {
                if (_left_width != current_width)
                {
                    move.stroke();
                    move = startNewPath(_left_width);
                    current_width = _left_width;
                }
                // Runs upward from above the bottom-left radius to below the top-left radius.
                move.setWidth(_left_width).moveTo(corners.inner_left - _left_width / 2, corners.inner_bottom + corners.radius_bottom_left).lineY(corners.inner_top - corners.radius_top_left);
            }
            if (_top_width > 0 && corners.radius_top_left > 0)
            {
                if (_top_width != current_width)
                {
                    move.stroke();
                    move = startNewPath(_top_width);
                    current_width = _top_width;
                }
                // Top-left curve, closing the walk at the start of the top line.
                p1.ax = corners.inner_left - _left_width / 2;
                p1.ay = corners.inner_top - corners.radius_top_left;
                p2.ax = corners.inner_left + corners.radius_top_left;
                p2.ay = corners.inner_top + _top_width / 2;
                distance = Math.Abs(p1.ax - p2.ax);
                control_points = Bezier.calculateControlPoints(true, p1, p2, distance);
                move.moveTo(p1).curveTo(p2, control_points.control1, control_points.control2);
            }
            // Strokes the last path; earlier paths were stroked at each width change.
            move.stroke();
        }
    }
}
