/*
 * Holds one border side's width, style and colour, plus a separately kept uncollapsed width and
 * style and the source it was collapsed from. setStyle zeroes the width when the style is hidden
 * or none, so that path never leaves such a border with a positive width. clear strips a row
 * border and passes a once-only warning flag back to its caller.
 */
using System;
using ibex4.color;
using ibex4.constants;
using ibex4.formattingobjects.tables;
using ibex4.logging;

namespace ibex4.logical
{
    internal class BorderTraits : ICloneable
    {
        public int uncollapsedWidth;
        public int width;
        public border_style style;
        public border_style uncollapsedStyle;
        public FOColour color;
        public border_collapsed_from source;

        /// <summary>
        /// Copies only width, style and colour; uncollapsedWidth, uncollapsedStyle and source keep
        /// their own values, and the colour object is shared rather than copied.
        /// </summary>
        public void assignFrom(BorderTraits other)
        {
            this.width = other.width;
            this.style = other.style;
            this.color = other.color;
        }

        public void setStyle(border_style s)
        {
            // Only hidden and none zero the width; switching back to another style afterwards
            // leaves the width at 0 until it is set again. uncollapsedStyle is not touched.
            if (border_style.hidden == s || border_style.none == s)
            {
                width = 0;
            }
            style = s;
        }

        public void setUncollapsedStyle(border_style s)
        {
            uncollapsedStyle = s;
        }

        public bool isHidden()
        {
            return (border_style.hidden == style);
        }

        public bool isNone()
        {
            return (border_style.none == style);
        }

        public bool uncollapsedIsNone()
        {
            return (border_style.none == uncollapsedStyle);
        }

        public bool uncollapsedIsHidden()
        {
            return (border_style.hidden == uncollapsedStyle);
        }

        /// <summary>
        /// The caller must pass the returned flag into the next call: with false in and a positive
        /// width, the border is reset to width 0 and style none, one warning is logged and true
        /// comes back; a border already at width 0 is left as is and the flag passes through
        /// unchanged.
        /// </summary>
        public bool clear(FOTableRow row, bool warningIssued)
        {
            if (width > 0)
            {
                width = 0;
                style = border_style.none;
                if (false == warningIssued)
                {
                    warningIssued = true; // do once only
                    Logger.getLogger().warning("fo:table row at " + row.getXMLLocation() +
                                               " when border-collapse='separate' table row elements cannot have borders"
                        );
                }
            }
            return warningIssued;
        }

        /// <summary>
        /// Shallow copy: the colour reference is shared with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
