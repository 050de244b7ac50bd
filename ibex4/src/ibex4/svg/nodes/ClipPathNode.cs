/*
 * Models the "clipPath" element; only its type name differs from the base node.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class ClipPathNode : Node {

      public override string getTypeName() {
          return "clipPath";
      }
    }
}
