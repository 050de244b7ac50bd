/*
 * A zero-width inline element whose only change from its base is reporting that it is not
 * whitespace.
 */
using ibex4.collections;

namespace ibex4.formattingobjects.inline {
    class PCDATA_WordJoiner : PCDATA_ZeroWidthElement {

        public PCDATA_WordJoiner (ibex4.renderer.RenderingContext rc) : base (rc) {
        }

        public override bool getIsWhitespace() {

            return false;
        }
    }
}
