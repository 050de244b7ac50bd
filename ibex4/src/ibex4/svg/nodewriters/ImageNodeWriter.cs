/*
 * Draws an SVG image node by resolving its LogicalImage and passing it to the renderer with the
 * node's position and size. Vector images and bitmaps go to different renderer calls. Nodes that
 * are not ImageNodes are ignored.
 */
using ibex4;
using ibex4.svg.nodes;
using ibex4.exceptions;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.imageloaders;
using ibex4.renderer;


namespace ibex4.svg.nodewriters {
    internal class ImageNodeWriter : NodeWriter {
        public override void write(SvgRenderer rend, Node node, int z_index, bool first_pass)
        {
            if (!(node is ImageNode))
                return;

            ImageNode imgnode = (ImageNode)node;

            float width = imgnode.getWidth();
            float height = imgnode.getHeight();

            // A zero width or height is replaced by the settings' SVG default in points, so the
            // target rectangle is never zero-sized along that axis.
            if (width == 0.0f)
                width = rend.getRC().Settings.SVGDefaultWidthPoints;
            if (height == 0.0f)
                height = rend.getRC().Settings.SVGDefaultHeightPoints;

            SvgRect rect = new SvgRect(imgnode.getX(), imgnode.getY(), width, height);

            RenderingContext rc = rend.getRC();
            // The image is loaded through the node with a null second argument. When no image
            // results, nothing is drawn.
            LogicalImage reader = (LogicalImage) imgnode.getLogicalImage(rc, null);
            if (reader != null) {
                if (reader is VectorImage) {
                    // Zero Mps sizes become 1, so the vector call never receives a zero dimension:
                    // a reported width of 0 is passed as 1.
                    int mpsWidth = reader.getWidthMps();
                    if (mpsWidth == 0) {
                        mpsWidth = 1;
                    }
                    int mpsHeight = reader.getHeightMps();
                    if (mpsHeight == 0) {
                        mpsHeight = 1;
                    }
                    rend.ReferenceExternalImage_Vector(rc, (VectorImage) reader, rect, mpsWidth, mpsHeight);
                } else {
                    rend.ReferenceExternalImage_Bitmap(rc, reader, rect);
                }
            }
        }
    }
}
