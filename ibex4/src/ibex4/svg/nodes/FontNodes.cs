/*
 * Groups the font-related elements font, glyph, font-face and missing-glyph under an abstract
 * UnsupportedNode that adds no members, so the shared base only marks them as one family and each
 * subclass just names its element; Node.getIsContainerElement still counts glyph and missing-glyph
 * as containers.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;
using ibex4.logging;

namespace ibex4.svg.nodes {

    internal abstract class UnsupportedNode : Node {
    }

    internal class FontNode : UnsupportedNode {

      public override string getTypeName() {
          return ("font");
      }
    }

    internal class GlyphNode : UnsupportedNode {

      public override string getTypeName() {
          return ("glyph");
      }
    }

    internal class FontFaceNode : UnsupportedNode {

      public override string getTypeName() {
          return ("font-face");
      }
    }

    internal class MissingGlyphNode : UnsupportedNode {

      public override string getTypeName() {
          return ("missing-glyph");
      }
    }

}
