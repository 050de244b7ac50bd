/*
 * Defines the token used by the shift-reduce expression parser. Each token carries a type, its
 * source text, a numeric value with units, a precedence, and a group that tells operands apart
 * from prefix and infix operators. make turns one lexical piece into a token by testing, in a
 * fixed order, for unit suffixes, percentages, plain numbers, em lengths, signs, registered static
 * tokens, named functions and property names, and falls back to UNKNOWN. Length tokens get their
 * value when they are created, and percentages and em lengths are resolved against the property
 * being parsed and the parser's container. convertUnitsTo rewrites a value into another unit by
 * first reducing it to centimetres or points and then scaling to the target.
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
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.utils.helpers;
using ibex4.regularex;

namespace ibex4.parser {
internal class SRToken {
	public   eTokenType  	type;
		public   String  	chars;
		public   float  	value;
		public   eUnits  	units;
        public short precedence;
		// marks infix token vs unary
        public TokenGroup group;
	/// <summary>
	/// The pattern matches an optional minus sign and digits with an optional fraction, or a
	/// fraction alone: 12, -3.5, 12. and .5 match, while 1e3, +4 and 1.2.3 do not.
	/// </summary>
	private static RegexWrapper _reNumbers;
	static SRToken()	{
		_reNumbers = RegexFactory.make("^(-?\\d+(\\.\\d*)?|\\.\\d+)$");
	}
	
	public SRToken() {
		this.group = TokenGroup.dunno;
	}
	
	public SRToken(eTokenType t) {
		this.group = TokenGroup.dunno;
		this.type = t;
	}
	
	public SRToken(eTokenType t, String str) {
		this.group = TokenGroup.dunno;
		this.type = t;
		this.chars = str;
	}
	public SRToken(eTokenType t, String str, TokenGroup gr) {
		this.type = t;
		this.chars = str;
		this.group = gr;
	}
	public SRToken(eTokenType t, String str, TokenGroup gr, short precdnce) {
		this.type = t;
		this.chars = str;
		this.precedence = precdnce;
		this.group = gr;
	}
	public SRToken(eTokenType t, eUnits u, String str) {
		this.group = TokenGroup.dunno;
		this.type = t;
		this.chars = str;
		this.units = u;
	}
	
	/// <summary>
	/// Of the constructors that take no group argument, only this value-carrying one marks the
	/// token as an operand; the others start as dunno.
	/// </summary>
	public SRToken(eTokenType t, eUnits u, String str, float mps) {
		this.group = TokenGroup.operand;
		this.type = t;
		this.units = u;
		this.chars = str;
		this.value = (float)mps;
	}
	
			
	/// <summary>
	/// The text is trimmed and lower-cased before conversion. Null gives 0, and a failed conversion
	/// logs a warning and also gives 0, so bad input does not throw from here.
	/// </summary>
	public static  float  	parseToFloat(String source) {
		if(source==null) {
				return 0.0f;
			}
		source = source.Trim().ToLower();
		double converted=(double)0.0;
		try {
				converted = Convert.ToDouble(source, ByteHelper.NZFormat);
			} catch(Exception e) {
				Logger.getLogger().warning("error converting '" + source + "' to double value", e);
			}
		return (float) (converted);
	}
	
	/// <summary>
	/// Only STRING tokens are rewritten. An empty string becomes 0 milli-points.
	/// </summary>
	private void convertFromString() {
		if(this.units!=eUnits.STRING) {
				return;
			}
		if(StringHelper.empty(this.chars)) {
				this.units = eUnits.MPS;
				this.value = 0;
				return;
			}
		// Each suffix is tried in turn against the current text, so a value such as 12pt is
		// stripped by the pt check and stored as 12 with units PT.
		removeUnitsAndSetValue("em");
		removeUnitsAndSetValue("cm");
		removeUnitsAndSetValue("in");
		removeUnitsAndSetValue("mm");
		removeUnitsAndSetValue("pc");
		removeUnitsAndSetValue("pt");
		removeUnitsAndSetValue("px");
	}
	/// <summary>
	/// Strips a unit suffix and stores the number in the unit that suffix names; a parse failure
	/// leaves chars trimmed but value and units unchanged.
	/// </summary>
	private void removeUnitsAndSetValue(String ending) {
		if(this.chars.EndsWith(ending)) {
				try {
						this.chars = this.chars.Substring(0, (this.chars.Length - ending.Length));
						this.value = Convert.ToSingle(this.chars, ByteHelper.NZFormat);
						this.units = (eUnits)Enum.Parse(typeof(eUnits), ending, true);
				} catch(Exception) {
					}
			}
	}
	
	/// <summary>
	/// because multiple xslfo resolution units converge on the 'pt' 
	/// point being the basic unit of resolution
	/// </summary>
	public void convertUnitsTo(eUnits dest) {
		// Text that still holds a unit is turned into a value first. An empty string becomes 0
		// milli-points and so ends as 0 in any destination.
		if(this.units==eUnits.STRING) {
				this.convertFromString();
			}
		// Stage one reduces each of these sources to CM or PT: millimetres are divided by 10,
		// picas multiplied by 12, inches by 72 and milli-points by 0.001, so 2 in becomes 144 pt.
		switch(this.units) {
			
		case eUnits.MM:
				this.value = this.value / (float)10;
				this.units = eUnits.CM;
				break;
			case eUnits.PC:
				this.value = this.value * (float)12;
				this.units = eUnits.PT;
				break;
			case eUnits.IN:
				this.value = this.value * (float)72;
				this.units = eUnits.PT;
				break;
			// milli-pts
			case eUnits.MPS:
				this.value = this.value * (float).001;
				this.units = eUnits.PT;
				break;
			default:
				break;
		}
		// Stage two scales from CM or PT to the destination. Any other unit at this point, such as
		// SCALAR or PX, throws, and a throw leaves the stage-one result in place.
		switch(this.units) {
			// 28345 milli-points
			// 		metric						english
			// cm   0.001							0.39370076 in
			// pt   0.035277776 cm					0.013888889 in
			case eUnits.CM:
				// Example: 25 mm became 2.5 cm in stage one, and converting to PT multiplies by
				// 28.34467 to give about 70.86 pt.
				switch(dest) {
						case eUnits.CM:
							break;
						case eUnits.IN:
							this.value = this.value * (float)0.39370076;
							break;
						case eUnits.MPS:
							this.value = this.value * (float)28344.67;
							break;
						// every browser is different:
						// http://www.w3.org/MarkUp/html-spec/html-spec_13.html#SEC13.12
						case eUnits.PX:
							// One px is 0.75 pt (as Property.getMps reads it), so one cm is about 37.795 px.
							this.value = this.value * (float)37.795277;
							break;

						case eUnits.PT:
							this.value = this.value * (float)28.34467;
							break;

						case eUnits.MM:
							this.value = this.value * (float)10;
							break;

						case eUnits.PC:
							this.value = this.value * (float)2.3620558;
							break;
						default:
							throw new IbexException("Cannot convert units");
					}
				break;
			case eUnits.PT:
				// Only the CM branch accepts PX as a destination; from PT, a PX or SCALAR target
				// reaches the default and throws.
				switch(dest) {
						case eUnits.PT:
							break;
						case eUnits.IN:
							this.value = this.value * (float)0.013888889;
							break;
						// Example: the 144 pt from 2 in becomes 144000 milli-points.
						case eUnits.MPS:
							this.value = this.value * (float)1000;
							break;

						case eUnits.CM:
							this.value = this.value * (float)0.035277776;
							break;

						case eUnits.MM:
							this.value = this.value * (float)0.35277778;
							break;

						case eUnits.PC:
							this.value = this.value * (float)0.083333336;
							break;
						default:
							throw new IbexException("Cannot convert units");
					}
				break;
			default:
				throw new IbexException("Cannot convert units");
		}
		// The units are set only after a successful scale, so a conversion that throws never
		// labels the value with the destination units.
		this.units = dest;
	}

    /// <summary>
    /// This method is virtual; the base token reports that it is not a function.
    /// </summary>
    public virtual bool isFunction()
    {
        return false;
    }
	
	/// <summary>
	/// Order matters because each string is tested against the rules in turn and the first match
	/// wins. For example, a bare - or + reaches the sign rules only because the number pattern
	/// rejects it, and names in the static registry come before the named functions checked after
	/// it.
	/// </summary>
	public static SRToken make(ShiftReduceParser parser, eStates state, String str) {
		/// units
		if(str.EndsWith("cm")) {
				return new SRToken(eTokenType.NUMBER, eUnits.CM, str, parseToFloat(str.Substring(0, (str.Length) - "cm".Length)));
			}
		if(str.EndsWith("mm")) {
				return new SRToken(eTokenType.NUMBER, eUnits.MM, str, parseToFloat(str.Substring(0, (str.Length) - "mm".Length)));
			}
		if(str.EndsWith("px")) {
				return new SRToken(eTokenType.NUMBER, eUnits.PX, str, parseToFloat(str.Substring(0, (str.Length) - "px".Length)));
			}
		// The pt and in suffixes count only when the text before them is a plain number, so a word
		// such as margin falls through to later rules. The cm, mm, px and pc checks have no such
		// test.
		if(str.EndsWith("pt") && _reNumbers.IsMatch(str.Substring(0, (str.Length) - "pt".Length))) {
				return new SRToken(eTokenType.NUMBER, eUnits.PT, str, parseToFloat(str.Substring(0, (str.Length) - "pt".Length)));
			}
		/// functions
		if("min".Equals(str)) {
				return new SRFunctionTokenMin();
			}
		if(str.EndsWith("in") && _reNumbers.IsMatch(str.Substring(0, (str.Length) - "in".Length))) {
				return new SRToken(eTokenType.NUMBER, eUnits.IN, str, parseToFloat(str.Substring(0, (str.Length) - "in".Length)));
			}
		if(str.EndsWith("pc")) {
				return new SRToken(eTokenType.NUMBER, eUnits.PC, str, parseToFloat(str.Substring(0, (str.Length) - "pc".Length)));
			}
		/// percentages
		if(str.EndsWith("%")) {
				Property prop = parser.getPropertyBeingParsed();
				ObjectWithAttributes container = parser.getContainer();
				Len parentalLen = prop.getPercentageOf(container);
				str = 0!=str.Length ? str.Substring(0, (str.Length) - 1) : "";
				float flt1 = parseToFloat(str)*parentalLen.value / (float)100;
				return new SRToken(eTokenType.NUMBER, parentalLen.units, str, (float)(int) flt1);
			}
		/// Just a number. Distinguish between decimals and integers
		/// because doubles and longs are treated differently
		/// in de evaluation code.
		if(_reNumbers.IsMatch(str)) {
				// A decimal point selects the float path. Otherwise Convert.ToInt32 is used, which
				// throws OverflowException for integers beyond its range, such as 3000000000.
				if(str.IndexOf(".")>-1) {
						return new SRToken(eTokenType.NUMBER, eUnits.SCALAR, str, Convert.ToSingle(str, ByteHelper.NZFormat));
					} else {
						return new SRToken(eTokenType.NUMBER, eUnits.SCALAR, str, Convert.ToInt32(str, ByteHelper.NZFormat));
					}
			}
		// An em length is multiplied by the context's font size in points, and the resulting PT
		// token keeps the text without its suffix.
		if(str.EndsWith("em")) {
				float pts = 0.0f;
				Property prop = parser.getPropertyBeingParsed();
				ObjectWithAttributes container = null;
				if(Ids.names[66].Equals(prop.getName())) {
						// font-size property has font size of PARENT as em basis
						container = parser.getContainer().getParent();
					} else {
						container = parser.getContainer();
					}
				pts = container.get((short)66).getPts(container);
				// A zero basis is logged and returns 0 pt, and that token keeps the full text with
				// its suffix.
				if(pts==0.0) {
						Logger.getLogger().severe("Cannot evaluate '" + str 
                            + "' because attribute evaluation context font" 
                            + " size is zero");
						// return it as lengthless
						return new SRToken(eTokenType.NUMBER, eUnits.PT, str, 0.0f);
					}
				str = str.Substring(0, (str.Length) - 2);
				float flt2 = parseToFloat(str)* pts;
				// Example: "1.5em" with a 12 pt basis gives 18 pt; any fraction is kept.
				return new SRToken(eTokenType.NUMBER, eUnits.PT, str, flt2);
			}
		// A bare sign is prefix only in the BEGIN state; anywhere else it is the infix operator.
		// Both branches return shared StaticTokens instances rather than new ones.
		if("-".Equals(str)) {
				if(state == eStates.BEGIN) {
						return StaticTokens.UNARY_MINUS;
					}
				return StaticTokens.INFIX_MINUS;
			}
		if("+".Equals(str)) {
				if(state == eStates.BEGIN) {
						return StaticTokens.UNARY_PLUS;
					}
				return StaticTokens.INFIX_PLUS;
			}
		// Statics
		// this static registry
		// has all of the special things
		// hard coded in this clsas
        SRToken statictokenmaybe = (SRToken)StaticTokens.statics[str];
		// Registered statics are checked before the named functions, so an entry here with the
		// same text would be returned in place of the function.
		if(statictokenmaybe!=null) {
				return statictokenmaybe;
			}
		
		// Each function name creates a new token object on every call, unlike the shared static
		// tokens above.
		if("inherited-property-value".Equals(str)) {
			return new FunctionInheritedPropertyValue();
		}
		
		// special functions
		if("from-table-column".Equals(str)) {
				return new FunctionFromTableColumn();
			}
		if("max".Equals(str)) {
				return new SRFunctionTokenMax();
			}
		if("round".Equals(str)) {
				return new SRFunctionTokenRound();
			}
		if("label-end".Equals(str)) {
				return new SRFunctionTokenLabelEnd();
			}
		//body-start()
		if("body-start".Equals(str)) {
				return new SRFunctionTokenBodyStart();
			}
		if("abs".Equals(str)) {
				return new SRFunctionTokenAbs();
			}
		//folio-even()
		if("folio-even".Equals(str)) {
				return new SRFunctionTokenFolioEven();
			}
		if("folio-odd".Equals(str)) {
				return new SRFunctionTokenFolioOdd();
			}
		// this is our own function which is our/apache's alternative to
		// inherited-property-value
        if ("from-parent".Equals(str))
        {
            return new SRFunctionTokenFromParent();
        }
        if ("from-nearest-specified-value".Equals(str))
        {
			return new SRFunctionTokenFromNearestSpecifiedValue();
        }
		// property names
		if(Ids.nameToId.getObject(str) !=null) {
				return new SRToken(eTokenType.STRING, str);
			}
		// maybe quoted 'fred'
		if(str.Length>2 && str.StartsWith("'") && str.EndsWith("'")) {
				str = str.Substring(1, (str.Length- 2));
			}
		if(Ids.nameToId.getObject(str) !=null) {
				return new SRToken(eTokenType.STRING, str);
			}
		// unknown
		return new SRToken(eTokenType.UNKNOWN, str);
	}
}

}
