/*
 * Picks the TextState for a document colour space: CMYK gets TextStateCYMK, while RGB and any
 * other value get TextStateRGB.
 */
using torbera.constants;

namespace torbera.destinations.pdf {
    class TextStateFactory {
        private TextStateFactory() {
        }

        public static TextState make(eDocumentColorSpace space) {
            if (space == eDocumentColorSpace.RGB) {
                return new TextStateRGB();
            } else if (space == eDocumentColorSpace.CMYK) {
                return new TextStateCYMK();
            } else {
                return new TextStateRGB();
            }
        }
    }// class TextStateFactory
}
