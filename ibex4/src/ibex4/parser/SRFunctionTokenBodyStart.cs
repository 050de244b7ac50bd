/*
 * Evaluates body-start(), the start offset of a list item body in milli-points. The offset is the
 * list block's start indent, plus any start-side intrusion the layout reports, plus the block's
 * provisional distance between starts. The list block is found through the container; for a
 * footnote body it is found through the footnote's closest ancestor list block. With no list
 * block, the indent and distance stay zero and only the intrusion is returned.
 */
using System;
using ibex4.parser;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.fonts;
using ibex4.formattingobjects;
using ibex4;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.utils;
using System.Collections;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.utils.helpers;
using ibex4.regularex;
using ibex4.layout;

namespace ibex4.parser {
internal class SRFunctionTokenBodyStart:SRFunctionToken {

	public SRFunctionTokenBodyStart() : base() {
		this.group = TokenGroup.prefix;
		this.type = eTokenType.FN_BODY_START;
		this.precedence = 5;
		this.chars = "body-start";
	}
	
	
    /// <param name="operands">operands is a Stack with SRTokens</param>
	public override void evaluate(ShiftReduceParser parser, Stack operands) {
			// The container is used without a null check, so this function needs a parser with a
			// container set.
			ObjectWithAttributes containasking = parser.getContainer();
			ObjectWithAttributes lbasking = containasking.getContainingListBlock();
			int prevIndentStart = 0;
            int prevSep = 0;
            if (lbasking == null && containasking is FOFootnote)
            {
                /// this is a footnote body - the LB of the
                /// corresponding citation (eg a list block)
                /// should be in the
                /// saved stack for the page context
                FOFootnote ftnote = (FOFootnote)containasking;
                lbasking = ftnote.getClosestAncestorListBlock();
            }
            if (lbasking != null) {
                // provisional-distance-between-starts
                Property prSep = lbasking.get((short)217);
                    prevSep = prSep.getMps(lbasking);
					prevIndentStart = lbasking.getIndentStart();
					// A right-to-left block uses its end indent in place of the start indent.
					if(lbasking.traits_rtl) {
						    prevIndentStart = lbasking.getIndentEnd();
						}
				}
			int intrusion = LayoutManager.getMaxStartIntrusion(containasking.getRC(), null, containasking);
			if(lbasking!=null) {
					// The list block's own start encroachment is subtracted and the result is
					// clamped at zero. With intrusion 5000 and encroachment 8000 the intrusion
					// counts as 0, so an indent of 10000 and a distance of 24000 give 34000.
					intrusion = Math.Max(0, (intrusion - lbasking.start_encroachment));
				}
			int val = prevIndentStart + intrusion + prevSep;
            SRToken result = new SRToken(eTokenType.NUMBER, eUnits.MPS, "",val);
			operands.Push(result);
		}
}

}
