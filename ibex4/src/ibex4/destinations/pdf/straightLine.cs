/*
 * Draws one straight line segment onto a PDF page, with an optional stroke colour, inside its own
 * saved graphics state.
 */
using ibex4.collections;
using ibex4.color;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.properties;
using ibex4.renderer;
namespace ibex4.destinations.pdf
{
	internal class StraightLine : GraphicObject, IWriteable_NeedsPageState
	{
		private int startXMps; private int endXMps;
		private int startYMps; private int endYMps;
		private int widthMps;
		private FOColour _color;
		
        public override void writeAsPDF(RenderingContext rc, TextState pts)
		{
			// Saving the graphics state first lets the matching pop undo the transform and stroke
			// colour, so neither carries over into later drawing.
			pts.pushGraphicsState(rc);
            pts.translate(rc, _transform);
            
            // A null colour leaves the current stroking colour in place.
            if (_color != null)
			{
				pts.setStrokingColor(rc, _color);
			}
            // The start and end points and the width are used exactly as passed to the
            // constructor.
            pts.moveTo(rc, startXMps, startYMps);
			pts.lineTo(rc, endXMps, endYMps, widthMps);
			pts.popGraphicsState(rc);
        }
		
		public StraightLine(int x1, int y1, int x2, int y2, int width, ibex4.color.FOColour pcolor)
		{
			startXMps = x1; endXMps = x2;
			startYMps = y1; endYMps = y2;
			widthMps = width;
            _color = pcolor;
        }
    }
}
