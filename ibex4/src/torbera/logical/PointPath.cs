/*
 * Records a vector path as an ordered list of path components that PDFPathWriter writes out later.
 * Builder methods append components and return the path so calls can be chained. moveTo and lineTo
 * also track the current point, and lineTo marks a line as pending until closeSubPath. A change of
 * stroke or fill colour first ends the current group with Stroke or Fill, then moves back to the
 * last line end before the new colour applies. StaticPathComponents holds single shared instances
 * of the components that carry no coordinates.
 */
using System.Diagnostics;
using xslfo.collections;
using xslfo.color;
using xslfo.destinations.pdf;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.pathcomponents;
using xslfo.renderer;
using xslfo.destinations.pdf.writers;

namespace torbera.logical
{
	class StaticPathComponents{
		public static readonly Clip CLIP = new Clip();
		public static readonly Push PUSH = new Push();
		public static readonly NoPush NOPUSH = new NoPush();
		public static readonly CloseSubPath CLOSESUBPATH = new CloseSubPath();
		public static readonly Fill FILL = new Fill();
		public static readonly FillUsingEvenOddRule FILLUSINGEVENODDRULE = new FillUsingEvenOddRule();
		public static readonly Stroke STROKE = new Stroke();
		public static readonly Dashed DASHED = new Dashed();
		public static readonly Dotted DOTTED = new Dotted();
	}

	class PointPath : GraphicObjectWithAttributes, IPDFWritable{
		private GenericList _points = new GenericList();
		private int _extensionX;
		private int _extensionY;
		private bool _extendable;
		private int _atX = 0;
		private int _atY = 0;
		private bool _linePending;
		private int _prevailingWidth;
		private FOColour _prevailingStrokeColor = null;
		private FOColour _prevailingFillColor = null;
		private int _miny;
		private int _maxy;

		public PointPath(RenderingContext rc, int prior) : base(rc)
		{
			// The prior argument becomes this object's z-order.
			area_zOrder = prior;
		}

		public int getPrevailingWidth()
		{
			return _prevailingWidth;
		}

		public PointPath setStrokingColor(FOColour color)
		{
			// Repeating the current colour adds nothing. The first colour closes nothing; a later
			// change strokes the lines drawn so far in the old colour.
			if(_prevailingStrokeColor == null || _prevailingStrokeColor.Equals(color) == false){
				if(_prevailingStrokeColor != null){
					//we are closing a group of moves, so lines!!
					_points.Add(StaticPathComponents.STROKE);
					int z = _points.Count-1;
					LineTo lt = null;
					// Scans backward for the latest LineTo. After lineTo(10,20) and a colour
					// change, the list gains Stroke, MoveTo(10,20) and SetStrokingColor, so later
					// lines continue from (10,20). Without any LineTo no MoveTo is added.
					for(; z >= 0; z--){
						if(_points[z] is LineTo){
							lt = (LineTo)_points[z];
							break;
						}
					}
					if(lt != null){
						_points.Add(new MoveTo(lt.getX(),lt.getY()));
					}
				}
				_points.Add(new SetStrokingColor(color));
				_prevailingStrokeColor = color;
			}
			return this;
		}

		public PointPath setFillColor(FOColour color)
		{
			// Same scheme as setStrokingColor, except the group is closed with Fill.
			if(_prevailingFillColor == null || _prevailingFillColor.Equals(color) == false){
				if(_prevailingFillColor != null){
					//we are closing a group of moves, so lines!!
					_points.Add(StaticPathComponents.FILL);
					int z = _points.Count-1;
					LineTo lt = null;
					for(; z >= 0; z--){
						if(_points[z] is LineTo){
							lt = (LineTo)_points[z];
							break;
						}
					}
					if(lt != null){
						_points.Add(new MoveTo(lt.getX(),lt.getY()));
					}
				}
				_points.Add(new SetFillColor(color));
				_prevailingFillColor = color;
			}
			return this;
		}

		public void setExtensionPoint(int x, int y)
		{
			_extensionX = x;
			_extensionY = y;
			// Arms extend to draw one line to this point.
			_extendable = true;
		}

		public void extend()
		{
			if (_extendable)
			{
				// The flag is cleared first, so repeated extend calls add only one LineTo until a
				// new extension point is set.
				_extendable = false;
				lineTo(_extensionX, _extensionY);
			}
		}

		public PointPath closeSubPath()
		{
			_points.Add(StaticPathComponents.CLOSESUBPATH);
			_linePending = false;
			return this;
		}

		public PointPath setWidth(int width)
		{
			// Only a change adds SetWidth; the width starts at 0, so setWidth(0) on a new path
			// adds nothing.
			if (width != _prevailingWidth)
			{
				_prevailingWidth = width;
				_points.Add(new SetWidth(width));
			}
			return this;
		}

		public PointPath moveTo(int x, int y)
		{
			_points.Add(new MoveTo(x, y));
			_atX = x; _atY = y;	
			return this;
		}

		public PointPath rect(int left, int top, int width, int height)
		{
			// The values are handed to Rect as top, left, width, height; the current point is not
			// moved.
			_points.Add(new Rect(top, left, width, height));
			return this;
		}

		public PointPath moveTo(XY pos)
		{
			_points.Add(new MoveTo(pos.x, pos.y));
			_atX = pos.x; _atY = pos.y;
			return this;
		}

		public PointPath lineTo(int x, int y)
		{
			_points.Add(new LineTo(x, y));
			_atX = x; _atY = y;
			_linePending = true;
			return this;
		}

		public PointPath clip()
		{
			_points.Add(StaticPathComponents.CLIP);
			return this;
		}

		public PointPath pushState()
		{
			_points.Add(StaticPathComponents.PUSH);
			return this;
		}

		public PointPath dontPushGraphicsState()
		{
			_points.Add(StaticPathComponents.NOPUSH);
			return this;
		}

		public PointPath lineTo(XY pos)
		{
			_points.Add(new LineTo(pos.x, pos.y));
			_atX = pos.x; _atY = pos.y;
			_linePending = true;
			return this;
		}

		public bool at(int x, int y)
		{
			// Compares against the point last set by moveTo or lineTo, which starts at (0, 0).
			return _atX == x && _atY == y;
		}

		public bool isLinePending()
		{
			return _linePending;
		}

		public GenericList getPoints()
		{
			return _points;
		}

		public int size()
		{
			return _points.Count;
		}

		public PointPath stroke()
		{
			_points.Add(StaticPathComponents.STROKE);
			return this;
		}

		public PointPath fill()
		{
			_points.Add(StaticPathComponents.FILL);
			return this;
		}

		public PointPath fillUsingEvenOddRule()
		{
			_points.Add(StaticPathComponents.FILLUSINGEVENODDRULE);
			return this;
		}

		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			// Height is the span between the stored minimum and maximum y.
			area_blockProgressionDimension = _maxy - _miny;
		}

		public override void positionObjectsOnPage(LogicalPage page)
		{
			// Applies the offsets from GraphicObjectWithAttributes: x grows by _offsetX while y
			// shrinks by _offsetY.
			area_x += _offsetX;
			area_y -= _offsetY;
		}

		public override void dumpPosition()
		{
			Trace.IndentLevel++;
			Trace.IndentLevel--;

		}

		public PointPath setDashed()
		{
			_points.Add(StaticPathComponents.DASHED);
			return this;
		}

		public PointPath setDotted()
		{
			_points.Add(StaticPathComponents.DOTTED);
			return this;
		}

		public IPDFWriter getWriter()
		{
			return PDFPathWriter.instance();
		}
	}
}
