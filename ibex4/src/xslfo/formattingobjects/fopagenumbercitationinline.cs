/*
 * Implements fo:page-number-citation. The inline is marked dynamic and makes a
 * FOWordPageNumberCitation bound to the current page. That word starts as the placeholder "[id]".
 * When updated, it takes the id stored in property 226 and asks the rendering context for that
 * id's page number. It then formats the number with the number format the context reports for the
 * page sequence containing that id. getContainingBlock lets callers find the nearest enclosing
 * composite block.
 */
using System;
using System.Text;
using xslfo.constants;
using xslfo.logical;
using xslfo.properties;
using xslfo.renderer;
using xslfo.utils;
using xslfo.properties.types;
using xslfo.interfaces;

namespace xslfo.formattingobjects {

    /// <summary> Page number citation formatting object</summary>

    internal class FOPageNumberCitationInline : FOInlineWhichDoesNotContainCharacterData, IWordFactory_WordHasNoText {

        /// <summary> constructor for PageCitation
        /// </summary>
        public FOPageNumberCitationInline(RenderingContext rc)
            : base(rc) {

            setHasDynamicContent(true);
        }
        public FOWord make(float fontSize,
                           RenderingContext rc) {

            FOWord childFO = new FOWordPageNumberCitation(rc, fontSize, rc.getCurrentPage());
            return childFO;
        }
    }




    internal class FOWordPageNumberCitation : FOWord,
                                              IsWordWhichShouldBeDeferred,
                                              IUpdateWhenDeferredLineWritten {
        internal FOWordPageNumberCitation(RenderingContext rc,
                                          float fontSize,
                                          LogicalPage page
                                         )
            : base(rc, fontSize, page) {
            // The placeholder keeps the word non-empty until the cited page is known.
            setHasDynamicContent(false);
            String s = "[id]";
            this.clearchars();
            for (int i = 0; i < s.Length; i++) {
                push_back(s[i]);
            }
        }
        public override bool isWhiteSpace() {
            return false;
        }

        private void setTextFromNumber(RenderingContext rc, String refid, int number) {
            // Starts with decimal format "1", used when no context is given.
            String format = "1";
            if (rc != null) {
                format = rc.getNumberFormatForPageSequence(refid);
            }
            String pageNumberText = "";
            // Only "i" and "I" choose roman numerals, lowercased for "i" and left as the converter
            // returns them for "I". Every other format, such as "a", falls back to plain decimal,
            // so 14 becomes "14".
            if ("i".Equals(format) || "I".Equals(format)) {
                pageNumberText = RomanNumerals.convert(number);
                if (pageNumberText != null && "i".Equals(format)) {
                    pageNumberText = pageNumberText.ToLower();
                }
            } else {
                StringBuilder sbj = new StringBuilder();
                sbj.Append(number);
                pageNumberText = sbj.ToString();
            }
            // The old characters, including the "[id]" placeholder, are replaced by the formatted
            // number.
            this.clearchars();
            for (int j = 0; j < pageNumberText.Length; j++) {
                push_back(pageNumberText[j]);
            }
        }

        public override void updateDynamicContent(RenderingContext rc) {
            String refid = this.get(226).getString(this);
            // Without an id, the placeholder text stays in place.
            if (refid == null) {
                return;
            }
            int number = rc.getPageNumberForId(refid);
            this.setTextFromNumber(rc, refid, number);
        }


        internal FOCompositeBlock getContainingBlock() {
            ObjectWithAttributes parent = this.getParent();
            // Walks up the parent chain to the first FOCompositeBlock and returns null if none is
            // found before the root.
            while (parent != null && (!(parent is FOCompositeBlock))) {
                parent = parent.getParent();
            }
            return (FOCompositeBlock)parent;
        }
    }
}
