/*
 * Base for custom-number citations: the constructor marks custom numbers as used in the context,
 * clears the dynamic-content flag and seeds the text with 9999 until updateDynamicContent replaces
 * it.
 */
using ibex4.bidi;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.inline;

abstract class CustomPageNumberCitationBase : PageNumberCitationBase, IsWordWhichShouldBeDeferred {
  public CustomPageNumberCitationBase(RenderingContext rc) : base(rc) {
    rc.setCustomNumbersUsed(true);

    setHasDynamicContent(false);

    string startingContent = "9999";
    clearchars();
    BidiTypeResolver bidi = rc.getBidiTypeResolver();
    for (int i=0; i<startingContent.Length; i++) {
      appendCharacter(startingContent[i], bidi);
    }
  }
}
