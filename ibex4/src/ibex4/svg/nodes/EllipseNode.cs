/*
 * Models the "ellipse" element, with the base node's behaviour and only its own type name.
 */
using ibex4.collections;
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class EllipseNode : Node {
        public override string getTypeName() {
            return ("ellipse");
        }
    }
} // end of namespace
