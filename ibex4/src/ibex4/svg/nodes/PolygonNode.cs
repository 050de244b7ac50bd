/*
 * Models the "polygon" element; the base node's graphics-element test counts it as a shape.
 */
using ibex4.collections;
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class PolygonNode : Node {
        public override string getTypeName() {
            return "polygon";
        }
    }

} // end of namespace
