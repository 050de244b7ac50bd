using System;
using torbera.destinations.pdf.pdfconstants;

namespace xslfo.constants
{

    internal class Styles
    {

        /// <summary>
        /// Maps a border-style keyword to eBorderStyle by exact, case-sensitive match. Null, empty
        /// and unknown names all give NONE, so this never throws.
        /// </summary>
        public static eBorderStyle translate(String s)
        {
            if ((s == null) || (s.Length == 0))
                return eBorderStyle.NONE;
            if ("none".Equals(s))
                return eBorderStyle.NONE;
            if ("solid".Equals(s))
                return eBorderStyle.SOLID;
            if ("hidden".Equals(s))
                return eBorderStyle.HIDDEN;
            if ("dotted".Equals(s))
                return eBorderStyle.DOTTED;
            if ("dashed".Equals(s))
                return eBorderStyle.DASHED;
            if ("groove".Equals(s))
                return eBorderStyle.GROOVE;
            if ("ridge".Equals(s))
                return eBorderStyle.RIDGE;
            if ("inset".Equals(s))
                return eBorderStyle.INSET;
            if ("outset".Equals(s))
                return eBorderStyle.OUTSET;
            if ("double".Equals(s))
                return eBorderStyle.DOUBLE;
            return eBorderStyle.NONE;
        }

    }
}
