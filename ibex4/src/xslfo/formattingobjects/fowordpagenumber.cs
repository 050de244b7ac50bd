/*
 * Words whose text is a number formatted as a page number. FOWordBaseForNumbering turns an integer
 * into the word's characters. It uses property 174 on the word itself, or otherwise on its
 * containing page sequence, and defaults to format "1". FOWordPageNumber gets its number by
 * climbing to the LogicalPage that holds it. resolve lets a caller fix the text once and clear the
 * dynamic flag.
 */
using System;
using System.Text;
using torbera.logging;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.renderer;
using xslfo.utils;

namespace xslfo.formattingobjects {

    internal abstract class FOWordBaseForNumbering : FOWord, AnObjectNeedingNumberFormats {


        public FOWordBaseForNumbering(RenderingContext rc,
                                   float fontSize,
                                   LogicalPage page)
            : base(rc, fontSize, page) {
            setHasDynamicContent(true);
        }
        public override bool isWhiteSpace() {
            return false;
        }
        protected void setTextFromNumber(int number) {
            String format = "1";
            // Property 174 set on the word itself overrides the page sequence's value; with
            // neither present, decimal is used.
            if (hasProperty(174)) {
                xslfo.properties.Property p_format = get(174);
                format = p_format.getString(this);
            } else {
                PageSequence ps = getContainingPageSequence();
                if (ps != null) {
                    xslfo.properties.Property p_format = ps.get(174);
                    format = p_format.getString(ps);
                }
            }
            String pageNumberText = "";
            // "i" gives lowercase and "I" gives the converter's roman numerals; any other format
            // gives decimal digits.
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
            this.clearchars();
            for (int j = 0; j < pageNumberText.Length; j++) {
                push_back(pageNumberText[j]);
            }
        }
        /// <summary>
        /// Writes the given number and clears the dynamic-content flag, so the text is fixed from
        /// then on.
        /// </summary>
        public void resolve(int logicalPageNumber) {
            setTextFromNumber(logicalPageNumber);
            this.setHasDynamicContent(false);
        }

        /// <summary>
        /// Overridden to do nothing for numbering words.
        /// </summary>
        public override void dumpPosition() {
        }
    }



    internal class FOWordPageNumber : FOWordBaseForNumbering {

        public FOWordPageNumber(RenderingContext rc, float fontSize, LogicalPage page)
            : base(rc, fontSize, page) {
        }

        public override void updateDynamicContent(RenderingContext rc) {
            // let's go to the page that holds us

            LogicalPage p = null;
            ObjectWithAttributes parent = this;
            // Stops at the first LogicalPage ancestor; if the root is reached first, only a
            // warning is logged and the text stays unchanged.
            while (parent != null && !(parent is LogicalPage)) {
                parent = parent.getParent();
            }

            if (parent == null) {
                Logger.getLogger().warning("Cannot find parent page to get page number");

            } else {   // we know that the parent is a page because of while loop which stops when page

                p = (LogicalPage)parent;
            }

            if (p != null) {
                setTextFromNumber(p.getLogicalPageNumber());
            }
        }
    }
}
