/*
 * Holds the state shared by the decoration builders: the source object, the output segment list,
 * the rendering context, the source's borders, the per-cell column offsets, four border widths,
 * and start and end points that are reused for shapes.
 */
using ibex4.logical;

namespace ibex4.utils.creators
{
    /// <summary>
    /// abstract base class shared between BorderCreator and BackgroundCreator
    /// </summary>
    abstract class DecorationCreator
    {
        protected ObjectWithAttributes _source = null;
        protected SegmentListWrapper _border_block;
        protected ibex4.renderer.RenderingContext _rc;
        protected Borders _borders = null;
        protected int _column_offset_within_cell_left = 0;
        protected int _column_offset_within_cell_right = 0;
        protected int _top_width;
        protected int _bottom_width;
        protected int _left_width;
        protected int _right_width;
        protected int _max_width;
        protected int _effective_clip_offset;

        protected ibex4.logical.XY _start = new ibex4.logical.XY();
        protected ibex4.logical.XY _end = new ibex4.logical.XY();


        /// <summary>
        /// Sets the four widths from _borders, using the left column offset for top, bottom and
        /// left and the right column offset for right. When the borders or the source are missing
        /// it returns false and leaves earlier widths in place, so callers set the column offsets
        /// first.
        /// </summary>
        protected bool calculateRotatedBorderWidths()
        {
            if (_borders == null || _source == null)
            {
                return false;
            }
            _top_width = _borders.getWidthTop(_column_offset_within_cell_left);
            _bottom_width = _borders.getWidthBottom(_column_offset_within_cell_left);
            _right_width = _borders.getWidthRight(_column_offset_within_cell_right);
            _left_width = _borders.getWidthLeft(_column_offset_within_cell_left);
            return true;
        }
    }
}
