/*
 * Base class for inline objects whose text is a number, such as a page number, that is filled in
 * late during layout. Construction marks the content as dynamic. updateDynamicContent rewrites the
 * text from the containing page's logical number, while resolve writes a given number and clears
 * the dynamic mark. The text is built by formatting the number with a format string and then
 * replacing the stored characters one by one.
 */
using ibex4.bidi;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.inline {
    /**
 * This class provides common functionality for
 * formatting objects that display a page number.
 */
    abstract class FOBaseForNumbering : PCDATA, AnObjectNeedingNumberFormats {
        /// <summary>
        /// Property id used to look up the number format string, first on this object and then on
        /// its page sequence.
        /// </summary>
        private const short NUM_FORMAT_PROPERTY = 168;

        public FOBaseForNumbering(RenderingContext rc)
            : base(rc) {
            setHasDynamicContent(true);
        }

        public FOBaseForNumbering(RenderingContext rc, float fontSize, LogicalPage page)
            : base(rc, fontSize, page) {
            setHasDynamicContent(true);
        }

        /// <summary>
        /// Number text always counts as content and never as whitespace.
        /// </summary>
        public override bool getIsWhitespace() {
            return false;
        }

        protected void setTextFromNumber(RenderingContext rc, int number) {
            // The format stays "1" when neither this object nor a page sequence supplies one.
            string format = "1";
            if (getHasProperty(NUM_FORMAT_PROPERTY)) {
                Property p = get(NUM_FORMAT_PROPERTY);
                format = p.getString(this);
            } else {
                var fseq = getContainingPageSequence();
                if (fseq != null) {
                    Property p = fseq.get(NUM_FORMAT_PROPERTY);
                    format = p.getString(fseq);
                }
            }

            string sNumber = IntHelper.formatNumberMaybeRoman(rc, format, number);
            setTextFromNumber(sNumber);
        }

        /// <summary>
        /// Writes the text for an explicitly given logical page number, then clears the dynamic
        /// mark.
        /// </summary>
        public void resolve(RenderingContext rc, int logicalPageNumber) {
            setTextFromNumber(rc, logicalPageNumber);
            setHasDynamicContent(false);
        }

        public override void updateDynamicContent(RenderingContext rc) {
            var page = getContainingPage();
            // Without a containing page, the current text is kept unchanged.
            if (page != null) {
                setTextFromNumber(rc, page.getPageNumberLogical());
            }
        }

        protected void setTextFromNumber(string number) {
            // A null string leaves the current text in place.
            if (number == null) {
                return;
            }
            // The old characters are cleared first, so each update replaces the text rather than
            // appending to it. Each character is then added with a new BidiTypeResolver.
            var dummy = new BidiTypeResolver();
            clearchars();
            for (int count = 0; count < StringHelper.length(number); count++) {
                appendCharacter(number[count], dummy);
            }
        }

        /**
     * A fo:page-number cannot be broken as it is effectively
     * a non-breaking space.
     */
        override public bool getNaturalLanguageBreaksKeepWithNext() {
            return false;
        }

        /**
     * A fo:page-number cannot be broken as it is effectively
     * a non-breaking space.
     */
        override public bool getNaturalLanguageBreaksKeepWithPrev() {
            return false;
        }
    }
}
