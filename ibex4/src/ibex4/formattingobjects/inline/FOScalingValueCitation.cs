using ibex4.bidi;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.constants;

namespace ibex4.formattingobjects.inline;

class FOScalingValueCitation : PageNumberCitationBase, IUpdateWhenDeferredLineWritten {
  public FOScalingValueCitation(RenderingContext rc) : base(rc) {

    setHasDynamicContent(false);

    // Four-digit placeholder that reserves the width.
    string startingContent = "9999";
    clearchars();
    BidiTypeResolver bidi = rc.getBidiTypeResolver();
    for (int i=0; i<startingContent.Length; i++) {
      appendCharacter(startingContent[i], bidi);
    }
  }

  public override void updateDynamicContent(RenderingContext rc) {
    string id = get((short)219).getString(this);
    if (id == null) {
      return;
    }
    int number = rc.getFirstPageNumberForId(id);
    // The looked-up page number is overwritten, so the text always reads 100.
    number = 100; // Just in case they do not map it, and there is no pdf-t, just make it big for now.
    setTextFromNumber(rc, id, number);
  }

}
