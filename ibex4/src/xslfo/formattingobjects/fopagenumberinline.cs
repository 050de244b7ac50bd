/*
 * Inline for the current page number. It is marked as having dynamic content, and make produces an
 * FOWordPageNumber bound to the rendering context's current page.
 */
using xslfo.renderer;
using xslfo.interfaces;

namespace xslfo.formattingobjects {
    internal class FOPageNumberInline : FOInlineWhichDoesNotContainCharacterData, IWordFactory_WordHasNoText {

        /// <summary> constructor for PageNumber
        /// </summary>
        internal FOPageNumberInline(RenderingContext rc)
            : base(rc) {

            setHasDynamicContent(true);
        }

        public FOWord make(float fontSize, RenderingContext rc) {

            FOWord childFO = new FOWordPageNumber(rc, fontSize, rc.getCurrentPage());
            return childFO;
        }
    }
}
