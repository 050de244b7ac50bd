/*
 * Builds a vector path as two parallel streams: a list of instruction objects and a flat list of
 * integer parameters that those instructions consume in order. Calls such as moveTo, lineTo,
 * setWidth, stroke and fill are chained to append to both streams, and getPoints hands out the
 * instruction list. getParam reads parameters through a forward-only cursor, so a reader must walk
 * the instructions and take parameters in the order they were pushed. Changing the stroke or fill
 * colour first closes out the drawing so far with a stroke or fill, then re-opens at the last line
 * end. PDFPathWriter writes the result.
 */
using ibex4.collections;
using ibex4.color;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.pathcomponents;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.logical
{
    class PointPath : GraphicObjectWithAttributes
    {
        /// <summary>
        /// Data-free singletons from StaticPathComponents keep their coordinates in _parms, while
        /// Rect, CurveTo and colour instructions carry their own values.
        /// </summary>
        private GenericList _instructions = new GenericList();
        /// <summary>
        /// Layout: each MoveTo and LineTo adds x then y, and each SetWidth adds one width; push can
        /// append values outside this pattern.
        /// </summary>
        private GenericList _parms = new GenericList();
        /// <summary>
        /// Target of a single deferred line drawn by extend.
        /// </summary>
        private int _extensionX, _extensionY;
        private bool _extendable;

        /// <summary>
        /// Current pen position, used by lineX and lineY for the coordinate that does not change;
        /// rect does not update it.
        /// </summary>
        private int _atX, _atY;

        /// <summary>
        /// Starts at 0, so setWidth(0) on a new path emits nothing.
        /// </summary>
        private int _prevailingWidth;
        private FOColour _prevailing_stroke_color;
        private FOColour _prevailing_fill_color;

        /// <summary>
        /// Never reset, so each parameter can be read only once per path.
        /// </summary>
        private int _read_index;

        public PointPath(RenderingContext rc) : base(rc)
        {
        }

        public void push(int param)
        {
            _parms.push_back(param);
        }

        public int getParam()
        {
            int toReturn = IntHelper.intFromObject(_parms[_read_index]);
            _read_index++;
            return toReturn;
        }

        public FOColour getFillColor()
        {
            return _prevailing_fill_color;
        }

        public FOColour getStrokeColor()
        {
            return _prevailing_stroke_color;
        }

        public int getPrevailingWidth()
        {
            return _prevailingWidth;
        }

        /// <summary>
        /// Walks the instructions backward from the end, stepping target back 2 for each trailing
        /// MoveTo and 1 for each SetWidth until the most recent LineTo is found; target then
        /// indexes that LineTo's y. Other instruction types are passed over without moving target.
        /// Example: instructions MoveTo, LineTo, SetWidth with params [10,20,30,40,5]: target 4
        /// drops to 3 at SetWidth, the LineTo is found, Y=40, X=30, and MoveTo(30,40) is appended.
        /// With no LineTo nothing is added.
        /// </summary>
        private void moveToLastLocation()
        {
            int target = _parms.size() - 1;
            int index = _instructions.Count - 1;
            LineTo lt = null;
            for (; index >= 0; index--)
            {
                if (_instructions[index] is MoveTo)
                {
                    target -= 2;
                }
                else if (_instructions[index] is SetWidth)
                {
                    target--;
                }
                else if (_instructions[index] is LineTo)
                {
                    lt = (LineTo)_instructions[index];
                    break;
                }
            }

            if (lt != null)
            {
                _instructions.push_back(StaticPathComponents.MOVE_TO);
                int Y = IntHelper.intFromObject(_parms[target]);
                target--;
                int X = IntHelper.intFromObject(_parms[target]);
                _parms.push_back(X);
                _parms.push_back(Y);
            }
        }

        public PointPath setStrokingColor(RenderingContext rc, FOColour color)
        {
            // Only an actual change emits anything; the first colour is recorded without a
            // preceding stroke.
            if ((_prevailing_stroke_color == null) || (!_prevailing_stroke_color.Equals(color)))
            {
                if (_prevailing_stroke_color != null)
                {
                    // Strokes the lines drawn so far in the old colour, then moves back to the
                    // last line end so following lineTo calls continue from the same point in the
                    // new colour.
                    _instructions.push_back(StaticPathComponents.STROKE);
                    moveToLastLocation();
                }

                _instructions.push_back(rc.getPathComponentFactory().getSetStrokingColor(color));
                _prevailing_stroke_color = color;
            }

            return this;
        }

        public PointPath setFillColor(FOColour color)
        {
            if ((_prevailing_fill_color == null) || (!_prevailing_fill_color.Equals(color)))
            {
                if (_prevailing_fill_color != null)
                {
                    // Same flush as for stroking: fill the path so far in the old colour, then
                    // re-position at the last line end.
                    _instructions.push_back(StaticPathComponents.FILL);
                    moveToLastLocation();
                }

                _instructions.push_back(new SetFillColor(color));
                _prevailing_fill_color = color;
            }

            return this;
        }

        /// <summary>
        /// Arms extend; the point is drawn to only when extend is later called.
        /// </summary>
        public void setExtensionPoint(int ax, int ay)
        {
            _extensionX = ax;
            _extensionY = ay;
            _extendable = true;
        }

        public void extend()
        {
            // One-shot: the flag is cleared before drawing, so repeated extend calls add nothing
            // until setExtensionPoint is called again.
            if (_extendable)
            {
                _extendable = false;
                lineTo(_extensionX, _extensionY);
            }
        }

        public PointPath closeSubPath()
        {
            _instructions.push_back(StaticPathComponents.CLOSESUBPATH);
            return this;
        }

        public PointPath setWidth(int width)
        {
            // Repeated widths add neither an instruction nor a parameter, keeping _parms aligned
            // with the SetWidth count.
            if (width != _prevailingWidth)
            {
                _prevailingWidth = width;
                _instructions.push_back(StaticPathComponents.SET_WIDTH);
                _parms.push_back(width);
            }

            return this;
        }

        public PointPath moveTo(int ax, int ay)
        {
            _instructions.push_back(StaticPathComponents.MOVE_TO);
            _parms.push_back(ax);
            _parms.push_back(ay);
            _atX = ax;
            _atY = ay;
            return this;
        }

        public PointPath rect(int left, int top, int width, int height)
        {
            // Rect receives top before left; it pushes no parameters and leaves the pen position
            // unchanged.
            _instructions.push_back(new Rect(top, left, width, height));
            return this;
        }

        public PointPath moveTo(XY pos)
        {
            _instructions.push_back(StaticPathComponents.MOVE_TO);
            _parms.push_back(pos.ax);
            _parms.push_back(pos.ay);
            _atX = pos.ax;
            _atY = pos.ay;
            return this;
        }

        public PointPath lineTo(int ax, int ay)
        {
            _instructions.push_back(StaticPathComponents.LINE_TO);
            _parms.push_back(ax);
            _parms.push_back(ay);
            _atX = ax;
            _atY = ay;
            return this;
        }

        /// <summary>
        /// Horizontal line: y comes from the current pen position, so it depends on an earlier
        /// moveTo or line call.
        /// </summary>
        public PointPath lineX(int ax)
        {
            _instructions.push_back(StaticPathComponents.LINE_TO);
            _parms.push_back(ax);
            _parms.push_back(_atY);
            _atX = ax;
            return this;
        }

        /// <summary>
        /// Vertical line: x is taken from the current pen position.
        /// </summary>
        public PointPath lineY(int ay)
        {
            _instructions.push_back(StaticPathComponents.LINE_TO);
            _parms.push_back(_atX);
            _parms.push_back(ay);
            _atY = ay;
            return this;
        }

        public PointPath clip()
        {
            _instructions.push_back(StaticPathComponents.CLIP);
            return this;
        }

        public PointPath clipNoEnd()
        {
            _instructions.push_back(StaticPathComponents.CLIP_NO_END);
            return this;
        }

        /// <summary>
        /// Closes the current subpath before clipping to it.
        /// </summary>
        public PointPath closeAndClip()
        {
            _instructions.push_back(StaticPathComponents.CLOSESUBPATH);
            _instructions.push_back(StaticPathComponents.CLIP);
            return this;
        }

        public PointPath pushState()
        {
            _instructions.push_back(StaticPathComponents.PUSH);
            return this;
        }

        public PointPath dontPushGraphicsState()
        {
            _instructions.push_back(StaticPathComponents.NOPUSH);
            return this;
        }

        public PointPath lineTo(XY pos)
        {
            _instructions.push_back(StaticPathComponents.LINE_TO);
            _parms.push_back(pos.ax);
            _parms.push_back(pos.ay);
            _atX = pos.ax;
            _atY = pos.ay;
            return this;
        }

        /// <summary>
        /// Returns the live instruction list itself, so changes by the caller affect this path.
        /// </summary>
        public GenericList getPoints()
        {
            return _instructions;
        }

        public int size()
        {
            return _instructions.Count;
        }

        public PointPath stroke()
        {
            _instructions.push_back(StaticPathComponents.STROKE);
            return this;
        }

        public PointPath fill()
        {
            _instructions.push_back(StaticPathComponents.FILL);
            return this;
        }

        public PointPath fillUsingEvenOddRule()
        {
            _instructions.push_back(StaticPathComponents.FILLUSINGEVENODDRULE);
            return this;
        }

        public PointPath setDashed()
        {
            _instructions.push_back(StaticPathComponents.DASHED);
            return this;
        }

        public PointPath setDotted()
        {
            _instructions.push_back(StaticPathComponents.DOTTED);
            return this;
        }

        public override IPDFWriter getWriter()
        {
            return PDFPathWriter.instance();
        }

        /// <summary>
        /// The curve stores its own coordinates, so nothing goes into _parms; the pen moves to the
        /// end point.
        /// </summary>
        public PointPath curveTo(XY end, XY control1, XY control2)
        {
            _instructions.push_back(new CurveTo(end.ax, end.ay, control1, control2));
            _atX = end.ax;
            _atY = end.ay;
            return this;
        }
    }
    /// <summary>
    /// Adds no behaviour of its own; it differs from PointPath only in type.
    /// </summary>
    class ClippingPath : PointPath
    {
        public ClippingPath(RenderingContext rc) : base(rc)
        {
        }
    }

    /// <summary>
    /// Shared instances with no per-use state, which is why moveToLastLocation can recognise them
    /// by type alone.
    /// </summary>
    class StaticPathComponents
    {
        public static readonly Clip CLIP = new Clip();
        public static readonly ClipNoEnd CLIP_NO_END = new ClipNoEnd();
        public static readonly Push PUSH = new Push();
        public static readonly NoPush NOPUSH = new NoPush();
        public static readonly CloseSubPath CLOSESUBPATH = new CloseSubPath();
        public static readonly SetWidth SET_WIDTH = new SetWidth();
        public static readonly Fill FILL = new Fill();
        public static readonly FillUsingEvenOddRule FILLUSINGEVENODDRULE = new FillUsingEvenOddRule();
        public static readonly Stroke STROKE = new Stroke();
        public static readonly Dashed DASHED = new Dashed();
        public static readonly Dotted DOTTED = new Dotted();
        public static readonly MoveTo MOVE_TO = new MoveTo();
        public static readonly LineTo LINE_TO = new LineTo();
    }
}
