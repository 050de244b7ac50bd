using System;

namespace ibex4.logical;

/**
 * In XSL-FO class is an attribute of FOs, itself constructed from other base properties. This
 * enumeration contains the supported values of the class attribute. The implementation of
 * class depends upon pseudovalued attributes.
 */


internal abstract class XSLClass {
	/// <summary>
	/// String values accepted for the class attribute.
	/// </summary>
	public static String UNDEFINED = "undefined";
	public static String XSL_BEFORE_FLOAT = "xsl-before-float";
}
