/*
 * Citations that print custom counter values. The base marks custom numbers as used on the
 * rendering context and fills in a four-character placeholder. It stays until updateDynamicContent
 * replaces it. The current-value citation applies the number's increments and records the highest
 * value written, and the max-value citation prints that recorded value.
 */
namespace ibex4.formattingobjects {
    using System;
    using ibex4.interfaces;
    using ibex4.renderer;
    
    internal abstract class CustomPageNumberCitationBase : PageNumberCitationBase, IsWordWhichShouldBeDeferred {
        public CustomPageNumberCitationBase(RenderingContext rc) : base(rc) {
            rc.setCustomNumbersUsed(true);
            base.setHasDynamicContent(false);
            // These four characters are the citation's text until updateDynamicContent writes the
            // real number.
            String temp = "9999";
            this.clearchars();
            for (int i = 0; i < temp.Length; i++) {
                this.push_back(temp[i]);
            }
        }
    }
    
    internal class FOCustomPageNumberCitation_InsertCurrentValue : CustomPageNumberCitationBase {
        public FOCustomPageNumberCitation_InsertCurrentValue(RenderingContext rc) : base(rc) {
        }
        public override void updateDynamicContent(RenderingContext rc) {
            CustomNumber number = rc.getCustomNumber(this);
            // With no custom number for this citation, the placeholder text is left in place.
            if (number == null) {
                return;
            }
            // With value 3, pre_increment set and post_increment clear, it writes 4, records
            // max_value_written 4, and leaves value at 4; with only post_increment it writes 3 and
            // leaves 4.
            if (number.pre_increment) {
                number.value++;
            }
            setTextFromNumber(number.value);
            number.max_value_written = number.value;
            if (number.post_increment) {
                number.value++;
            }
        }
    }
    
    internal class FOCustomPageNumberCitation_InsertMaxValue : CustomPageNumberCitationBase {
        public FOCustomPageNumberCitation_InsertMaxValue(RenderingContext rc) : base(rc) {
        }
        public override void updateDynamicContent(RenderingContext rc) {
            CustomNumber number = rc.getCustomNumber(this);
            if (number == null) {
                return;
            }
            // Its output depends on how many current-value citations sharing this number were
            // updated before it.
            setTextFromNumber(number.max_value_written);
        }
    }
}
