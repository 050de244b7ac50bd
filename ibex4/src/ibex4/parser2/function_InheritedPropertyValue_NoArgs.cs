using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils.helpers;
using System;
namespace ibex4.parser2
{
    /// <summary>
    /// Evaluates inherited-property-value() by popping the property name and pushing a numeric MPS
    /// token taken from an ancestor's value of that property.
    /// </summary>
    internal class Function_InheritedPropertyValue_NoArgs : Operator
    {
        public Function_InheritedPropertyValue_NoArgs()
            : base(eTokenType.FN, eOperatrClassifictn.prefix, 21, "inherited-property-value")
        {
        }
        public override void evaluate(ShiftReduceParser parser, OperandStack operands)
        {
            if (operands.size() < 1)
            {
                throw new Exception("not enough operands for inherited-property-value()");
            }
            // The name operand is consumed even when evaluation falls back, so the stack always
            // ends with exactly one pushed result.
            Token pname = operands.pop();
            Token ret = null;
            if (pname.chars == null)
            {
                Logger.getLogger().warning("cannot parse inherited property name '" + pname.chars + "' - parent property name is null");
                // Every failure path pushes the value 12 in MPS instead of throwing, so a bad
                // expression degrades to a default rather than aborting layout.
                ret = new Token(eTokenType.NUMBER, eUnits.MPS, "", 12);
            }
            else
            {
                //could be quoted
                if (pname.chars.StartsWith("'")
                    || pname.chars.StartsWith("\""))
                {
                    // Strips at most one leading quote; the closing quote is handled separately,
                    // so 'text-align' becomes text-align.
                    pname.chars = pname.chars.Substring(1, pname.chars.Length - 1);
                }
                if (pname.chars.EndsWith("'")
                    || pname.chars.EndsWith("\""))
                {
                    pname.chars = pname.chars.Substring(0, pname.chars.Length - 1);
                }
                // A name missing from Ids.nameToId is expected to convert to 0, which the next
                // check treats as unknown.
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
                        // Walks up until an ancestor that is not a line has the property set; if
                        // none does, withProperty ends up null.
                        while (withProperty != null)
                        {
                            //we want the lines containing the FOP, not the FOP
                            //(because you can nest anything inside ffs)
                            //so, if thisStr is a line and we're looking to test a block
                            // we need to test the blocks, so get the parent of the line
                            if (withProperty is FOLine)
                            {
                                // Lines are skipped without testing, so a property on the line
                                // itself is never the match.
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
                            // The value is read from the parent of the matching object, not from
                            // the match itself; with no match the container's parent is used.
                            lookupObj = withProperty.getParent();
                        }
                        //at this point lookupObj is the block of a line, not the line itself
                        //because nobody ever wants to see inheritable-property-val(margins-top) if tests true
                        //for stuff on the parent line, because that's "this" line
                        if (lookupObj == null)
                        {
                            Logger.getLogger().warning("cannot parse inherited property name '" + pname.chars + "' - parent is null");
                            ret = new Token(eTokenType.NUMBER, eUnits.MPS, "", 12);
                        }
                        else
                        {
                            Property parentId = lookupObj.get(enumId);
                            // Only numeric values survive; non-length properties are reduced to
                            // whatever getMps returns.
                            float parentMps = parentId.getMps(lookupObj);
                            ret = new Token(eTokenType.NUMBER, eUnits.MPS, "", parentMps);
                        }
                    }
                }
            }
            // Every branch assigns ret, so it is never null here.
            ret.is_operand = true;
            operands.push(ret);
        }
    }
}
