/*
 * Models the "title" element with base behaviour and only its own type name.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {

    internal class TitleNode : Node {
      public override string getTypeName() {
          return ("title");
      }

    }
} // end of namespace
