/*
 * Base for page-number citations: setTextFromNumber turns a page number into characters in the
 * number format of the referenced page sequence, and the word never counts as whitespace.
 */
using ibex4.bidi;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.inline;

internal class PageNumberCitationBase : FOBaseForNumbering, IsWordWhichShouldBeDeferred {
  
  public PageNumberCitationBase(RenderingContext rc) : base(rc) {
  }
  
  protected void setTextFromNumber(RenderingContext rc, string refid, int number) {
    string style = "1";
    if (rc!=null) {
      style = rc.getNumberFormatForPageSequence(refid);
    }
    string chars = IntHelper.formatNumberMaybeRoman(rc, style, number);
    
    // Clearing first makes each update replace the earlier text, such as the 9999 placeholder,
    // instead of adding to it.
    clearchars();
    BidiTypeResolver bidi = rc.getBidiTypeResolver();
    for (int i=0; i<chars.Length; i++) {
      appendCharacter(chars[i], bidi.getType(chars[i]));
    }
  }    
    
  public override bool getIsWhitespace() {
    return false; // Must retain integrity as a sequence
  }
}
