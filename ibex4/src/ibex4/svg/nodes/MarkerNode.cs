/*
 * Models the "marker" element as a node that overrides the base default to hold children.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class MarkerNode : Node {

      public override bool getSupportsChildren() {
          return true;
      }
  
      public override string getTypeName() {
          return ("marker");
      }

    }

}
