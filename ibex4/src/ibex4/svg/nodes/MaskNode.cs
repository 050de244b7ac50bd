/*
 * Models the "mask" element; only the type name differs from the base.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class MaskNode : Node {

      public override string getTypeName() {
          return ("mask");
      }
    }
} // end of namepsace
