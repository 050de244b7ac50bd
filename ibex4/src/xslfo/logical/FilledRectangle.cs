using System;
using xslfo.color;
using xslfo.collections;
using xslfo.interfaces;
using xslfo.renderer;
using xslfo.destinations.pdf.writers;

namespace xslfo.logical
{
    /// <summary>
    /// Logical Object equivalent to an fo:block-container or fo:table-cell which has no
    /// contents, defined by integer values, representing MPS relative to current position
    /// and with a BPD which is at least as big as the abs(largest y) in the absolutePositionedChildren
    /// list or if there are none, 0.
    /// So the total area the rectangle occupies is:
    /// x=area_x
    /// y=area_y
    /// width=MAX(area_inlineProgressionDimension,largestChildAreaX+largestChildAreaWidth)
    /// height=MAX(area_blockProgressionDimension-area_y,largestChildAreaY+largestChildAreaHeight)
    /// </summary>
    /// <see cref="FilledRectangle"/>
    internal class FilledRectangle : GraphicObjectWithAttributes, IPDFWritable
    {
        public FilledRectangle(RenderingContext rc, torbera.logical.XY topLeft, torbera.logical.XY bottomRight, FOColour color) : base(rc)
        {
            // The bottom-right corner must have the smaller y for the BPD to be positive. For
            // example, topLeft (100, 500) and bottomRight (300, 200) give an IPD of 200 and a BPD
            // of 300.
            area_inlineProgressionDimension = bottomRight.x - topLeft.x;
            area_blockProgressionDimension = topLeft.y - bottomRight.y;
            area_x = topLeft.x;
            area_y = topLeft.y;
            traits.backgroundColor = color;
        }

        public FilledRectangle(RenderingContext rc, torbera.logical.XY topLeft, torbera.logical.XY bottomRight, FOColour color, int prior) : base(rc)
        {
            area_inlineProgressionDimension = bottomRight.x - topLeft.x;
            area_blockProgressionDimension = topLeft.y - bottomRight.y;
            area_x = topLeft.x;
            area_y = topLeft.y;

            traits.backgroundColor = color;
            // prior becomes the z order. The other constructor leaves area_zOrder at its default.
            area_zOrder = prior;
        }

        /// <summary>
        /// Intentionally empty: a filled rectangle has no children to place.
        /// </summary>
        public override void positionObjectsOnPage(LogicalPage page)
        {
        }

        public override int recalculateBlockProgressionDimension()
        {
            // The larger of _offsetY and the current BPD, made non-negative. For example, (80, 30)
            // gives 80, (-50, 30) gives 30, and (-50, -20) gives 20.
            area_blockProgressionDimension = System.Math.Abs(System.Math.Max(_offsetY, area_blockProgressionDimension));
            return area_blockProgressionDimension;
        }

        public IPDFWriter getWriter()
        {
            // Each call returns a new writer.
            return new PDFFilledRectangleWriter();
        }
    }
}
