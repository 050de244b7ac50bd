/*
 * Shows the first page number on which a referenced id appears: the text starts as 9999, and
 * updateDynamicContent replaces it with that number, formatted in the style of the id's page
 * sequence.
 */
using ibex4.bidi;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.constants;

namespace ibex4.formattingobjects.inline;

class FOPageNumberCitation : PageNumberCitationBase, IUpdateWhenDeferredLineWritten {
  public FOPageNumberCitation(RenderingContext rc) : base(rc) {

    setHasDynamicContent(false);

    string startingContent = "9999";
    clearchars();
    BidiTypeResolver bidi = rc.getBidiTypeResolver();
    for (int i=0; i<startingContent.Length; i++) {
      appendCharacter(startingContent[i], bidi);
    }
  }

  public override void updateDynamicContent(RenderingContext rc) {
    string id = get((short)219).getString(this);
    // A null id keeps the current text, which may still be the 9999 placeholder.
    if (id == null) {
      return;
    }
    int number = rc.getFirstPageNumberForId(id);
    setTextFromNumber(rc, id, number);
  }

}
