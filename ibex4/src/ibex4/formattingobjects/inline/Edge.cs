using ibex4.collections;

namespace ibex4.formattingobjects.inline
{
    /// <summary>	
    /// Used when laying out text on a LineArea.
    /// 
    /// While the edge stack is not empty, leading, trailing and padding are
    /// determined to be qualifying spaces and added to the line metrics, in
    /// accordance with Section 4.6.1 and 4.6.2.
    /// </summary>
    internal class Edge
    {
        /// <summary>
        /// Set when this edge's spaces count as qualifying spaces for the line metrics.
        /// </summary>
        public InlineMarker start_marker;
        public bool activated;
        public FOInline inline;

        public Edge(FOInline ainline, InlineMarker ism)
        {
            inline = ainline;
            start_marker = ism;
        }
    }
}
