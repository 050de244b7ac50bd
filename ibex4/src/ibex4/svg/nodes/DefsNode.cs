/*
 * Models the "defs" element as a node that overrides the base default so it can hold children.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {

    internal class DefsNode : Node {

      public override bool getSupportsChildren() {
          return true;
      }

      public override string getTypeName() {
          return ("defs");
      }
    }
} // end of namespace
