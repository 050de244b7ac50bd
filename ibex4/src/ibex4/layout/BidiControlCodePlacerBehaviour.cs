/*
 * Placer behaviour for bidi control codes that overrides two PlacerBehaviour questions, each
 * answered with false regardless of the line or node passed in.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.collections;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.intermediateformat;
using ibex4.logging;

namespace ibex4.layout
{
    ///  <summary>
	/// This class handles placing BidiControlCodes
 	/// </summary>

   class BidiControlCodePlacerBehaviour : PlacerBehaviour
   {
      /// <summary>
      /// Returning false means a control code is not dropped by white-space collapse, even when it
      /// follows whitespace.
      /// </summary>
      public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word)
      {
         return false;
      }

      /// <summary>
      /// Returning false means a control code never causes later spaces to be suppressed near the
      /// right margin.
      /// </summary>
      public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine, InlineLevelNode word)
      {
         return false;
      }
   }
}
