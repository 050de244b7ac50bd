/*
 * Holds the border of a box or table cell: widths, styles and colours for top, bottom, left and
 * right, plus start and end widths. Objects can be chained through next so that one object covers
 * several columns, with each link tagged by its column_offset. The per-column getters walk the
 * chain from this link and answer from the first link whose column_offset equals the requested
 * number, falling back to zero width, style none or a null colour. The max-width getters scan the
 * whole chain, while sameAs and setBordersWidthsToZero touch only this link, and Clone copies the
 * chain link by link.
 */
using System;
using ibex4.color;
using ibex4.constants;

namespace ibex4.utils {
    class Borders : ICloneable {

        /// <summary>
        /// takes a copy of this and the other Borders in the list
        /// </summary>
        public Object Clone () {
            Borders b = null;
            if (next==null) {
                b = (Borders)this.MemberwiseClone();
            }
            else {
                b = null;
                // MemberwiseClone copies every field, so the colour references are shared between
                // original and copy. next is then replaced by a recursive clone, which gives each
                // link its own copy at one call level per link.
                b = (Borders)this.MemberwiseClone();
                b.next = (Borders)this.next.Clone();
            }
            return b;
        }


        /// <summary>
        /// Column number, relative to the cell, that this link describes. The colno getters match
        /// on it exactly, so when links share an offset only the first is ever read.
        /// </summary>
        public int column_offset;

        public int width_top;
        public int width_bottom;
        public int width_left;
        public int width_right;

        // to allow for RTL direction we need to know which is the start of this and which is the end
        public int width_start;
        public int width_end;

        /// <summary>
        /// Kept apart from the plain widths: only the ...Uncollapsed max getters read these, and
        /// setBordersWidthsToZero leaves them unchanged.
        /// </summary>
        public int width_top_uncollapsed;
        public int width_bottom_uncollapsed;
        public int width_left_uncollapsed;
        public int width_right_uncollapsed;

        public border_style style_top;
        public border_style style_bottom;
        public border_style style_left;
        public border_style style_right;

        public FOColour color_top;
        public FOColour color_bottom;
        public FOColour color_left;
        public FOColour color_right;

        public border_collapsed_from from_before;
        public border_collapsed_from from_after;
        public border_collapsed_from from_start;
        public border_collapsed_from from_end;

        /// <summary>
        /// Null ends the chain, and every chain walk below stops there.
        /// </summary>
        public Borders next = null;
        /// <summary>
        /// sets this border to have no thickness/width
        /// </summary>
        public void setBordersWidthsToZero() {
            // Only this link changes: the uncollapsed widths, styles, colours and any links after
            // next keep their values.
            width_top = 0;
            width_bottom = 0;
            width_left = 0;
            width_right = 0;
            width_start = 0;
            width_end = 0;
        }

        /// <summary>
        /// Compares this link only. column_offset, the uncollapsed widths, the from_ fields and
        /// next are not checked, and a null other throws a NullReferenceException on the first
        /// access.
        /// </summary>
        public bool sameAs (Borders other) {
            if (other.width_top != this.width_top || other.width_bottom != this.width_bottom || other.width_left != this.width_left || other.width_right != this.width_right || other.width_end!=this.width_end || other.width_start != this.width_start) {
                return false;
            }
            if (other.style_top != this.style_top || other.style_bottom != this.style_bottom || other.style_left != this.style_left || other.style_right != this.style_right) {
                return false;
            }
            // A null colour here matches only a null colour there; otherwise FOColour.Equals
            // decides.
            if (this.color_top == null) {
                if (other.color_top != null) {
                    return false;
                }
            }
            else {
                if (! this.color_top.Equals(other.color_top)) {
                    return false;
                }
            }
            if (this.color_bottom == null) {
                if (other.color_bottom != null) {
                    return false;
                }
            }
            else {
                if (! this.color_bottom.Equals(other.color_bottom)) {
                    return false;
                }
            }
            if (this.color_left == null) {
                if (other.color_left != null) {
                    return false;
                }
            }
            else {
                if (! this.color_left.Equals(other.color_left)) {
                    return false;
                }
            }
            if (this.color_right == null) {
                if (other.color_right != null) {
                    return false;
                }
            }
            else {
                if (! this.color_right.Equals(other.color_right)) {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// With a single link its bottom width is returned as it is. With a chain the maximum
        /// starts at 0, so for links with widths 1000, 3000 and 2000 the result is 3000, and a
        /// negative width can only come back in the single-link case.
        /// </summary>
        public int getMaxBorderWidthAfter () {
            if (next==null) {
                return width_bottom; // started here as a null
            }
            else {
                int max = 0;
                for (Borders b=this; b!=null; b=b.next) {
                    max = Math.Max (max, b.width_bottom);
                }
                return max;
            } 

        }


        public int getMaxBorderWidthAfterUncollapsed () {
            if (next==null) {
                return width_bottom_uncollapsed; // started here as a null
            }
            else {
                int max = 0;
                for (Borders b=this; b!=null; b=b.next) {
                    max = Math.Max (max, b.width_bottom_uncollapsed);
                }
                return max;
            } 
        }

        public int getMaxBorderWidthBefore () {
            if (next==null) {
                return width_top; // started here as a null
            }
            else {
                int max = 0;
                for (Borders b=this; b!=null; b=b.next) {
                    max = Math.Max (max, b.width_top);
                }
                return max;
            } 
        }

        public int getMaxBorderWidthBeforeUncollapsed () {
            if (next==null) {
                return width_top_uncollapsed; // started here as a null
            }
            else {
                int max = 0;
                for (Borders b=this; b!=null; b=b.next) {
                    max = Math.Max (max, b.width_top_uncollapsed);
                }
                return max;
            } 
        }

        /// <summary>
        /// Start and end widths are not checked and styles are ignored, so a side with width above
        /// zero but style none still counts.
        /// </summary>
        public bool getHasAnyNonZero () {
            for (Borders b=this; b!=null; b=b.next) {
                if (b.width_top>0 || b.width_bottom>0 || b.width_left>0 || b.width_right>0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The first link with a matching column_offset decides. For a chain with offsets 0 and 1,
        /// asking for colno 1 with style_top solid and width_top 500 gives 500; with style none it
        /// gives 0 whatever the width; colno 2 matches nothing and also gives 0.
        /// </summary>
        public int getWidthTop (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    if (current.style_top==border_style.none) {
                        return 0; // not even space - when a style is fully none, no space is allocated at all.
                    }
                    return current.width_top;
                }
            }
            return 0; // could be occupying an end chunk, so a col span of 2 - but only described by the first chunk
        }

        public int getWidthBottom (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    if (current.style_bottom==border_style.none) {
                        return 0; // not even space - when a style is fully none, no space is allocated at all.
                    }
                    return current.width_bottom;
                }
            }
            return 0; // could be occupying an end chunk, so a col span of 2 - but only described by the first chunk
        }

        /// <summary>
        /// Unlike the top and bottom getters, this does not check the left style, so a style of
        /// none still returns the stored width.
        /// </summary>
        public int getWidthLeft (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    return current.width_left;
                }
            }
            return 0; // could be occupying an end chunk, so a col span of 2 - but only described by the first chunk
        }

        public int getWidthRight (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    return current.width_right;
                }
            }
            return 0; // could be occupying an end chunk, so a col span of 2 - but only described by the first chunk
        }

        /// <summary>
        /// Before, after, start and end map onto the top, bottom, left and right fields, and an
        /// unmatched colno gives style none.
        /// </summary>
        public border_style getStyleBefore (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    return current.style_top;
                }
            }
            return border_style.none;
        }

        public border_style getStyleAfter (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    return current.style_bottom;
                }
            }
            return border_style.none;
        }

        public border_style getStyleStart (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    return current.style_left;
                }
            }
            return border_style.none;
        }

        public border_style getStyleEnd (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    return current.style_right;
                }
            }
            return border_style.none;
        }

        /// <summary>
        /// An unmatched colno gives null, the same result as a matching link with no colour set, so
        /// callers cannot tell the two apart.
        /// </summary>
        public FOColour getColorBefore (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    return current.color_top;
                }
            }
            return null;
        }

        public FOColour getColorAfter (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    return current.color_bottom;
                }
            }
            return null;
        }

        public FOColour getColorStart (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    return current.color_left;
                }
            }
            return null;
        }

        public FOColour getColorEnd (int colno) {
            for(Borders current=this; current!=null; current = current.next) {
                if (current.column_offset == colno) {
                    return current.color_right;
                }
            }
            return null;
        }
    }
}
