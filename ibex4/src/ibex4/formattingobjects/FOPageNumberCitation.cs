/*
 * Citations whose text is a page number for a referenced id. Each starts with a four-character
 * placeholder. In updateDynamicContent it resolves the id string and asks the rendering context
 * for a page number. Through the shared base, it formats that number with the referenced page
 * sequence's number format. FOPageNumberCitation uses the first page, FOPageNumberCitationLast the
 * last page, and FOScalingValueCitation writes 100 in that format.
 */
namespace ibex4.formattingobjects {
    using System;
    using ibex4.interfaces;
    using ibex4.renderer;
    using ibex4.utils.helpers;
    
    internal class FOPageNumberCitation : PageNumberCitationBase, IUpdateWhenDeferredLineWritten {
        public FOPageNumberCitation(RenderingContext rc) : base (rc) {
            base.setHasDynamicContent(false);
            String temp = "9999";
            this.clearchars();
            for (int i = 0; i < temp.Length; i++) {
                this.push_back(temp[i]);
            }
        }
        public override void updateDynamicContent(RenderingContext rc) {
            // A null id string returns early and keeps whatever text is already present, at first
            // the placeholder.
            String s = this.id.getString(this);
            if (s == null) {
                return;
            }
            int page_no = rc.getFirstPageNumberForId(s);
            base.setTextFromNumber(rc, s, page_no);
        }
    }
    
    internal class FOPageNumberCitationLast : PageNumberCitationBase, IUpdateWhenDeferredLineWritten {
        public FOPageNumberCitationLast(RenderingContext rc) : base (rc) {
            base.setHasDynamicContent(false);
            String temp = "9999";
            this.clearchars();
            for (int i = 0; i < temp.Length; i++) {
                this.push_back(temp[i]);
            }
        }
        public override void updateDynamicContent(RenderingContext rc) {
            String s = this.id.getString(this);
            if (s == null) {
                return;
            }
            int page_no = rc.getLastPageNumberForId(s);
            base.setTextFromNumber(rc, s, page_no);
        }
    }
    
    internal class FOScalingValueCitation : PageNumberCitationBase, IUpdateWhenDeferredLineWritten {
        public FOScalingValueCitation(RenderingContext rc) : base (rc) {
            base.setHasDynamicContent(false);
            String temp = "9999";
            this.clearchars();
            for (int i = 0; i < temp.Length; i++) {
                this.push_back(temp[i]);
            }
        }
        public override void updateDynamicContent(RenderingContext rc) {
            String s = this.id.getString(this);
            if (s == null) {
                return;
            }
            // The page number looked up here is then replaced by 100.
            int page_no = rc.getFirstPageNumberForId(s);
            page_no=100;
            base.setTextFromNumber(rc, s, page_no);
        }
    }
    
    internal class PageNumberCitationBase : FOBaseForNumbering, IsWordWhichShouldBeDeferred {
        public PageNumberCitationBase(RenderingContext rc) : base(rc) {
        }
        /// <summary>
        /// numberFormat is "1" when rc is null; otherwise the format comes from the page sequence
        /// holding refid. The old characters are then cleared and the formatted text pushed one
        /// character at a time.
        /// </summary>
        protected void setTextFromNumber(RenderingContext rc, string refid, int number) {
            string numberFormat = "1";
            if (rc != null) {
                numberFormat = rc.getNumberFormatForPageSequence(refid);
            }
            string txt = IntHelper.formatNumberMaybeRoman(numberFormat, number);
            this.clearchars();
            for (int i = 0; i < txt.Length; i++) {
                this.push_back(txt[i]);
            }
        }
        /// <summary>
        /// A citation always counts as non-whitespace, even while it still holds placeholder text.
        /// </summary>
        public override bool getIsWhitespace() {
            return false;
        }
    }
}
