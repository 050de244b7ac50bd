using System;
using xslfo.renderer;
using xslfo.constants;
using xslfo.exceptions;
using xslfo.utils;
using xslfo.regex;

namespace xslfo.properties.bases
{
	/// <summary>
	/// <property name="line-height">
	/// <p>
	///   This property specifies the nominal height of line boxes within flow
	///   content. The element
	///   (for which  the "line-height"  property is specified) determines the nominal
	///   height of line boxes. Any valid property values are assigned to the minimum,
	///   optimum and maximum line height components. Percentage values are calculated
	///   with respect to the parent object's font-size. Operands and results of calc
	///   expressions are subject to the constraints established by the minimum
	///   and maximum values.
	/// </p>
	/// <p>
	///   For a line box, the height of its content area  (as used for the calculations
	///   of values such as auto for the "height" property  of Reference Areas)  is
	///   the line-height:optimum.
	/// </p>
	/// <p>
	///   The resolved values of the minimum, optimum, and maximum components are used
	///   only when the following conditions apply:
	/// </p>
	/// <ul>
	/// <li>hyphenate:false</li>
	/// <li>last-line-end-indent:0</li>
	/// <li>text-align: justify | justified | inside | outside</li>
	/// <li>text-align-last: justify | justified</li>
	/// </ul>
	/// <p>
	///   Block progression dimension determination   takes into account the minimum
	///   height of line boxes in its allocation of extra space.
	/// </p>
	/// <p>
	///   Formal syntax: normal | <dimension> | <number> | <percentage>
	///   [ mpc ]{0,2}. (Not all possible combinations are  valid).
	/// </p>
	///
	/// </property>
	/// </summary>
	internal abstract class HandCodedLineHeightProperty : xslfo.properties.compound.Space
	{
		public HandCodedLineHeightProperty(RenderingContext rc, ePercentRefersTo refers) : base(rc, refers)
		{}

		public override void setSpecified(RenderingContext rc, string s) 
		{
			// Records the text exactly as written, before a plain number gets its "em" suffix.
			setSpecifiedInBaseOnly(s);
			// The match is exact and case-sensitive, so "Normal" takes the other branch.
			if ("normal".Equals(s)) 
			{
				Property p = getOptimum();
				// Without a rendering context, "normal" leaves all three components unset.
				if(rc != null)
				{
					DocumentUserAgent ua = rc.getUserAgent();
					// Minimum, optimum and maximum all take the user agent's normal line height.
					p.setSpecified(rc, ua.LineHeightNormal);
					getMaximum().setSpecified(rc, ua.LineHeightNormal);
					getMimimum().setSpecified(rc, ua.LineHeightNormal);
				}
			} 
			else 
			{
				// Matches "2", "-1.5", "3." and ".5", but not "+2" or "1e3".
				RegexWrapper isPlainNumber = RegexFactory.make("^(-?\\d+(\\.\\d*)?|\\.\\d+)$");
				if (isPlainNumber.IsMatch(s)) 
				{
					// For example, "1.2" becomes "1.2em", which is 1.2 times the font size.
					s = s + "em";		// plain numbers get "em" terminator
				}
				base.setSpecified(rc, s);
			}
			return;
		}
	}
}
