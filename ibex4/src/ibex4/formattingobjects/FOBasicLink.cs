/*
 * An inline formatting object for basic-link: its constructor uses its own object number as its
 * hyperlink number, and error messages call it basic-link.
 */
using ibex4.destinations;
using ibex4.renderer;

namespace ibex4.formattingobjects {

    internal class FOBasicLink : ibex4.formattingobjects.inline.FOInline {

        public FOBasicLink(RenderingContext rc) : base (rc) {
                setHyperlinkNumber ((int)getObjectNumber()); 
        }

         public override string getDescriptionForErrorMessages() {

                        return "basic-link";

                }

    }
}
