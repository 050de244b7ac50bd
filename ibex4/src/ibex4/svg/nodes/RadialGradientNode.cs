/*
 * Models the "radialGradient" element as a node that, unlike the base default, can hold child
 * nodes.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.svg.nodes {
    internal class RadialGradientNode : Node {
  
      public override string getTypeName() {
          return "radialGradient";
      }

      public override bool getSupportsChildren() {
          return true;
      }

    }
}
