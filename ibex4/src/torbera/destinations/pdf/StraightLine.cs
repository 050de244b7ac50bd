using torbera.interfaces;
using xslfo.renderer;
using xslfo.utils;
using xslfo.properties;

namespace torbera.destinations.pdf {
	/// <summary>
	/// This class is used to provide the visual line that forms all different sides of borders and rules in 
	/// extremely simple situations - no slants at the ends of the lines.
	/// </summary>
	internal class StraightLine : GraphicObject, IWriteable2 {
		/// <summary>
		/// All coordinates and the width are in millipoints.
		/// </summary>
		private int startXMps;
		private int endXMps;
		private int startYMps;
		private int endYMps;
		private int widthMps;
		private xslfo.color.FOColour _color;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="inpriority">pdf z dimension</param>
		/// <param name="x1">start x mps</param>
		/// <param name="y1">start y mps</param>
		/// <param name="x2">end x mps</param>
		/// <param name="y2">end y mps</param>
		/// <param name="width">line width mps</param>
		public StraightLine(int inpriority, int x1, int y1, int x2, int y2, int width)
			: base(inpriority) {
			this.startXMps = x1;
			this.endXMps = x2;
			this.startYMps = y1;
			this.endYMps = y2;
			this.widthMps = width;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ppriority">controls the drawing order</param>
		/// <param name="x1">start x mps</param>
		/// <param name="y1">start y mps</param>
		/// <param name="x2">end x mps</param>
		/// <param name="y2">end y mps</param>
		/// <param name="width">line width mps</param>
		/// <param name="pcolor">the color, if null does not change</param>
		public StraightLine(int ppriority, int x1, int y1, int x2, int y2, int width, xslfo.color.FOColour pcolor)
			: base(ppriority) {
			this.startXMps = x1;
			this.endXMps = x2;
			this.startYMps = y1;
			this.endYMps = y2;
			this.widthMps = width;
			this._color = pcolor;
		}

		/// <summary>
		/// Create this objects PDF drawing commands
		/// </summary>
		/// <param name="rc">the rendering context</param>
		/// <param name="pts">the textstate</param>
		public override void writeAsPDF(RenderingContext rc, TextState pts) {
			// A null colour leaves the current stroking colour in the text state, so the line
			// takes on whatever colour was last set.
			if (this._color != null) {
				pts.setStrokingColor(rc, this._color);
			}
			// A single move followed by a line segment draws a straight line; no end caps or
			// slants are drawn.
			pts.moveTo(rc, startXMps, startYMps);
			pts.lineTo(rc, endXMps, endYMps, widthMps);
		}
	}
}
