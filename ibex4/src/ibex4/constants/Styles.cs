using System;

namespace ibex4.constants
{

    internal class Styles
    {

        /// <summary>
        /// Maps a border-style keyword to border_style by exact, case-sensitive match. Null, empty
        /// and unknown names all give NONE, so this never throws.
        /// </summary>
        public static border_style translate(String s)
        {
            if ((s == null) || (s.Length == 0))
                return border_style.none;
            if ("none".Equals(s))
                return border_style.none;
            if ("solid".Equals(s))
                return border_style.SOLID;
            if ("hidden".Equals(s))
                return border_style.hidden;
            if ("dotted".Equals(s))
                return border_style.DOTTED;
            if ("dashed".Equals(s))
                return border_style.DASHED;
            if ("groove".Equals(s))
                return border_style.GROOVE;
            if ("ridge".Equals(s))
                return border_style.RIDGE;
            if ("inset".Equals(s))
                return border_style.INSET;
            if ("outset".Equals(s))
                return border_style.OUTSET;
            if ("double".Equals(s))
                return border_style.DOUBLE;
            return border_style.none;
        }

    }
}
