/*
 * Turns the text pieces of an XSL-FO property expression into tokens for a shift-reduce parser,
 * and evaluates the operators and functions among them. SRToken.make classifies one string as one
 * of these: a number with units, an operator, a shared static token, a function, a known
 * property-name string or an unknown token. It uses the parser's current property and container to
 * resolve percentages and em values. Each operator and function subclass implements evaluate
 * against the parser's operand stack: it pops its arguments, the first pop being the right-hand
 * operand and the second the left, and pushes one result. convertUnitsTo lets callers rescale a
 * number token in place.
 */
using System;
using System.Collections;
using torbera.exceptions;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.properties;
using xslfo.regex;
using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.xml.tags;

namespace xslfo.parsing.sr {
	internal class SRToken {
		public TK type;
		public string chars;
		/// <summary>
		/// Numeric magnitude in the unit held by units; for tokens built by make it is the number
		/// before the suffix, or the already scaled result for percentages and em values.
		/// </summary>
		public float value;
		public eUnits units;
		public short precedence;
		/// <summary>
		/// Set to dunno by every constructor that takes no group argument, except the numeric
		/// constructor with a value, which marks the token as an operand.
		/// </summary>
		public TokenGroup group;
		private static RegexWrapper _reNumbers;
		static SRToken() {
			// Compiled once for all tokens: accepts an optional minus sign with digits and an
			// optional fraction, or a fraction with a leading dot, so "12", "-3.5", "4." and ".5"
			// match while "+5" and "-.5" do not.
			_reNumbers = RegexFactory.make("^(-?\\d+(\\.\\d*)?|\\.\\d+)$");
		}
		public SRToken() {
			this.group = TokenGroup.dunno;
		}
		public SRToken(TK t) {
			this.group = TokenGroup.dunno;
			this.type = t;
		}

		public SRToken(TK t, string str) {
			this.group = TokenGroup.dunno;
			this.type = t;
			this.chars = str;
		}

		public SRToken(TK t, string str, TokenGroup gr) {
			this.type = t;
			this.chars = str;
			this.group = gr;
		}

		public SRToken(TK t, string str, TokenGroup gr, short precdnce) {
			this.type = t;
			this.chars = str;
			this.precedence = precdnce;
			this.group = gr;
		}

		public SRToken(TK t, eUnits u, string str) {
			this.group = TokenGroup.dunno;
			this.type = t;
			this.chars = str;
			this.units = u;
		}

		/// <summary>
		/// The only constructor that sets the group to operand; callers in make that pass an int
		/// have it widened to float.
		/// </summary>
		public SRToken(TK t, eUnits u, string str, float mps) {
			this.group = TokenGroup.operand;
			this.type = t;
			this.units = u;
			this.chars = str;
			this.value = mps;
		}

		/// <summary>
		/// Returns 0 for null, and also, after logging a warning, for any text the conversion
		/// rejects, so "abc" yields 0 rather than an exception. The text is trimmed and lower-cased
		/// first, and the double result is narrowed to float.
		/// </summary>
		public static float parseToFloat(string source) {
			if (source == null) {
				return 0;
			}
			source = source.Trim().ToLower();
			double fvalue = 0.0;
			try {
				fvalue = Convert.ToDouble(source, ByteHelper.NZFormat);
			} catch (System.Exception ex) {
				Logger.getLogger().warning("error converting '" + source + "' to double value", ex);
			}
			return (float)fvalue;
		}

		/// <summary>
		/// Rescales this token in place in two steps: MM, PC, IN and MPS are first rewritten as CM
		/// or PT, then CM or PT is converted to dest. For example 2in becomes 144pt and then 144000
		/// when dest is MPS, and 5mm becomes 0.5cm and then 0.5 * 28344.67 in MPS.
		/// </summary>
		public void convertUnitsTo(eUnits dest) {
			switch (this.units) {
				case eUnits.MM: {
					this.value = this.value / 10;
					this.units = eUnits.CM;
					break;
				}
				case eUnits.PC: {
					// This multiplies by 12 to reach points. For example, 24pc gives 288pt here.
					this.value = this.value * 12;
					this.units = eUnits.PT;
					break;
				}
				case eUnits.IN: {
					this.value = this.value * 72;
					this.units = eUnits.PT;
					break;
				}
				case eUnits.MPS: {
					this.value = this.value * .001f;
					this.units = eUnits.PT;
					break;
				}
			}

			// Only CM and PT can reach this point as sources, so PX, SCALAR and any other starting
			// unit throw here; by then the first step may already have changed value and units. PX
			// is reachable only as a destination, and only from CM.
			switch (this.units) {
				case eUnits.CM: {
					switch (dest) {
						case eUnits.MM: this.value = this.value * 10; break;
						case eUnits.CM: break;
						case eUnits.IN: this.value = this.value / 2.54f; break;
						case eUnits.MPS: this.value = this.value * 28344.67f; break;
						// One px is 0.8pt (as Property.getMps reads it), so 1cm is about 35.433px.
						case eUnits.PX: this.value = this.value * 35.433071f; break;
						case eUnits.PT: this.value = this.value * 28.34467f; break;
						default: throw new TORBERAException("Cannot convert units");
					}
					break;
				}
				case eUnits.PT: {
					switch (dest) {
						// 0.013888889 is 1/72, the inverse of the inch step above.
						case eUnits.IN: this.value = this.value * 0.013888889f; break;
						case eUnits.MPS: this.value = this.value * 1000; break;
						case eUnits.CM: this.value = this.value * 0.035277776f; break;
						case eUnits.MM: this.value = this.value * 0.35277778f; break;
						case eUnits.PT: break;
						default: throw new TORBERAException("Cannot convert units");
					}
					break;
				}
				default: throw new TORBERAException("Cannot convert units");
			}
			// Reached only after a successful conversion, so on return units matches the scale of
			// value.
			this.units = dest;
		}


		public virtual bool isFunction() {
			return false;
		}

		/// <summary>
		/// The order of tests decides the result. The cm, mm, px and pc suffixes are taken without
		/// checking the prefix, so any string ending in them becomes a number, with parseToFloat
		/// giving 0 for a non-numeric prefix. The pt and in suffixes need a numeric prefix, so a
		/// word such as "margin" is not read as inches and falls through to the later branches.
		/// </summary>
		public static SRToken make(ShiftReduceParser parser, eStates state, string str) {
			if (str.EndsWith("cm")) {
				return new SRToken(TK.NUMBER, eUnits.CM, str,
					parseToFloat(str.Substring(0, str.Length - "cm".Length)));
			}
			if (str.EndsWith("mm")) {
				return new SRToken(TK.NUMBER, eUnits.MM, str,
					parseToFloat(str.Substring(0, str.Length - "mm".Length)));
			}
			if (str.EndsWith("px")) {
				return new SRToken(TK.NUMBER, eUnits.PX, str,
					parseToFloat(str.Substring(0, str.Length - "px".Length)));
			}
			if (str.EndsWith("pt") && _reNumbers.IsMatch(str.Substring(0, str.Length - "pt".Length))) {
				return new SRToken(TK.NUMBER, eUnits.PT, str,
					parseToFloat(str.Substring(0, str.Length - "pt".Length)));
			}
			else if ("min".Equals(str)) {
				// min is recognised here, ahead of the static token table, while max and the other
				// function names are looked up only after that table.
				return new SRFunctionTokenMin();
			}
			else if (str.EndsWith("in") && _reNumbers.IsMatch(str.Substring(0, str.Length - "in".Length))) {
				return new SRToken(TK.NUMBER, eUnits.IN, str,
					parseToFloat(str.Substring(0, str.Length - "in".Length)));
			}
			else if (str.EndsWith("pc")) {
				return new SRToken(TK.NUMBER, eUnits.PC, str,
					parseToFloat(str.Substring(0, str.Length - "pc".Length)));
			}
			else if (str.EndsWith("%")) {
				// A percentage is resolved at once against the Len that the property being parsed
				// reports through getPercentageOf for the current container. For 50% of a 20000
				// value the token holds 10000 in that Len's units; the int cast truncates, so
				// 33.3% of 100 gives 33. chars keeps the number without the percent sign.
				Property prop = parser.getPropertyBeingParsed();
				Len plen = prop.getPercentageOf(parser.getContainer());
				str = str.Substring(0, str.Length - 1);
				float percentagevalue = parseToFloat(str) * plen.value / 100;
				return new SRToken(TK.NUMBER, plen.units, str, (int)percentagevalue);
			}
			else if (_reNumbers.IsMatch(str)) {
				// A plain number has no units and is marked SCALAR; a leading minus is part of the
				// number here, so "-5" is one token, not a negation.
				if (str.IndexOf(".") > -1) {
					return new SRToken(TK.NUMBER, eUnits.SCALAR, str, Convert.ToSingle(str, ByteHelper.NZFormat));
				}
				else {
					// A digit string outside the Int32 range makes Convert.ToInt32 throw an
					// OverflowException instead of falling back to 0.
					return new SRToken(TK.NUMBER, eUnits.SCALAR, str, Convert.ToInt32(str, ByteHelper.NZFormat));
				}
			}
			else if (str.EndsWith("em")) {
				float fsize = 0f;
				Property prop = parser.getPropertyBeingParsed();
				ObjectWithAttributes owa = null;
				// Property 66 is compared by name with the property being parsed; only for that
				// property is the em base read from the container's parent, and for every other
				// property it is read from the container itself.
				if (Ids.names[66].Equals(prop.getName())) {
					// a font size in em is relative to the parent's font size
					owa = parser.getContainer().getParent();
				}
				else {
					owa = parser.getContainer();
				}
				fsize = owa.get((short)66).getPts(owa);
				// A zero base would make every em value zero, so the token is returned as 0pt
				// after a severe log instead of being multiplied.
				if (fsize == 0) {
					Logger.getLogger().severe("Cannot evaluate '" + str + "' because attribute evaluation context font size is zero");
					return new SRToken(TK.NUMBER, eUnits.PT, str, 0);
				}

				str = str.Substring(0, str.Length - 2);
				float fnum = parseToFloat(str) * fsize;
				// The fraction is kept, so 1.5em at 11pt gives 16.5pt.
				return new SRToken(TK.NUMBER, eUnits.PT, str, fnum);
			}
			else if ("-".Equals(str)) {
				// Only the ILLBEGINONEXPRESSION_1 parser state yields the unary form; in every
				// other state a lone sign is the infix operator. Both come from StaticTokens, so
				// the same instances are returned each time.
				if (state == eStates.ILLBEGINONEXPRESSION_1) return StaticTokens.UNARY_MINUS;
				else return StaticTokens.INFIX_MINUS;
			}
			else if ("+".Equals(str)) {
				if (state == eStates.ILLBEGINONEXPRESSION_1) return StaticTokens.UNARY_PLUS;
				else return StaticTokens.INFIX_PLUS;
			}
			else {
				// see if its a staitc token
				SRToken ret;
				// A hit returns the table's own instance, not a new token, so every occurrence of
				// that string shares one token object.
				ret = (SRToken)StaticTokens.statics[str];
				if (ret != null) {
					return ret;
				}
				else if ("inherited-property-value".Equals(str)) {
					return new FunctionInheritedPropertyValue();
				}
				else if ("from-table-column".Equals(str)) {
					return new FunctionFromTableColumn();
				}
				else if ("max".Equals(str)) {
					return new SRFunctionTokenMax();
				}
				else if ("round".Equals(str)) {
					return new SRFunctionTokenRound();
				}
				else if ("label-end".Equals(str)) {
					return new SRFunctionTokenLabelEnd();
				}
				else if ("body-start".Equals(str)) {
					return new SRFunctionTokenBodyStart();
				}
				else if ("abs".Equals(str)) {
					return new SRFunctionTokenAbs();
				}
				else if (Ids.nameToId.getObject(str) != null) {
					// A string that already names a known property becomes a STRING token as
					// written.
					return new SRToken(TK.STRING, str);
				}
				else {
					// Quotes are removed only when something lies between them: "'abc'" becomes
					// "abc", while "''" is kept as is. The unquoted text is looked up again and,
					// whether found or not, is what the returned token carries.
					if (str.Length > 2 && str.StartsWith("'") && str.EndsWith("'")) {
						str = str.Substring(1, str.Length - 2);
					}
				}

				if (Ids.nameToId.getObject(str) != null) {
					return new SRToken(TK.STRING, str);
				}
				else { // unknown
					// Anything still unmatched becomes a TK.U token holding the possibly unquoted
					// text.
					return new SRToken(TK.U, str);
				}

			}
		}
	}

	/// <summary>
	/// Uses precedence 9, shared with OperatorTimes and higher than the 5 given to every other
	/// operator and function token in this file.
	/// </summary>
	internal class OperatorDivide : SRFunctionToken {
		public OperatorDivide() {
			base.group = TokenGroup.infix;
			base.type = TK.DIVIDE;
			base.precedence = 9;
			base.chars = "div";
		}

		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 2) {
				throw new System.Exception("not enough operands for divide");
			}

			// The first pop is the divisor: for 10 div 4, t1 is 4 and t2 is 10, giving 2.5 and the
			// text "10/4".
			SRToken t1 = (SRToken)operands.Pop();
			SRToken t2 = (SRToken)operands.Pop();
			// The zero test runs on the raw divisor before makeUnitsSame, and a zero divisor
			// throws rather than producing infinity.
			if (t1.value == 0.0f) {
				throw new System.Exception("attempted to divide by zero");
			}
			SRParserHelper.makeUnitsSame(t1, t2);
			SRToken ret = new SRToken(TK.NUMBER, t1.units, t2.chars + "/" + t1.chars, t2.value / t1.value);
			operands.Push(ret);
		}
	}

	internal class OperatorTimes : SRFunctionToken {
		public OperatorTimes() {
			base.group = TokenGroup.infix;
			base.type = TK.TIMES;
			base.precedence = 9;
			base.chars = "*";
		}

		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 2) {
				throw new System.Exception("not enough operands for multiplcation");
			}

			SRToken t1 = (SRToken)operands.Pop();
			SRToken t2 = (SRToken)operands.Pop();
			SRParserHelper.makeUnitsSame(t1, t2);
			// The product carries t1's units as they stand after makeUnitsSame; no squared unit is
			// formed.
			SRToken ret = new SRToken(TK.NUMBER, t1.units, t2.chars + "*" + t1.chars, t1.value * t2.value);
			operands.Push(ret);
		}
	}

	internal class OperatorBinaryPlus : SRFunctionToken {

		public OperatorBinaryPlus() {
			base.group = TokenGroup.infix;
			base.type = TK.PLUS;
			base.precedence = 5;
			base.chars = "+";
		}

		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 2) {
				throw new System.Exception("not enough operands for addition");
			}

			SRToken t1 = (SRToken)operands.Pop();
			SRToken t2 = (SRToken)operands.Pop();
			SRParserHelper.makeUnitsSame(t1, t2);
			SRToken ret = new SRToken(TK.NUMBER, t1.units, t2.chars + "+" + t1.chars, t1.value + t2.value);
			operands.Push(ret);
		}
	}

	internal class OperatorUnaryPlus : SRFunctionToken {

		public OperatorUnaryPlus() {
			base.group = TokenGroup.prefix;
			base.type = TK.PLUS;
			base.precedence = 5;
			base.chars = "+";
		}

		/// <summary>
		/// Pops and pushes back the same token, so the value is untouched; the only effect is the
		/// check that an operand exists.
		/// </summary>
		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 1) {
				throw new System.Exception("not enough operands for addition");
			}

			SRToken t1 = (SRToken)operands.Pop();
			operands.Push(t1);
		}
	}

	internal class OperatorBinaryMinus : SRFunctionToken {

		public OperatorBinaryMinus() {
			base.group = TokenGroup.infix;
			base.type = TK.INFIX_MINUS;
			base.precedence = 5;
			base.chars = "-";
		}

		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 2) {
				throw new System.Exception("not enough operands for subtraction");
			}

			SRToken t1 = (SRToken)operands.Pop();
			SRToken t2 = (SRToken)operands.Pop();
			SRParserHelper.makeUnitsSame(t1, t2);
			// Left minus right: with 10 and then 3 pushed, t1 is 3, t2 is 10 and the result is 7.
			SRToken ret = new SRToken(TK.NUMBER, t1.units, t2.chars + "-" + t1.chars, t2.value - t1.value);
			operands.Push(ret);
		}
	}

	internal class OperatorUnaryMinus : SRFunctionToken {

		public OperatorUnaryMinus() {
			base.group = TokenGroup.prefix;
			base.type = TK.UNARY_MINUS;
			base.precedence = 5;
			base.chars = "-";
		}

		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 1) {
				throw new System.Exception("not enough operands for negation");
			}

			// Negates the popped token in place and pushes that same object back rather than
			// building a new token.
			SRToken t1 = (SRToken)operands.Pop();
			t1.value = -t1.value;
			operands.Push(t1);
		}
	}

	/// <summary>
	/// Grouped as infix although written as a function; it takes the two most recent operands and
	/// records its text as max(left,right).
	/// </summary>
	internal class SRFunctionTokenMax : SRFunctionToken {
		public SRFunctionTokenMax() {
			this.group = TokenGroup.infix;
			this.type = TK.FN_MAX;
			this.precedence = 5;
			this.chars = "max";
		}

		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 2) {
				throw new System.Exception("not enough operands for max() function");
			}

			SRToken t1 = (SRToken)operands.Pop();
			SRToken t2 = (SRToken)operands.Pop();
			SRParserHelper.makeUnitsSame(t1, t2);
			SRToken ret = new SRToken(TK.NUMBER, t1.units, "max(" + t2.chars + "," + t1.chars + ")",
				System.Math.Max(t1.value, t2.value));
			operands.Push(ret);
		}
	}

	internal class SRFunctionTokenMin : SRFunctionToken {
		public SRFunctionTokenMin() {
			this.group = TokenGroup.infix;
			this.type = TK.FN_MIN;
			this.precedence = 5;
			this.chars = "min";
		}

		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 2) {
				throw new System.Exception("not enough operands for min() function");
			}

			SRToken t1 = (SRToken)operands.Pop();
			SRToken t2 = (SRToken)operands.Pop();
			SRParserHelper.makeUnitsSame(t1, t2);
			SRToken ret = new SRToken(TK.NUMBER, t1.units, "min(" + t2.chars + "," + t1.chars + ")",
				System.Math.Min(t1.value, t2.value));
			operands.Push(ret);
		}
	}

	internal class SRFunctionTokenRound : SRFunctionToken {

		public SRFunctionTokenRound() {
			this.group = TokenGroup.prefix;
			this.type = TK.FN_ROUND;
			this.precedence = 5;
			this.chars = "round";
		}

		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 1) {
				throw new System.Exception("not enough operands for round()");
			}

			SRToken t1 = (SRToken)operands.Pop();
			// Math.Round rounds halves to even by default, so the tiny increment makes an exact
			// positive half round up: 2.5 gives 3, not 2, while -2.5 gives -2. The result is
			// SCALAR with null chars, so any units of the argument are dropped.
			SRToken ret = new SRToken(TK.NUMBER, eUnits.SCALAR,
				null,
				(float)System.Math.Round(t1.value + .000000001));
			operands.Push(ret);
		}
	}

	internal class SRFunctionTokenAbs : SRFunctionToken {
		public SRFunctionTokenAbs() {
			this.group = TokenGroup.prefix;
			this.type = TK.FN_ABS;
			this.precedence = 5;
			this.chars = "abs";
		}

		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 1) {
				throw new System.Exception("not enough operands for abs()");
			}

			SRToken tabs = (SRToken)operands.Pop();
			// Like unary minus, this changes the popped token's value in place and reuses it.
			tabs.value = System.Math.Abs(tabs.value);
			operands.Push(tabs);
		}
	}

	internal class FunctionInheritedPropertyValue : SRFunctionToken {
		public FunctionInheritedPropertyValue() {
			this.group = TokenGroup.prefix;
			this.type = TK.FN_INHERITED_PROPERTY_VALUE;
			this.precedence = 5;
			this.chars = "inherited-property-value";
		}

		/// <summary>
		/// Each failure path below logs a warning and pushes the same fallback, 12.0 in MPS, so
		/// evaluation goes on with an operand in place of the missing value.
		/// </summary>
		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 1) {
				throw new System.Exception("not enough operands for inherited-property-value()");
			}

			SRToken t1 = (SRToken)operands.Pop();
			SRToken ret = null;
			if (t1.chars == null) {
				Logger.getLogger().warning("cannot parse inherited property name '" + t1.chars + "' - parent property name is null");
				ret = new SRToken(TK.NUMBER, eUnits.MPS, "", 12.0f);
			}
			else {
				// One leading and one trailing quote of either kind are removed independently, so
				// 'x" is accepted as x.
				if (t1.chars.StartsWith("'") || t1.chars.StartsWith("\"")) {
					t1.chars = t1.chars.Substring(1, t1.chars.Length - 1);
				}

				if (t1.chars.EndsWith("'") || t1.chars.EndsWith("\"")) {
					t1.chars = t1.chars.Substring(0, t1.chars.Length - 1);
				}

				short ix = IntHelper.shortFromObject(Ids.nameToId[t1.chars]);
				// An id of 0 is treated as an unknown property name.
				if (ix == 0) {
					Logger.getLogger().warning("cannot parse inherited property name '" + t1.value + "'");
					ret = new SRToken(TK.NUMBER, eUnits.MPS, "", 12.0f);
				}
				else {
					ObjectWithAttributes container = parser.getContainer();
					if (container == null) {
						Logger.getLogger().warning("cannot parse inherited property name '" + t1.chars + "' - container is null");
						ret = new SRToken(TK.NUMBER, eUnits.MPS, "", 12.0f);
					}
					else {
						// choose the nearest ancestor, other than a line or line set, that has the property
						ObjectWithAttributes ancestor = container;
						// Walks up from the container itself, skipping FOLine and LineSet objects
						// even when they hold the property, and stops at the first other object
						// that has it; if none has it, the loop runs off the top and leaves
						// ancestor null.
						for (; ancestor != null; ancestor = ancestor.getParent()) {
							if (ancestor is FOLine || ancestor is LineSet) {
								continue;
							}

							if (ancestor.hasProperty(ix)) {
								break;
							}
						}

						// the inherited value is taken from the parent of that ancestor
						ObjectWithAttributes parent = container.getParent();
						// With a match, the value comes from the matching ancestor's parent;
						// without one, it comes from the container's parent. If the container
						// itself has the property, both give the container's parent.
						if (ancestor != null) {
							parent = ancestor.getParent();
						}

						if (parent == null) {
							Logger.getLogger().warning("cannot parse inherited property name '" + t1.chars + "' - parent is null");
							ret = new SRToken(TK.NUMBER, eUnits.MPS, "", 12.0f);
						}
						else {
							Property parentProp = parent.get(ix);
							// The parent's property is read in MPS with the parent as evaluation
							// context.
							float pval = parentProp.getMps(parent);
							ret = new SRToken(TK.NUMBER, eUnits.MPS, "", (float)pval);
						}
					}
				}
			}
			ret.group = TokenGroup.operand;
			operands.Push(ret);
		}
	}

	internal class SRFunctionTokenBodyStart : SRFunctionToken {
		public SRFunctionTokenBodyStart() {
			this.group = TokenGroup.prefix;
			this.type = TK.FN_BODY_START;
			this.precedence = 5;
			this.chars = "body-start";
		}

		/// <summary>
		/// Takes no operand and pushes one MPS number: property 225 of the nearest enclosing list
		/// block plus its start indent, or its end indent when traits_rtl is set. For example, an
		/// indent of 10000 and a property 225 value of 24000 give 34000.
		/// </summary>
		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			ObjectWithAttributes owa = parser.getContainer();

			ObjectWithAttributes listBlock = owa;
			// Empty-bodied loop that stops at the container itself if it is an FOListBlock, and
			// otherwise at the nearest ancestor that is one; a null container, or no list block at
			// all, leaves listBlock null and the result 0.
			for (
				; listBlock != null && !(listBlock is FOListBlock);
				listBlock = listBlock.getParent()
			) {
			}

			int bodyIndent = 0;
			int labelSeparation = 0;
			if (listBlock != null) {
				Property prop = listBlock.get((short)225);
				labelSeparation = prop.getMps(listBlock);
				bodyIndent = listBlock.getIndentStartEx();
				if (listBlock.traits_rtl) {
					bodyIndent = listBlock.getIndentEndEx();
				}
			}
			// paddingStart is fixed at 0 and adds nothing to the sum.
			int paddingStart = 0;
			int bodyStart = bodyIndent + paddingStart + labelSeparation;

			SRToken ret = new SRToken(TK.NUMBER, eUnits.MPS, "", bodyStart);
			operands.Push(ret);
		}
	}

	internal class SRFunctionTokenLabelEnd : SRFunctionToken {
		public SRFunctionTokenLabelEnd() {
			this.group = TokenGroup.prefix;
			this.type = TK.FN_LABEL_END;
			this.precedence = 5;
			this.chars = "label-end";
		}

		/// <summary>
		/// Pushes a single MPS number and never pops; a missing container gives 0 after a severe
		/// log.
		/// </summary>
		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			ObjectWithAttributes owa = parser.getContainer();
			if (owa == null) {
				Logger.getLogger().severe("label-end has no container");
				operands.Push(new SRToken(TK.NUMBER, eUnits.MPS, "", 0));
				return;
			}

			// go up to enclosing fo:list-block and determine the distance-between-starts
			// go up further until we find a refarea and then reference the contents.width
			ObjectWithAttributes listBlock = owa;
			ObjectWithAttributes refArea = owa;
			// The climb stops at the first reference area or at the root, and on the way listBlock
			// switches to the first FOListBlock passed. If the container is itself an FOListBlock
			// it is kept; if no list block lies below the reference area, listBlock stays the
			// container, whose properties are then read.
			while (refArea != null && !refArea.isReferenceArea() && refArea.getParent() != null) {
				refArea = refArea.getParent();
				// we want to find the nearest enclosing FOListBlock
				if (! (listBlock is FOListBlock) && refArea is FOListBlock) {
					listBlock = refArea;
				}
			}

			Property dbs = listBlock.get((short)225);
			int indentValue = listBlock.getIndentStartEx();
			if (listBlock.traits_rtl) {
				indentValue = listBlock.getIndentEndEx();
			}
			Property paddingEnd = listBlock.get((short)224);
			int pad = 0;
			// A refArea that is not an AReferenceArea is only logged; its inline dimension is
			// still used below.
			if (refArea is AReferenceArea == false) {
				Logger.getLogger().severe("refarea is not a reference area");
			}
			int reflength = refArea.area_content_inlineProgressionDimension;
			if (reflength <= 0) {
				Logger.getLogger().severe("width of reference area is <= 0");
				// A non-positive width is replaced by 300000 after a severe log, so the
				// subtraction below still yields a number.
				reflength = 300000;
			}
			int distbwbs = dbs.getMps(listBlock);
			int padend = paddingEnd.getMps(listBlock);
			// Width minus property 225 minus the indent, plus the value of property 224; pad is
			// fixed at 0. For example, 300000 - 24000 - 10000 + 2000 = 268000.
			int labEndValue = reflength - distbwbs - indentValue - pad + padend;
			SRToken ret = new SRToken(TK.NUMBER, eUnits.MPS, "", labEndValue);
			operands.Push(ret);
		}
	}


	internal class FunctionFromTableColumn : SRFunctionToken {
		public FunctionFromTableColumn() {
			this.group = TokenGroup.prefix;
			this.type = TK.FN_FROM_TABLE_COLUMN;
			this.precedence = 5;
			this.chars = "from-table-column";
		}

		/// <summary>
		/// Each failure below logs a warning and leaves the default result, the string "auto",
		/// which is then pushed as an operand.
		/// </summary>
		public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if (operands.Count < 1) {
				throw new System.Exception("not enough operands for from-table-column()");
			}

			// currently we assume the element only has one operand
			SRToken t1 = (SRToken)operands.Pop();
			SRToken ret = new SRToken(TK.STRING, eUnits.STRING, "auto", 0f);
			if (t1.chars == null) {
				Logger.getLogger().warning("cannot parse from-table-column '" + t1.chars + "' - parent property name is null");
			}
			else {
				if (t1.chars.StartsWith("'") || t1.chars.StartsWith("\"")) {
					t1.chars = t1.chars.Substring(1, t1.chars.Length - 1);
				}

				if (t1.chars.EndsWith("'") || t1.chars.EndsWith("\"")) {
					t1.chars = t1.chars.Substring(0, t1.chars.Length - 1);
				}

				// Quotes are stripped as in inherited-property-value, and an id of 0 ends the
				// lookup with the default.
				short ix = IntHelper.shortFromObject(Ids.nameToId[t1.chars]);
				if (ix == 0) {
					Logger.getLogger().warning("cannot parse from-table-column  '" + t1.value + "'");
				}
				else {
					ObjectWithAttributes container = parser.getContainer();
					if (container == null) {
						Logger.getLogger().warning("cannot parse from-table-column  '" + t1.chars + "' - container is null");
					}
					else {
						FOTableCell cell = container.getContainingCell();
						if (cell == null) {
							Logger.getLogger().warning("cannot parse from-table-column  '" + t1.chars + "' - cannot find containing cell");
						}
						else {
							// The cell covers an inclusive range of zero-based column numbers; a
							// cell in a single column has low equal to high.
							int cellColumnNumberLowestZeroBased = cell.getColumnNumberLowestZeroBased();
							int cellColumnNumberHighestZeroBased = cell.getColumnNumberHighestZeroBased();

							FOTable table = cell.getContainingTable();
							if (table == null) {
								Logger.getLogger().warning("cannot parse from-table-column  '" + t1.chars + "' - cannot find containing table");
							}
							else {
								GenericList cols = table.getColumns();
								if (cols == null || cols.empty()) {
									Logger.getLogger().warning("cannot parse from-table-column  '" + t1.chars + "' - containing table has no columns");
								}
								else {
									FOTableColumn matchingColumn = null;
									// The first column in list order whose zero-based number lies
									// in the cell's range wins, so for a cell covering columns 1
									// to 2, whichever of those two is listed first is used,
									// whatever its number.
									foreach (FOTableColumn col in cols) {

										int colnumberofcolumn = col.getCorrectColumnNumberZeroBased();

										if (colnumberofcolumn >= cellColumnNumberLowestZeroBased && colnumberofcolumn <= cellColumnNumberHighestZeroBased) {
											matchingColumn = col;
											break;
										}
									}

									if (matchingColumn == null) {
										Logger.getLogger().warning("cannot parse from-table-column  '" + t1.chars + "'" +
											" - cell is column# " + cellColumnNumberLowestZeroBased + "-" + cellColumnNumberHighestZeroBased +
											" cannot find matching column");
									}
									else {
										Property colProp = matchingColumn.get(ix);
										// The column's property is read as a string with the
										// cell's content container as context, not the column.
										ret = new SRToken(TK.STRING, eUnits.STRING, colProp.getString(container), 0);
									}
								}
							}
						}
					}
				}
			}
			ret.group = TokenGroup.operand;
			operands.Push(ret);
		}
	}

}
