/*
 * Adds nothing to PCDATA beyond a constructor that forwards the rendering context to its base.
 */
using ibex4.bidi;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline {
    class FOCharacter:PCDATA//fo:character
    {
        public FOCharacter(RenderingContext rc):base(rc)
        {
        }
    }
}
