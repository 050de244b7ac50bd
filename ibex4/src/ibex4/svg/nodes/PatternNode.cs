/*
 * Models the "pattern" element, changing only the type name from the base.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class PatternNode : Node {
      public override string getTypeName() {
          return ("pattern");
      }
    }
}
