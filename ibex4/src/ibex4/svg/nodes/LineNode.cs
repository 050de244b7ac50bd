/*
 * Models the SVG line element, which accepts a transform and, as an IMarkerHost, supplies the
 * points and angles at which markers are placed. All points come from the x1, y1, x2 and y2 values
 * read through the base node's cached numeric properties, which default to 0.
 */
using ibex4.collections;
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class LineNode : Node, IMarkerHost {
        public override bool getSupportsTransform() {
            return true;
        }

    
        /// <summary>
        /// The end position uses the x2,y2 point; every other position, including any value not
        /// matched by the switch, uses x1,y1.
        /// </summary>
        public SvgPoint getMarkerPlacementPoint(RenderingContext rc, marker_position position) {
            switch(position) {
                case marker_position.mid: 
                    {
                        return new SvgPoint(getX1(), getY1());
                    }
                case marker_position.end:
                    {
                        return new SvgPoint(getX2(), getY2());
                    }
                case marker_position.start:
                    {
                        return new SvgPoint(getX1(), getY1());
                    }
            }
            return new SvgPoint(getX1(), getY1());
        }
  
        /// <summary>
        /// Gives the direction from x1,y1 toward x2,y2 in degrees; for a line from (0,0) to (0,10)
        /// the angle is atan2(10,0), which is 90.
        /// </summary>
        public float getOrientEndAngle() {
            SvgPoint start = new SvgPoint(getX2(), getY2());
            SvgPoint end = new SvgPoint(getX1(), getY1());
            return getAngleFrom2Points(end, start);
        }

        /// <summary>
        /// The start angle runs along the line like the end angle; for example (0,0) to (10,0)
        /// gives 0.
        /// </summary>
        public float getOrientStartAngle() {
            SvgPoint start = new SvgPoint(getX2(), getY2());
            SvgPoint end = new SvgPoint(getX1(), getY1());
            return getAngleFrom2Points(end, start);
        }

        public override string getTypeName() {
          return "line";
        }
  
    }
}
