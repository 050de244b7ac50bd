using System;
using xslfo.color;
using xslfo.constants;
using xslfo.formattingobjects;
using torbera.logging;

namespace xslfo.logical
{
    /// <summary>
    /// The border settings for one side of an area. The uncollapsed fields keep the values as
    /// specified, before border collapsing changes them.
    /// </summary>
    internal class BorderTraits : ICloneable
    {
        public int uncollapsedWidth;
        public int width;
        public eBorderStyle style;
        public eBorderStyle uncollapsedStyle;
        public FOColour color;
        public eBorderSource source;

        /// <summary>
        /// Only width, style and colour are copied; the uncollapsed values and the source stay as
        /// they were. The colour is a shared reference, not a copy.
        /// </summary>
        public void assignFrom(BorderTraits other)
        {
            this.width = other.width;
            this.style = other.style;
            this.color = other.color;
        }

        public void setStyle(eBorderStyle s)
        {
            // Setting hidden or none forces the width to zero, but setting a visible style does
            // not restore any earlier width.
            if (eBorderStyle.HIDDEN == s || eBorderStyle.NONE == s)
            {
                width = 0;
            }
            style = s;
        }

        public void setUncollapsedStyle(eBorderStyle s)
        {
            uncollapsedStyle = s;
        }

        public bool isHidden()
        {
            return (eBorderStyle.HIDDEN == style);
        }

        public bool isNone()
        {
            return (eBorderStyle.NONE == style);
        }

        public bool uncollapsedIsNone()
        {
            return (eBorderStyle.NONE == uncollapsedStyle);
        }

        public bool uncollapsedIsHidden()
        {
            return (eBorderStyle.HIDDEN == uncollapsedStyle);
        }

        /// <summary>
        /// The warning flag is passed in and returned so the caller can thread it through several
        /// borders and warn only once. Borders with zero width are left unchanged.
        /// </summary>
        public bool clear(FOTableRow row, bool warningIssued)
        {
            if (width > 0)
            {
                width = 0;
                style = eBorderStyle.NONE;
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

        public object Clone()
        {
            // This is a shallow copy, so the colour object is shared with the original.
            return MemberwiseClone();
        }
    }
}
