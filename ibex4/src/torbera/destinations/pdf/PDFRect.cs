using torbera.destinations.pdf.primitives;
using torbera.function;
using torbera.interfaces;
using xslfo.renderer;
using xslfo.constants;
using xslfo.color;

namespace torbera.destinations.pdf
{
    /// <summary>
    /// This class is a standalone "Rectangle" in the PDF coordinate system.  It may be re-usable for other embedded objects,
    /// but for now it just makes rectangles, usually to be used as borders, decorations and the like!
    /// </summary>
    internal class PDFRect : GraphicObject, IWriteable2, IHasPriority, IHasSubPriority
    {
        private readonly int _x;
        private readonly int _y;
        private readonly int _widthMps;
        private readonly int _heightMps;
        private readonly FOColour _fillColor;

        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {
            // Resets pts after the fill, so whatever is written next starts from the reset state
            // and does not inherit this rectangle's drawing state.
            pts.graphicsFilledRectangle(rc, _x, _y, _widthMps, _heightMps, _fillColor);

            pts.reset(rc);
        }

        public PDFRect(int priority, int x, int y, int width, int height, FOColour fillColor) : base(priority)
        {
            _x = x;
            _y = y;
            _widthMps = width;
            _heightMps = height;
            _fillColor = fillColor;
        }

        public int getSubPriority()
        {
            // Negated so that a larger y gives a smaller sub-priority, e.g. y=700 gives -700 and
            // y=100 gives -100; x then orders rectangles that share a y.
            return -_y;
        }

        public int getSubSubPriority()
        {
            return _x;
        }
    }
}
