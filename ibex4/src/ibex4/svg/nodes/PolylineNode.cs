/*
 * Models the "polyline" element, which the base node's graphics-element test includes.
 */
using ibex4.collections;
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class PolylineNode : Node {
        public override string getTypeName() {
            return "polyline";
        }
    }

} // end of namespace
