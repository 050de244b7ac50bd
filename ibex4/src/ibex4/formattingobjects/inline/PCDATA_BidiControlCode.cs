/*
 * A zero-width inline element that reports it needs bidirectional processing or shaping and is not
 * whitespace.
 */
namespace ibex4.formattingobjects.inline {
    class PCDATA_BidiControlCode : PCDATA_ZeroWidthElement {

        public PCDATA_BidiControlCode (ibex4.renderer.RenderingContext rc) : base (rc) {
        }

        public override bool getRequiresBidiOrShaping() {

            return true;
        }

        public override bool getIsWhitespace() {
          return false;
        }

    }
}
