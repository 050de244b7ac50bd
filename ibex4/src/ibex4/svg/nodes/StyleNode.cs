/*
 * Models the "style" element as a TSpanNode, inheriting its text buffer and whitespace handling.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;
using ibex4.svg.nodes;

namespace ibex4.svg.nodes {
    internal class StyleNode : TSpanNode {

      public override string getTypeName() {
          return "style";
      }
    }
}
