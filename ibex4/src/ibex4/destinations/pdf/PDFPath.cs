/*
 * A page-content drawable for a point path: when the page content is written, it renders the path
 * through the text state with its transform, then resets that state.
 */
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
    class PDFPath : GraphicObject, IWriteable_NeedsPageState
    {
        private PointPath _path;

        override public void writeAsPDF(RenderingContext rc, TextState pts)
        {
            pts.renderGraphicsPath(rc, _path, _transform);
            pts.reset(rc);
        }
        public PDFPath(PointPath p)
        {
            _path = p;
        }
    }
}
