/*
 * Models the "symbol" element, which the base node treats as a viewport boundary.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;

namespace ibex4.svg.nodes {
    internal class SymbolNode : Node {

      public override string getTypeName() {
          return ("symbol");
      }
  
    }
} // end of namespace
