/*
 * Replaces the text with the number's max_value_written; if the context has no number for this
 * citation, the text is left unchanged.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects.inline;

class FOCustomPageNumberCitation_InsertMaxValue : CustomPageNumberCitationBase {
  public FOCustomPageNumberCitation_InsertMaxValue(RenderingContext rc) : base(rc) {
  }

  public override void updateDynamicContent(RenderingContext rc) {
    CustomNumber number = rc.getCustomNumber(this);
    if (number == null) {
      return;
    }
    
    this.setTextFromNumber(rc, number.max_value_written);
  }
}
