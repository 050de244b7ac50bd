/*
 * Reads a node's inherited preserveAspectRatio attribute and splits it into an align keyword and a
 * meet-or-slice keyword. Each keyword is found by its own regex search over the trimmed text. When
 * the attribute is absent, the default xMidYMid is used. The argument passed to
 * getMatchZeroGroupOne supplies the fallback, xMidYMid or meet.
 */
using System;

using ibex4.svg.nodes;
using ibex4.regularex;

using ibex4.logging;

namespace ibex4.svg.properties
{
    internal class PreserveAspectRatioProperty
    {
        // currently unused
        private static RegexWrapper reDefer =
            new RegexWrapper("(defer)");
        private static RegexWrapper reAlign =
            new RegexWrapper(
                "(none|xMinYMin|xMidYMin|xMaxYMin|xMinYMid|xMidYMid|xMaxYMid|"
                + "xMinYMax|xMidYMax|xMaxYMax)");
        private static RegexWrapper reMeetOrSlice =
            new RegexWrapper("(meet|slice)");

        // actually gets the values for this node here
        private string _align;
        private string _meetOrSlice;

        public PreserveAspectRatioProperty(Node node)
        {
            string preserveAspectRatio =
                node.getStringInherited("preserveAspectRatio", "xMidYMid");
            // If no string comes back, the constructor returns early and both fields stay null.
            if (preserveAspectRatio == null)
                return;
            preserveAspectRatio = preserveAspectRatio.Trim();
            RegexResult rr;
        
            // 1. get align for us/this node
            rr = reAlign.execute(preserveAspectRatio);
            // For "xMaxYMin slice", align becomes xMaxYMin and the meetOrSlice search below gives
            // slice. For a bare "slice", align falls back to xMidYMid.
            _align = rr.getMatchZeroGroupOne("xMidYMid");

            // 2. THEN get meetOrSlice for us/this node
            rr = reMeetOrSlice.execute(preserveAspectRatio);
            _meetOrSlice = rr.getMatchZeroGroupOne("meet");
        }
        public string getAlign()
        {
            return _align;
        }
        public string getMeet()
        {
            return _meetOrSlice;
        }
    }
}
