/*
 * Models the "script" element; only its type name differs from the base.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class ScriptNode : Node {
      public override string getTypeName() {
          return ("script");
      }

    }
}
