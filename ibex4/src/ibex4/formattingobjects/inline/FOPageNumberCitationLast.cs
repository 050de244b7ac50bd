/*
 * Shows the last page number on which a referenced id appears: the text starts as 9999, and
 * updateDynamicContent swaps in getLastPageNumberForId's result, formatted for the id's page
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

class FOPageNumberCitationLast : PageNumberCitationBase, IUpdateWhenDeferredLineWritten {
  public FOPageNumberCitationLast(RenderingContext rc) : base(rc) {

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
    // With no id, the update returns early and the existing text stays as it is.
    if (id == null) {
      return;
    }
    int number = rc.getLastPageNumberForId(id);
    setTextFromNumber(rc, id, number);
  }

}
