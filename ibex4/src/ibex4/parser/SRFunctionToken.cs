/*
 * Supplies the shared base for function tokens in the shift-reduce parser. Subclasses report
 * themselves as functions and override evaluate, which receives the parser and its operand stack.
 * A helper turns a property's new string value into a typed token: units are stripped, the text is
 * parsed as a float, and the property's type picks the token's unit.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using ibex4.constants;
using ibex4.logical;
using ibex4.utils.helpers;
using ibex4.properties;

namespace ibex4.parser
{
    abstract class SRFunctionToken : SRToken
    {
        public SRFunctionToken(eTokenType intype, string text) : base(intype, text) { }
        public SRFunctionToken() { }

        public override bool isFunction()
        {
            return true;
        }

        /// <summary>
        /// Subclasses override this to do their work on the operand stack; the base version throws
        /// an exception naming the concrete subclass.
        /// </summary>
        public virtual void evaluate(ShiftReduceParser parser, Stack operands)
        {
            throw new Exception("no implementation for function " + this.GetType().Name);
        }

        protected SRToken makeTokenFromProperty(Property prop, ObjectWithAttributes container, string newvalue)
        {
            SRToken retval;
            // Without a property there is no type to go by, so the value becomes a STRING token
            // with a numeric value of 0.
            if (prop == null)
            {
                retval = new SRToken(eTokenType.STRING, eUnits.STRING, newvalue, 0f);
            }
            else
            {
                float fvalue = 0f;
                string cleanvalue = "";
                // If unit removal or parsing throws, fvalue stays 0 and the token is still built.
                // Each branch keeps the unstripped newvalue as the token text.
                try
                {
                    cleanvalue = UnitHelper.removeUnits(newvalue);
                    fvalue = Convert.ToSingle(cleanvalue, ByteHelper.NZFormat);
                }
                catch (Exception)
                {
                    // conversion failed, ok
                }
                switch (prop.getType())
                {
                    case ePropertyType.integer:
                    case ePropertyType.number:
                        // Integer and number values are rounded to a whole number, so "2.6" gives
                        // 3; Math.Round's default midpoint rule sends "2.5" to 2.
                        retval = new SRToken(eTokenType.NUMBER, eUnits.SCALAR, newvalue, (float)(int)Math.Round(fvalue, 0));
                        break;
                    
                    case ePropertyType.length_cm:
                        retval = new SRToken(eTokenType.NUMBER, eUnits.CM, newvalue, fvalue);
                        break;

                    case ePropertyType.length_mm:
                        retval = new SRToken(eTokenType.NUMBER, eUnits.MM, newvalue, fvalue);
                        break;

                    case ePropertyType.length_mps:
                        retval = new SRToken(eTokenType.NUMBER, eUnits.MPS, newvalue, fvalue);
                        break;

                    case ePropertyType.length_in:
                        retval = new SRToken(eTokenType.NUMBER, eUnits.IN, newvalue, fvalue);
                        break;

                    case ePropertyType.length_pc:
                        retval = new SRToken(eTokenType.NUMBER, eUnits.PC, newvalue, fvalue);
                        break;

                    case ePropertyType.length_px:
                        retval = new SRToken(eTokenType.NUMBER, eUnits.PX, newvalue, fvalue);
                        break;

                    case ePropertyType.length_em:
                        retval = new SRToken(eTokenType.NUMBER, eUnits.EM, newvalue, fvalue);
                        break;

                    case ePropertyType.length_pt:
                        retval = new SRToken(eTokenType.NUMBER, eUnits.PT, newvalue, fvalue);
                        break;

                    
                    // Any other property type gives a STRING token, but it keeps the parsed float
                    // rather than 0.
                    default: // likely a string
                        retval = new SRToken(eTokenType.STRING, eUnits.STRING, newvalue, fvalue);
                        break;
                }
            }
            return retval;
        }

    }
}
