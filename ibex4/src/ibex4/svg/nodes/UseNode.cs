/*
 * Models the "use" element, which the base node's graphics-element test counts as graphics.
 */
using ibex4.collections;
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;
using ibex4.svg;
using ibex4.svg.properties;

namespace ibex4.svg.nodes {
    internal class UseNode : Node {

      public override string getTypeName() {
          return "use";
      }
  
    }
}
