/*
 * Models the "metadata" element with base node behaviour and its own type name.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class MetadataNode : Node {
      public override string getTypeName() {
          return ("metadata");
      }
    }
} // end of namespace
