/*
 * Models the "stop" element; stop-color and stop-opacity are read through base node getters.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class StopNode : Node {

      public override string getTypeName() {
          return "stop";
      }
    }

} // end of namespace
