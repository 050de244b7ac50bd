/*
 * Evaluates label-end(), the end of a list item label in milli-points. The value is the reference
 * area's width, minus the provisional distance between starts, the block's start indent and any
 * start intrusion, plus the provisional label separation. The function climbs from the container
 * to the nearest reference area or the root, remembering the first list block it meets on the way.
 * A missing container pushes 0, and a width that is not positive falls back to 300000.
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
internal class SRFunctionTokenLabelEnd:SRFunctionToken {
		
	public SRFunctionTokenLabelEnd() : base() {
		this.group = TokenGroup.prefix;
		this.type = eTokenType.FN_LABEL_END;
		this.precedence = 5;
		this.chars = "label-end";
	}
	
	
    /// <param name="operands">operands is a Stack with SRTokens</param>
	public override void evaluate(ShiftReduceParser parser, Stack operands) {
		
		ObjectWithAttributes container = parser.getContainer();
		if(container == null) {
				Logger.getLogger().severe("label-end has no container");
				operands.Push(new SRToken(eTokenType.NUMBER, eUnits.MPS, "", 0));
				return;
			}
		ObjectWithAttributes lbprev = container;		
		ObjectWithAttributes upward = container;
		// The climb stops at a reference area or at the root. Only the first list block passed is
		// kept, and if none is passed, lbprev stays the container itself.
		while(upward !=null && !(upward is AReferenceArea) && upward.getParent() !=null) {
				upward = upward.getParent();
				if(!(lbprev is FOListBlock) && upward is FOListBlock) {
						lbprev = (FOListBlock)upward;
					}
			}
		// provisional-distance-between-starts
		Property prSep = lbprev.get((short)217);
		int sep = lbprev.getIndentStart();
		if(lbprev!=null && lbprev.traits_rtl) {
				sep = lbprev.getIndentEnd();
			}
		// provisional-label-separation
		Property prGap = lbprev.get((short)216);
		int intrusion = LayoutManager.getMaxStartIntrusion(container.getRC(), null, container);
		if(lbprev!=null) {
				intrusion = Math.Max(0, (intrusion - lbprev.start_encroachment));
			}		
		if(!(upward is AReferenceArea)) {
				Logger.getLogger().severe("refarea is not a reference area");
			}
		int cpis = upward.content_inline_progression_dimension;
		if(cpis <= 0) {
				Logger.getLogger().severe("width of reference area is <= 0");
				cpis = 300000;
			}
		int psep = prSep.getMps(lbprev);
		int gap = prGap.getMps(lbprev);
		// Example: a width of 400000, a distance of 72000, an indent of 0, an intrusion of 0 and a
		// separation of 6000 give 334000.
		int val = cpis - psep - sep - intrusion + gap;
		
		SRToken result=new SRToken(eTokenType.NUMBER,
			eUnits.MPS,"",val) ;		
		
		operands.Push(result);
	}
}

}
