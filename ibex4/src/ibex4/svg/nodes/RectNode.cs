/*
 * Models the "rect" element, a graphics node that overrides the base default to accept a
 * transform.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;


namespace ibex4.svg.nodes {
    internal class RectNode : Node {
        public override string getTypeName() {
            return "rect";
        }

        public override bool getSupportsTransform() {
            return true;
        }

    }
}
