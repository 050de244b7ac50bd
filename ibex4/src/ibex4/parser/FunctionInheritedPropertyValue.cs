/*
 * Evaluates inherited-property-value(). The quoted property name on top of the stack is resolved
 * to an id, and the value is read in milli-points from an ancestor of the object where that
 * property is found. The search starts at the parser's container, skips FOLine objects, and stops
 * at the first object that reports the property; the value then comes from that object's parent.
 * Every failure logs a warning and pushes a fallback NUMBER of 12 in MPS units. The result is
 * always marked as an operand.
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

namespace ibex4.parser {
internal class FunctionInheritedPropertyValue:SRFunctionToken {
		
	public FunctionInheritedPropertyValue() : base() {
		this.group = TokenGroup.prefix;
		this.type = eTokenType.FN_INHERITED_PROPERTY_VALUE;
		this.precedence = 5;
		this.chars = "inherited-property-value";
	}
	
	
	/// <summary>
	/// follows the XSL2.0 standard: start with the parent object of this property
	/// (not myself) and walk up the tree until you find an ObjectWithAttributes
	/// with property appropriate to my property name
	/// </summary>
    /// <param name="operands">operands is a Stack with SRTokens</param>
	public override void evaluate(ShiftReduceParser parser, Stack operands) {
			// Unlike from-table-column(), this function requires an argument, so an empty stack
			// throws instead of falling back.
			if(operands.Count<1) {
					throw new Exception("not enough operands for inherited-property-value()");
				}
            SRToken arg1 = (SRToken)operands.Pop();
            SRToken result = null;
			if(arg1.chars==null) {
					Logger.getLogger().warning("cannot parse inherited property name '"
							 + arg1.chars + "' - parent property name is null");
					result = new SRToken(eTokenType.NUMBER, eUnits.MPS,
							"", ((float)12));
				} else {
					// Quote stripping works as in from-table-column(): at most one quote is
					// removed from each end.
					if(arg1.chars.StartsWith("'") || arg1.chars.StartsWith("\"")) {
							arg1.chars = arg1.chars.Substring(1, (arg1.chars.Length - 1));
						}
					if(arg1.chars.EndsWith("'") || arg1.chars.EndsWith("\"")) {
							arg1.chars = arg1.chars.Substring(0, ((arg1.chars.Length - 1)));
						}
					short propid = IntHelper.shortFromObject(Ids.nameToId
                        [arg1.chars]);
					if(propid==0) {
							Logger.getLogger().warning("cannot parse inherited property name '"
								 + arg1.chars + "'");
							result = new SRToken(eTokenType.NUMBER,
								eUnits.MPS, "", ((float)12));
						} else {
							ObjectWithAttributes container = parser.getContainer();
							if(container==null) {
									Logger.getLogger().warning("cannot parse inherited property name '"
											 + arg1.chars + "' - container is null");
									result = new SRToken(eTokenType.NUMBER,
										eUnits.MPS, "", ((float)12));
								} else {
									// The walk starts at the container itself and passes over
									// FOLine objects without asking them for the property.
									ObjectWithAttributes asking=container;
									while(asking !=null) {
											if(asking is FOLine) {
													asking = asking.getParent();
												} else {
													if(asking.getHasProperty(propid)) {
															break;
														}
													asking = asking.getParent();
												}
										}
									// checked getHasProperty
									ObjectWithAttributes parnt = container.getParent();
									if(asking!=null) {
											// if the container has the property, then use 
											// the parent responder too, so the correct context
											// is used
											parnt = asking.getParent();
										}
									if(parnt==null) {
											Logger.getLogger().warning("cannot parse inherited property name '"
												 + arg1.chars + "' - parent is null");
											result = new SRToken(eTokenType.NUMBER,
												eUnits.MPS, "", ((float)12));
										} else {
											Property prop = parnt.get(propid);
											// getMps is given the same object the property was
											// read from as its context.
											float mps = prop.getMps(parnt);
											result = new SRToken(eTokenType.NUMBER, eUnits.MPS, "", mps);
										}
								}
						}
				}
			result.group = TokenGroup.operand;
			operands.Push(result);
		}
}

}
