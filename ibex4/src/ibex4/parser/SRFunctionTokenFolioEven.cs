/*
 * Evaluates folio-even(), which returns the scalar 1 when the rendering context's logical page
 * number is even and 0 otherwise: page 4 gives 1 and page 7 gives 0. A missing container or
 * rendering context yields 0.
 */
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

namespace ibex4.parser {
internal class SRFunctionTokenFolioEven:SRFunctionToken {
		
	public SRFunctionTokenFolioEven() : base() {
		this.group = TokenGroup.prefix;
		this.type = eTokenType.FN_FOLIO_EVEN;
		this.precedence = 5;
		this.chars = "folio-even";
	}
	
	
	/// <summary>
	/// 1 if the logical page number is even, otherwise 0
	/// </summary>
    /// <param name="operands">operands is a Stack with SRTokens</param>
	public override void evaluate(ShiftReduceParser parser, Stack operands) {
		bool is_even=false;
		ObjectWithAttributes container = parser.getContainer();
		if(container !=null) {
				RenderingContext rc = container.getRC();
				if(rc !=null) {
						int x=rc.getLogicalPageNumber();
						// The C# remainder keeps the sign of the dividend, so 0 and -2 count as
						// even, while -3 gives -1 and counts as odd.
						if(x % 2==0) {
								is_even = true;
							}
					}
			}
		int prority=0;
		if(is_even) {
				prority = 1;
			}
		SRToken result=new SRToken(eTokenType.NUMBER,
			eUnits.SCALAR,"folio-even(" + value + ")",prority) ;
		operands.Push(result);
	}
}

}
