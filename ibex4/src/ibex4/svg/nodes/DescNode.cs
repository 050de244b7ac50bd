/*
 * Models the "desc" element, changing nothing from the base node except the type name.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class DescNode : Node {
      public override string getTypeName() {
          return ("desc");
      }

    }

} // end of namespace ibex4.svg.nodes
