/*
 * Holds the drawing settings that PenFactory collects from a node: colour, width, opacity, dash
 * pattern, cap, join and miter limit. The constructor sets them once, and plain getters read them
 * back.
 */
using ibex4.collections;

using ibex4.svg.nodes;
using ibex4.logging;

using ibex4.color;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.svg.brushes;

namespace ibex4.svg.pens
{
    internal class IbexPen
    {
        private FOColour _color;
        private float _width;
        private float _opacity;
        /// <summary>
        /// Keeps the array reference it was given; PenFactory passes null when the node has no dash
        /// pattern, so readers must allow for null.
        /// </summary>
        private float[] _dash_array;
        private string _linecap;
        private string _linejoin;
        private float _miter_limit;

        public IbexPen(string color, float width, float opacity, float[] dash_array,
            string linecap, string linejoin, float miter_limit)
        {
            // The colour text is parsed into an FOColour here, so getColor returns the parsed
            // colour rather than the original string.
            _color = ColorFactory.make(color);
            _width = width;
            _opacity = opacity;
            _dash_array = dash_array;
            _linecap = linecap;
            _linejoin = linejoin;
            _miter_limit = miter_limit;
        }
        public string getLineCap()
        {
            return _linecap;
        }
        public string getLineJoin()
        {
            return _linejoin;
        }
        public float[] getDashArray()
        {
            return _dash_array;
        }
        public float getStrokeOpacity()
        {
            return _opacity;
        }
        public float getStrokeWidth()
        {
            return _width;
        }
        public float getMiterLimit()
        {
            return _miter_limit;
        }
        /// <summary>
        /// The pen carries no brush, so paint reaches callers only through getColor.
        /// </summary>
        public IIbexBrush getBrush()
        {
            return null;
        }
        public FOColour getColor()
        {
            return _color;
        }
    }
}
