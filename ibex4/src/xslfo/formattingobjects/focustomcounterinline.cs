/*
 * Inline formatting objects whose only content is a custom counter value. Each inline is marked
 * dynamic and, through make, produces a word bound to the current page. FOWordCustomCounter reads
 * the counter, which the rendering context looks up for the word, and writes its current value,
 * optionally incrementing before and after. It also records the value as the highest written so
 * far. FOWordCustomCounterMax shows the placeholder "[id]" until it is updated, and then shows
 * whatever that highest value is at that moment.
 */
using System;
using xslfo.logical;
using xslfo.renderer;
using xslfo.interfaces;

namespace xslfo.formattingobjects {

    internal class FOCustomCounterInline : FOInlineWhichDoesNotContainCharacterData, IWordFactory_WordHasNoText {

        internal FOCustomCounterInline(RenderingContext rc)
            : base(rc) {

            setHasDynamicContent(true);
        }

        public FOWord make(float fontSize, RenderingContext rc) {

            FOWord childFO = new FOWordCustomCounter(rc, fontSize, rc.getCurrentPage());
            return childFO;
        }
    }


    internal class FOCustomCounterMaxInline : FOInlineWhichDoesNotContainCharacterData, IWordFactory_WordHasNoText {

        internal FOCustomCounterMaxInline(RenderingContext rc)
            : base(rc) {

            setHasDynamicContent(true);
        }

        public FOWord make(float fontSize, RenderingContext rc) {

            FOWord childFO = new FOWordCustomCounterMax(rc, fontSize, rc.getCurrentPage());
            return childFO;
        }
    }

    internal class FOWordCustomCounter : FOWordBaseForNumbering {

        public FOWordCustomCounter(RenderingContext rc, float fontSize, LogicalPage page)
            : base(rc, fontSize, page) {
        }
        /// <summary>
        /// Each call advances the shared counter, so running it twice for the same word moves the
        /// count twice. With value 5 and both increments on, the word shows 6, maxValueWritten
        /// becomes 6, and value ends at 7.
        /// </summary>
        public override void updateDynamicContent(RenderingContext rc) {
            xslfo.renderer.CustomNumber customNumber = rc.getCustomNumber(this);
            // With no counter for this word, the text is left as it was.
            if (customNumber == null) {
                return;
            }
            if (customNumber.preIncrement) {
                customNumber.value++;
            }
            setTextFromNumber(customNumber.value);
            customNumber.maxValueWritten = customNumber.value;

            if (customNumber.postIncrement) {
                customNumber.value++;
            }
        }
    }



    internal class FOWordCustomCounterMax : FOWordBaseForNumbering,
                                            IsWordWhichShouldBeDeferred,
                                            IUpdateWhenDeferredLineWritten {

        /// <summary>
        /// Starts with the placeholder text "[id]" and the dynamic flag cleared; the real number is
        /// filled in only by updateDynamicContent.
        /// </summary>
        public FOWordCustomCounterMax(RenderingContext rc, float fontSize, LogicalPage page)
            : base(rc, fontSize, page) {
            setHasDynamicContent(false);
            String s = "[id]";
            this.clearchars();
            for (int i = 0; i < s.Length; i++) {
                push_back(s[i]);
            }
        }
        public override void updateDynamicContent(RenderingContext rc) {
            xslfo.renderer.CustomNumber customNumber = rc.getCustomNumber(this);
            if (customNumber == null) {
                return;
            }

            // Uses the highest value written at the time of this call, not the counter's next
            // value.
            setTextFromNumber(customNumber.maxValueWritten);
        }
    }
}
