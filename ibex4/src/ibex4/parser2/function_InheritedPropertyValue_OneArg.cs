using ibex4.color;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.bases;
using ibex4.renderer;
using ibex4.utils.helpers;
using System;
namespace ibex4.parser2
{
    /// <summary>
    /// Same lookup as the no-argument form, but colour properties come back as a COLOR string token
    /// instead of an MPS number.
    /// </summary>
    internal class Function_InheritedPropertyValue_OneArg : Operator
    {
        public Function_InheritedPropertyValue_OneArg()
            : base(eTokenType.FN, eOperatrClassifictn.prefix, 21, "inherited-property-value")
        {
        }
        public override void evaluate(ShiftReduceParser parser, OperandStack operands)
        {
            if (operands.size() < 1)
            {
                throw new Exception("not enough operands for inherited-property-value(NCName)");
            }
            // The name operand is removed before any check, so each path pushes exactly one
            // replacement token.
            Token pname = operands.pop();
            Token ret = null;
            if (pname.chars == null)
            {
                Logger.getLogger().warning("cannot parse inherited property name '" + pname.chars + "' - parent property name is null");
                // Fallback is 12 in MPS, matching the no-argument form, so a bad name gives the
                // same result either way.
                ret = new Token(eTokenType.NUMBER, eUnits.MPS, "", 12);
            }
            else
            {
                //could be quoted
                if (pname.chars.StartsWith("'")
                    || pname.chars.StartsWith("\""))
                {
                    // Removes one leading quote only; the matching trailing quote is removed
                    // below, so "color" becomes color.
                    pname.chars = pname.chars.Substring(1, pname.chars.Length - 1);
                }
                if (pname.chars.EndsWith("'")
                    || pname.chars.EndsWith("\""))
                {
                    pname.chars = pname.chars.Substring(0, pname.chars.Length - 1);
                }
                // Unknown names are expected to come back as 0 and take the warning path below.
                short enumId = IntHelper.shortFromObject(Ids.nameToId[pname.chars]);
                if (enumId == 0)
                {
                    Logger.getLogger().warning("cannot parse inherited property name '" + pname.value + "'");
                    ret = new Token(eTokenType.NUMBER, eUnits.MPS, "", 12);
                }
                else
                {
                    ObjectWithAttributes owa = parser.getContainer();
                    if (owa == null)
                    {
                        Logger.getLogger().warning("cannot parse inherited property name '" + pname.chars + "' - container is null");
                        ret = new Token(eTokenType.NUMBER, eUnits.MPS, "", 12);
                    }
                    else
                    {
                        //keep going up the excessively deep inheritance hierarchy for which XSL ids so renowned
                        // until we find one with the named property
                        //the idea is that we can reference stuff like
                        // 		    <p
                        //				text-align="inherited-property-value(text-align)"
                        //until we find one with text-align as a valid power
                        ObjectWithAttributes withProperty = owa;
                        // Climbs past lines until an object that has the property is found; if
                        // none has it, withProperty is null afterwards.
                        while (withProperty != null)
                        {
                            //we want the lines containing the FOP, not the FOP
                            //(because you can nest anything inside ffs)
                            //so, if thisStr is a line and we're looking to test a block
                            // we need to test the blocks, so get the parent of the line
                            if (withProperty is FOLine)
                            {
                                withProperty = withProperty.getParent();
                            }
                            else
                                if (withProperty.getHasProperty(enumId))
                                {
                                    break;
                                }
                                else
                                {
                                    //have this, but it doesnt have the property value name, so move up
                                    withProperty = withProperty.getParent();
                                }
                        }
                        //if we've moved up ok, then because "this" is normally a line
                        //and we refer to values on ffs, we need to get _this' parent
                        ObjectWithAttributes lookupObj = owa.getParent();
                        //only use this if we've managed to find it
                        if (withProperty != null)
                        {
                            // The parent of the match is consulted, so the matching object's own
                            // value is not used; with no match the container's parent is used.
                            lookupObj = withProperty.getParent();
                        }
                        //at this point lookupObj is the block of a line, not the line itself
                        //because nobody ever wants to see inheritable-property-val(margins-top) if tests true
                        //for stuff on the parent line, because that's "this" line
                        if (lookupObj == null)
                        {
                            Logger.getLogger().warning("cannot parse inherited property name '" + pname.chars + "' - parent is null");
                            // With nowhere to look, the default depends on the property being
                            // parsed: colour properties get black so the result stays a valid
                            // colour, and everything else gets 12 in MPS.
                            Property prop = parser.getPropertyBeingParsed();
                            if (prop != null
                                && prop is ColorInherit)
                            {
                                ret = new Token(eTokenType.STRING, eUnits.COLOR, "black");
                            }
                            else
                            {
                                ret = new Token(eTokenType.NUMBER, eUnits.MPS, "", 12);
                            }
                        }
                        else
                        {
                            Property parentId = lookupObj.get(enumId);
                            // The branch is chosen by the type of the ancestor's property, so a
                            // colour is passed on as its specified text rather than converted to
                            // MPS.
                            if (parentId is ColorInherit)
                            {
                                String val = parentId.getSpecifiedWithUnits();
                                ret = new Token(eTokenType.STRING, eUnits.COLOR, val);
                            }
                            else
                            {
                                float parentMps = parentId.getMps(lookupObj);
                                ret = new Token(eTokenType.NUMBER, eUnits.MPS, "", parentMps);
                            }
                        }
                    }
                }
            }
            // Every branch above sets ret before this point.
            ret.is_operand = true;
            operands.push(ret);
        }
    }
}
