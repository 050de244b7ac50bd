using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.properties;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.logical;
using xslfo.regions;
using xslfo.destinations.pdf.writers;
using xslfo.format;

namespace xslfo.layout
{
    /// <summary>
    /// Collects all the information needed to calculate the positions
    /// of child objects on a containing object.
    /// </summary>
    internal class PositioningContext
    {
        /// <summary>
        /// rc and footnoteRegion are fixed at construction. All the other fields are public and are
        /// filled in and changed per child by the caller.
        /// </summary>
        public readonly RenderingContext rc;
        public readonly FootnoteRegion footnoteRegion;
        public ObjectWithAttributes controllingReferenceArea;
        public int startIndentToContentRect;
        public int endIndentToContentRect;
        public ObjectWithAttributes container;
        public FOBlock block;
        public int passNumber;
        public int cumulativeBlockProgressionDimension;
        public Property inlinePD;
        public int beforeIndentToContentRect;
        public int afterIndentToContentRect;
        public int marginTop, marginBottom, marginLeft, marginRight;
        public int startBorderAndPadding, endBorderAndPadding;
        public int beforeBorderAndPadding, afterBorderAndPadding;
        public int blockProgressionDimensionLimit;
        public bool discardOverflow;

        /// <summary>
        /// Without a region argument, footnoteRegion stays null.
        /// </summary>
        public PositioningContext(RenderingContext arc)
        {
            this.rc = arc;
            footnoteRegion = null;
        }

        public PositioningContext(RenderingContext arc, FootnoteRegion region)
        {
            this.rc = arc;
            footnoteRegion = region;
        }
    }
}
