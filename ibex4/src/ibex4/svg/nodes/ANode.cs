/*
 * Models the SVG "a" element as a node that, unlike the base defaults, accepts a transform and
 * holds children.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class ANode : Node {
       public override bool getSupportsTransform() {
            return true;
        }

        public override bool getSupportsChildren() {
            return true;
        }
  
        public override string getTypeName() {
            return "a";
        }

    }
}
