/*
 * Captures one side of an element's border for collapsed-border resolution: its style, its
 * uncollapsed width, its colour and a tag for where it came from. When the source has no border
 * record, the side keeps style none, width 0 and a null colour, so callers can compare sides
 * without null checks. The column-aware constructor walks a linked chain of border records to find
 * the one at a given column offset for top and bottom sides. Left and right sides read the head
 * record.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects;
using ibex4.color;
namespace ibex4.utils.borderresolvers
{
    class SideLTR
    {
        /// <summary>
        /// Width before any collapsing; 0 whenever no border record applies.
        /// </summary>
        public int width_uncollapsed;
        public FOColour color;
        /// <summary>
        /// Copied from the caller's argument even when the source has no borders.
        /// </summary>
        public border_collapsed_from from;
        public border_style style;
        public SideLTR()
        {
            style = border_style.none;
        }
        public SideLTR(ObjectWithAttributes source, border_side side, border_collapsed_from isfrom)
        {
            style = border_style.none;
            width_uncollapsed = 0;
            color = null;
            from = isfrom;
            // Returning early keeps the none, 0 and null defaults.
            Borders b = source.getBorders();
            if (b == null)
            {
                return;
            }
            switch (side)
            {
                case border_side.top:
                    style = b.style_top;
                    width_uncollapsed = b.width_top_uncollapsed;
                    color = b.color_top;
                    break;
                case border_side.bottom:
                    style = b.style_bottom;
                    width_uncollapsed = b.width_bottom_uncollapsed;
                    color = b.color_bottom;
                    break;
                case border_side.left:
                    style = b.style_left;
                    width_uncollapsed = b.width_left_uncollapsed;
                    color = b.color_left;
                    break;
                case border_side.right:
                    style = b.style_right;
                    width_uncollapsed = b.width_right_uncollapsed;
                    color = b.color_right;
                    break;
            }
        }
        public SideLTR(ObjectWithAttributes source, border_side side, border_collapsed_from isfrom, int column_offset)
        {
            style = border_style.none;
            width_uncollapsed = 0;
            color = null;
            from = isfrom;
            Borders b = source.getBorders();
            if (b == null)
            {
                return;
            }
            // Only top and bottom search the chain. For example, with records at offsets 0, 1 and
            // 2 and a column_offset of 1, the loop stops on the second record.
            if (side == border_side.top || side == border_side.bottom)
            {
                while (b != null && b.column_offset != column_offset)
                {
                    b = b.next;
                }
            }
            // No record at the requested offset leaves this side as none.
            if (b == null)
            {
                return;
            }
            switch (side)
            {
                case border_side.top:
                    style = b.style_top;
                    width_uncollapsed = b.width_top_uncollapsed;
                    color = b.color_top;
                    break;
                case border_side.bottom:
                    style = b.style_bottom;
                    width_uncollapsed = b.width_bottom_uncollapsed;
                    color = b.color_bottom;
                    break;
                case border_side.left:
                    style = b.style_left;
                    width_uncollapsed = b.width_left_uncollapsed;
                    color = b.color_left;
                    break;
                case border_side.right:
                    style = b.style_right;
                    width_uncollapsed = b.width_right_uncollapsed;
                    color = b.color_right;
                    break;
            }
        }
        public bool getIsNone()
        {
            return (style == border_style.none);
        }
    
        /// <summary>
        /// Hidden is a different style from none, so a hidden side reports false from getIsNone.
        /// </summary>
        public bool getIsHidden()
        {
            return style == border_style.hidden;
        }
    }
}
