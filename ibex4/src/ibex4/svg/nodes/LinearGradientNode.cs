/*
 * Models the "linearGradient" element as a node that, unlike the base default, may hold child
 * nodes.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class LinearGradientNode : Node {

        public override bool getSupportsChildren() {
            return true;
        }
        public override string getTypeName() {
            return ("linearGradient");
        }
    }
}
