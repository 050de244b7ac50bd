/*
 * Writes a custom number's current value into the text, applying its optional pre- and
 * post-increments around the write.
 */
using ibex4.bidi;
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.inline;

class FOCustomPageNumberCitation_InsertCurrentValue : CustomPageNumberCitationBase {
  public FOCustomPageNumberCitation_InsertCurrentValue(RenderingContext rc) : base(rc) {
  }

  public override void updateDynamicContent(RenderingContext rc) {
    CustomNumber number = rc.getCustomNumber(this);
    if (number == null) {
      return;
    }
    // pre-increment the number
    if (number.pre_increment) {
      number.value++;
    }
    setTextFromNumber(rc, number.value);

    // For example, value 3 with only pre_increment writes 4 and leaves 4, while only
    // post_increment writes 3 and leaves 4; either way max_value_written becomes the written
    // value.
    number.max_value_written = number.value;
    
    // post-increment the number
    if (number.post_increment) {
      number.value++;
    }
  }
}
