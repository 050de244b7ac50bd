/*
 * A zero-width inline element that adds nothing beyond its base class's behaviour.
 */
using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.formattingobjects.inline {
    class PCDATA_ZeroWidthSpace : PCDATA_ZeroWidthElement {

        public PCDATA_ZeroWidthSpace (ibex4.renderer.RenderingContext rc) : base (rc) {
        }

    }
}
