/*
 * Base class for every parser operator and function token. It adds a classification and a
 * precedence to Token and gives evaluate a default that throws. Its makeTokenFromProperty helper
 * lets subclasses turn a property's specified text into an operand token. The units come from the
 * property's type or, failing that, from the suffix of the text.
 */
using System;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.utils.helpers;

namespace ibex4.parser2
{

	using Length = ibex4.properties.bases.Length;

	abstract class Operator : Token
	{
		public eOperatrClassifictn classification;
		public int precedence;

	   	public Operator( eTokenType intype, eOperatrClassifictn classif, int aprecedence, string text) : base( intype, text  )
		{
			this.classification = classif;
			this.precedence = aprecedence;
		}

		/// <summary>
		/// This default is kept by tokens the parser never reduces. Any subclass that does get
		/// evaluated must override it, or the call throws with the class name, e.g. "no
		/// implementation for function Operator_Mod".
		/// </summary>
		public virtual void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
			throw new Exception("no implementation for function " + this.GetType().Name);
		}
		
        /// <summary>
        /// Make a token from a property and container,
        ///
        /// a convenience method for sub classes of type Function that make operands from property names.
        ///
        /// It encapsulates logic to decide what type of property to make, and how to get property values.
        /// </summary>
        /// <param name="prop"> </param>
        /// <param name="container"> </param>
        protected Token makeTokenFromProperty(Property prop, ObjectWithAttributes container, string newvalue)
		{
			Token token = null;
			// With no property there is no type to go by, so the text becomes a STRING token with
			// value 0.
			if (prop == null)
			{
				token = new Token( eTokenType.STRING, eUnits.STRING, newvalue, 0);
			}
			else
			{
				float val = 0;
	            string v = "";
	            // "auto" is read as zero points, so it gives a 0 value and, for a Length-like
	            // property with no fixed type, PT units.
	            if( "auto".Equals( newvalue ))
	            {
	            	val = 0;
	            	newvalue = "0pt";
	            }
				// A failure while removing units or converting is swallowed and leaves val at 0,
				// so text that cannot be read yields a 0 value instead of an exception.
				try
				{
					v = UnitHelper.removeUnits(newvalue);
					if (prop is StringProperty)
					{
						val = 0; // v will hold the string value
					}
					else
					{
						val = Convert.ToSingle(v, ByteHelper.NZFormat);
					}
				}
				catch (Exception)
				{						
				}				
				switch (prop.getType())
				{
					case ePropertyType.integer: 
					case ePropertyType.number:
						// Integer and number properties are rounded half-to-even, e.g. 2.5 gives 2
						// and 3.5 gives 4.
						token = new Token( eTokenType.NUMBER, eUnits.SCALAR, newvalue, (int)Math.Round(val, 0) ); 
						break;
					case ePropertyType.length_cm: 
						token = new Token( eTokenType.NUMBER, eUnits.CM, newvalue, val ); 
						break;
					case ePropertyType.length_mm: 
						token = new Token( eTokenType.NUMBER, eUnits.MM, newvalue, val ); 
						break;
					case ePropertyType.length_mps: 
						token = new Token( eTokenType.NUMBER, eUnits.MPS, newvalue, val ); 
						break;
					case ePropertyType.length_in: 
						token = new Token( eTokenType.NUMBER, eUnits.IN, newvalue, val ); 
						break;
					case ePropertyType.length_pc: 
						token = new Token( eTokenType.NUMBER, eUnits.PC, newvalue, val ); 
						break;
		   			case ePropertyType.length_px:
						token = new Token( eTokenType.NUMBER, eUnits.PX, newvalue, val ); 
						break;
					case ePropertyType.length_em: 
						token = new Token( eTokenType.NUMBER, eUnits.EM, newvalue, val ); 
						break;
					case ePropertyType.length_pt: 
						token = new Token( eTokenType.NUMBER, eUnits.PT, newvalue, val ); 
						break;	
				}
				// Types not listed above come here. Length and LengthPercentage properties take
				// their units from the text's suffix, and anything else becomes a STRING token
				// that still carries val. Example: "2.5cm" gives a CM token with value 2.5 and
				// text "cm". An unlisted suffix falls back to PT with the whole text.
				if( null == token )
				{
	                if( prop is Length || prop is LengthPercentage )
	                {
						if( newvalue != null )
						{
			                // Text shorter than two characters is kept whole. Note that
			                // chars here holds only the two suffix letters, not the whole value.
			                string units = newvalue.Length >= 2 ? newvalue.Substring(newvalue.Length-2) : newvalue;
			                if (newvalue.EndsWith("pt"))
			                {
			                    token = new Token( eTokenType.NUMBER, eUnits.PT, units, val ); 
			                }
			                else if (newvalue.EndsWith("cm")) 
			                {
			                    token = new Token( eTokenType.NUMBER, eUnits.CM, units, val ); 
			                }
			                else if (newvalue.EndsWith("mm")) 
			                {
			                    token = new Token( eTokenType.NUMBER, eUnits.MM, units, val ); 
			                }
			                else if (newvalue.EndsWith("in")) 
			                {
			                    token = new Token( eTokenType.NUMBER, eUnits.IN, units, val ); 
			                }
			                else if (newvalue.EndsWith("pc"))
			                {
			                    token = new Token( eTokenType.NUMBER, eUnits.PC, units, val ); 
			                }
			                else if (newvalue.EndsWith("px"))
			                {
			                    token = new Token( eTokenType.NUMBER, eUnits.PX, units, val ); 
			                }
			                else if (newvalue.EndsWith("em"))
			                {
			                		token = new Token( eTokenType.NUMBER, eUnits.EM, units, val );
			                }
			                else
			                {
			                    token = new Token( eTokenType.NUMBER, eUnits.PT, newvalue, val ); 
			                }
						}
						else
						{
		                    token = new Token( eTokenType.NUMBER, eUnits.PT, newvalue, val ); 
						}
	                }
	                else
	                {
	                    token = new Token( eTokenType.STRING, eUnits.STRING, newvalue, val ); 
	                }
	            }
			}
			return token;
		}	
	}
}
