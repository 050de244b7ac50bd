/*
 * A shape that can carry SVG markers: it gives the point for each marker position, and the start
 * and end orient angles.
 */
using ibex4.collections;
using ibex4.renderer;
using ibex4.svg.nodewriters;


namespace ibex4.svg.nodes {
    interface IMarkerHost {
        SvgPoint getMarkerPlacementPoint(RenderingContext rc, marker_position position);
        float getOrientEndAngle();
        float getOrientStartAngle();
    }
}
