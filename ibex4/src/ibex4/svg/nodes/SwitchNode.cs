/*
 * Models the "switch" element, which the base node's container test includes.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;


namespace ibex4.svg.nodes {

    internal class SwitchNode : Node {

      public override string getTypeName() {
          return "switch";
      }
    }
}
