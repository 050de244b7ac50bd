/*
 * Represents one unit of a property expression (its type, source text, float value and units) and
 * builds tokens from raw strings. make classifies a string in a fixed order: unit-suffixed
 * numbers, percentages, plain numbers, em lengths, signs, brackets and comma, function names
 * (which become Operator subclasses), and finally keywords or unknown text. Along the way it uses
 * the parser's state, the property being parsed and the current container, and it may peek ahead
 * and restore the parser offset. convertUnitsTo rescales a value to another unit, parsing
 * STRING-unit tokens first.
 */
using System;

using ibex4.exceptions;
using ibex4.utils.helpers;
using ibex4.properties;
using ibex4.properties.bases;
using ibex4.logical;
using ibex4.regularex;
using ibex4.logging;
using ibex4.constants;

namespace ibex4.parser2
{
	/// <summary>
	/// Token.
	/// </summary>
	class Token
	{
	    /// <summary>
	    /// Accepts an optional minus and digits with an optional fraction, or a bare leading-dot
	    /// fraction. "12", "-3.5", "12." and ".5" match, while "+1", "-.5" and "1e3" do not.
	    /// </summary>
	    private static RegexWrapper _reNumbers = new RegexWrapper(@"^(-?\d+(\.\d*)?|\.\d+)$");

        /// <summary>
        /// true if this token counts as an expression, and thus can be the operand to something else,
        /// particularly to a prefix operator
        /// </summary>
	    public bool is_operand;

        public eTokenType type;

		public string chars;

		public float value;
        public eUnits units;

		public Token() 
		{
		}

	    public Token(eTokenType atype)
		{
			this.type = atype;
		}

	    public Token( eTokenType t, string str ) 
		{ 
			this.type = t; 
			this.chars = str;
		}

		public Token( eTokenType t, eUnits u, string str ) 
		{ 
			this.type = t; 
			this.chars = str;
			this.units = u;
		}

        public Token(eTokenType t, eUnits u, string str, float mps) 
		{ 
			this.type = t; 
            this.units = u;
			this.chars = str;
			this.value = mps;
		}

	    /// <summary>
	    /// The text is trimmed, lower-cased and read with ByteHelper.NZFormat. Null gives 0, and
	    /// text that does not convert is logged as a warning and also gives 0.
	    /// </summary>
	    public static float parseToFloat(string source)
		{
			if (source==null)
				return 0;
			source = source.Trim().ToLower();
			double d = 0;
			try 
			{
				d = Convert.ToDouble(source, ByteHelper.NZFormat);
			} 
			catch ( Exception e)
			{
				Logger.getLogger().warning("error converting '" + source + "' to double value", e );
			}
			return (float)d;
		}

	    /// <summary>
	    /// Empty text becomes 0 MPS. Otherwise the text is tested against each unit suffix, and
	    /// text with no known suffix keeps STRING units, which convertUnitsTo then rejects.
	    /// </summary>
	    private void convertFromString()
	    {
	        if (units != eUnits.STRING)
	            return;
            if (StringHelper.empty(chars))
            {
                units = eUnits.MPS;
                value = 0;
                return;
            }
			// Every known suffix is tried in turn. Only the one the text ends with changes
			// anything, and it sets units to the unit that suffix names.
			removeUnitsAndSetValue("em");
			removeUnitsAndSetValue("cm");
			removeUnitsAndSetValue("in");
			removeUnitsAndSetValue("mm");
			removeUnitsAndSetValue("pc");
			removeUnitsAndSetValue("pt");
			removeUnitsAndSetValue("px");
		}

		
		/// <summary>
		/// The suffix is cut from chars before the number is read, so if the conversion fails,
		/// chars stays shortened while value and units keep their old values. On success, units is
		/// the suffix parsed as an eUnits name ignoring case, e.g. "12pt" gives value 12 in PT.
		/// </summary>
		private void removeUnitsAndSetValue(string ending) 
		{
			if (chars.EndsWith(ending))
			{
				try 
				{
					chars = chars.Substring(0, chars.Length - ending.Length);
					value = Convert.ToSingle(chars, ByteHelper.NZFormat);
					units = (eUnits)Enum.Parse(typeof(eUnits), ending, true);
				}
				catch (Exception)
				{
		        }
			}
        }

    
		/// <summary>
		/// Works in two stages: MM is first turned into CM, and PC, IN and MPS into PT (1000 MPS
		/// per point here); then the CM or PT value is scaled to dest. Example: 2in becomes 144 pt,
		/// and converting to MPS gives 144000. Sources such as PX, EM or SCALAR throw
		/// IbexException, as does a target its branch lacks, such as PX from a PT-based value.
		/// </summary>
		public void convertUnitsTo( eUnits dest )
		{
		    if (units == eUnits.STRING)
		        convertFromString();
		
		    switch (units)
			{
				case eUnits.MM:
					value /= 10f;
					units = eUnits.CM;
					break;
				case eUnits.PC:
					value *= 12f;
					units = eUnits.PT;
					break;
				case eUnits.IN:
					value *= 72f;
					units = eUnits.PT;
					break;
				case eUnits.MPS:
					value *= 0.001f;
					units = eUnits.PT;
					break;
			}
			switch (units)
			{
				case eUnits.CM:
					switch( dest )
					{
						case eUnits.CM:
							break;
						case eUnits.IN:
							value /= 2.54F;
							break;
						case eUnits.MPS:
							value *= 28344.67F;
							break;
						case eUnits.PX:
							// One px is 0.75 pt (as Property.getMps reads it), so one cm is about 37.795 px.
							value *= 37.795277F;
							break;
						case eUnits.PT:
							value *= 28.34467F;
							break;
						case eUnits.MM:
							value *= 10.0F;
							break;
						case eUnits.PC:
							value *= 2.3620558F;
							break;
						default:
							throw new IbexException( "Cannot convert units" );
					}
					break;
				case eUnits.PT:
					switch( dest )
					{
						case eUnits.PT:
							break;
						case eUnits.IN:
							value *= 13.888889E-3F;
							break;
						case eUnits.MPS:
							value *= 1000F;
							break;
						case eUnits.CM:
							value *= 35.277776E-3F;
							break;
						case eUnits.MM:
							value *= .35277778F;
							break;
						case eUnits.PC:
							value *= 83.333336E-3F;
							break;
						default:
							throw new IbexException( "Cannot convert units" );
					}
					break;
				default:
					throw new IbexException( "Cannot convert units" );
			}
			// units is set to dest only after scaling succeeds. A throw above can leave the
			// first-stage units (CM or PT) and their rescaled value in place.
			units = dest;
		}	

        /// <summary>
        /// Peeks ahead to tell "name()" from "name(arg)". The first token read is taken to be the
        /// opening bracket and the second is checked for a closing bracket. The offset is then
        /// restored so that parsing reads the same tokens again.
        /// </summary>
        private static bool getArgCountIsZero( ShiftReduceParser parser, eStates state )
        {
            int offset = parser.getOffset();
            parser.getNextToken( state ); // "("
            Token t = parser.getNextToken( state );
            parser.restoreOffset( offset );
            if( t is CloseBracketToken )
                return true;
            return false;
        }
    
    	public static Token make( ShiftReduceParser parser, eStates state, String str )
		{
			// Suffix tests run before the plain-number test, so "2cm" becomes 2 in CM and keeps
			// "2cm" as its text.
			if (str.EndsWith("cm"))
            {
				return new Token( eTokenType.NUMBER, eUnits.CM, str, parseToFloat(str.Substring(0, str.Length - "cm".Length)));
            }
			if (str.EndsWith("mm"))
            {
				return new Token( eTokenType.NUMBER, eUnits.MM, str, parseToFloat(str.Substring(0, str.Length - "mm".Length)));
            }
            if (str.EndsWith("px"))
            {
                return new Token( eTokenType.NUMBER, eUnits.PX, str, parseToFloat(str.Substring(0, str.Length - "px".Length)));
            }
            // For pt and in, the rest must also match _reNumbers, so words such as "script" or
            // "margin" are not read as lengths.
            if (str.EndsWith ("pt") && _reNumbers.getIsMatch(str.Substring(0, str.Length - "pt".Length)))
            {
                return new Token( eTokenType.NUMBER, eUnits.PT, str, parseToFloat(str.Substring(0, str.Length - "pt".Length)));
            }
            // "min" is matched before the in-suffix test, while "max" and the other function names
            // are matched only after the number and operator cases.
            if ("min".Equals(str))
            {
                return new Function_Min();
            }
		    
			if (str.EndsWith ("in") && _reNumbers.getIsMatch(str.Substring(0, str.Length - "in".Length)))
            {
                return new Token( eTokenType.NUMBER, eUnits.IN, str, parseToFloat(str.Substring(0, str.Length - "in".Length)));
            }
			if (str.EndsWith("pc"))
            {
                return new Token( eTokenType.NUMBER, eUnits.PC, str, parseToFloat(str.Substring(0, str.Length - "pc".Length)));
            }
            // A percentage is resolved at once against the length the property being parsed takes
            // percentages of, in that length's units, and truncated to an int. Example: "50%" of
            // 300000 gives 150000. The stored text drops the percent sign.
            if (str.EndsWith("%"))
            {
                Property prop = parser.getPropertyBeingParsed();
                ObjectWithAttributes owa = parser.getContainer();

			    Len percentageOfTheLengthMPS = prop.getPercentageOf( owa );
				
                str = str.Substring(0, str.Length - 1);
				float result = ( parseToFloat(str) * percentageOfTheLengthMPS.value ) /  100;

                return new Token( eTokenType.NUMBER, percentageOfTheLengthMPS.units, str, (int)result);
            }
            // Text with a dot is read as a float and other numbers as an Int32, so "3" and "3.0"
            // both give 3. An integer outside the Int32 range makes Convert.ToInt32 throw
            // OverflowException.
            if (_reNumbers.getIsMatch(str))
            {
                    if (str.IndexOf(".") > -1)
                    {
                        return new Token(eTokenType.NUMBER, eUnits.SCALAR, str, Convert.ToSingle(str, ByteHelper.NZFormat));
                    }
                    else
                    {
                        return new Token(eTokenType.NUMBER, eUnits.SCALAR, str, (float) Convert.ToInt32(str, ByteHelper.NZFormat));
                    }
            }
            // legacy property units "1em" etc
            if (str.EndsWith("em"))
            {
            	float fontsize =0;
                Property prop =parser.getPropertyBeingParsed();
                ObjectWithAttributes owa=null;
                // The font size is read from property 66 of the container, or of its parent when
                // the property being parsed is the one named Ids.names[66]. In that case the
                // container's own value of that property is not the one read.
                if (Ids.names[66].Equals(prop.getName()))
                {
                	owa = parser.getContainer().getParent();
                } else
                {
                	owa = parser.getContainer();
                }
				fontsize = owa.get((short)66).getPts(owa);
                // A zero font size is reported as severe, and a 0 pt token keeping the full text
                // is returned.
                if (fontsize == 0)
                {
                	Logger.getLogger().severe( "Cannot evaluate '" + str + "' because attribute evaluation context font size is zero");
                	return new Token( eTokenType.NUMBER, eUnits.PT, str, 0f );
                }
                // From here on, str holds only the number, so the returned token's text is e.g.
                // "1.5" rather than "1.5em".
                str = str.Substring(0, str.Length - 2);

				// Example: "1.5em" with a 12 pt context gives 18 pt. The fraction is kept, so
				// 1.25em at 10 pt gives 12.5 pt.
				float result = parseToFloat(str) * fontsize;

                return new Token( eTokenType.NUMBER, eUnits.PT, str, result);
            }
            
            if ("-".Equals(str))
            {
                // A sign read in the pre_operand state becomes the prefix operator; in any other
                // state it becomes the infix one.
                if( state == eStates.pre_operand )
                    return new Operator_UnaryMinus();

                return new Operator_BinaryMinus();
            }
            if ("+".Equals(str))
            {
                if( state == eStates.pre_operand )
                    return new Operator_UnaryPlus();

                return new Operator_BinaryPlus();
            }
            if ("*".Equals(str))
            {
                return new Operator_Times();
            }
            if ("div".Equals(str))
            {
                return new Operator_Divide();
            }
            if ("/".Equals(str))
            {
                return new Operator_Divide();
            }
            if ("(".Equals(str))
            {
                return new OpenBracketToken();
            }
            if (")".Equals(str))
            {
                return new CloseBracketToken();
            }
            if (",".Equals(str))
            {
                return new CommaToken();
            }

            // Each of these four functions maps to two classes, one for the empty argument list
            // and one for a single argument, chosen by peeking ahead.
            if( "inherited-property-value".Equals(str))
            {
                if( getArgCountIsZero( parser, state ) )
                    return new Function_InheritedPropertyValue_NoArgs();
                else
                    return new Function_InheritedPropertyValue_OneArg();
            }
            
            if (@"from-table-column".Equals(str))
            {
                if( getArgCountIsZero( parser, state ) )
                    return new Function_FromTableColumn_NoArgs();
                else
                    return new Function_FromTableColumn_OneArg();
            }
            
            if ("max".Equals(str))
                return new Function_Max();
            
            if ("round".Equals(str))
                return new Function_Round();
            
            if ("label-end".Equals(str))
                return new Function_LabelEnd();
            
            if ("body-start".Equals(str))
                return new Function_BodyStart();
            
            if ("abs".Equals(str))
                return new Function_Abs();
            
            if ("floor".Equals(str))
                return new Function_Floor();
            
            if ("ceiling".Equals(str))
                return new Function_Ceiling();
            
            if ("folio-even".Equals(str))
                return new Function_FolioEven();
            
            if ("folio-odd".Equals(str))
                return new Function_FolioOdd();
                        
            if ("available".Equals(str))
                return new Function_Available();
            
        	if( "from-parent".Equals( str ))
        	{
        		if( getArgCountIsZero( parser, state ))
                    return new Function_FromParent_NoArgs();
                else
                    return new Function_FromParent_OneArg();
        	}
        	
        	if ( "from-nearest-specified-value".Equals( str )) 
            {
                if( getArgCountIsZero( parser, state ) )
                    return new Function_FromNearestSpecifiedValue_NoArgs();
                else
                    return new Function_FromNearestSpecifiedValue_OneArg();
            }

            // this is a last desperate bid to avoid misinterpreting keywords as font families
            if (Ids.nameToId.getObject(str) != null)
            {
                return new Token(eTokenType.STRING, str);
            }

            // Many font family names are given in quotes so that spaces are permissible.
            // therefore, if it's quoted, we should handle it as a string
            // this is a generic solution to handle all cases that have not
            // been predicted to date (2005-04-04)
            if (str.Length > 2 && str.StartsWith("'") && str.EndsWith("'"))
            {
                str = str.Substring(1, str.Length - 2);
            }

            if (Ids.nameToId.getObject(str) != null)
            {
                return new Token(eTokenType.STRING, str);
            }
            // Anything still unmatched becomes an UNKNOWN token carrying its text, with any
            // surrounding quotes already removed.
            return new Token( eTokenType.UNKNOWN, str );
        }
	}	
}
