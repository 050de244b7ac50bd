/*
 * Translates a page-break keyword into a break value and a keep value. The two are written to the
 * attribute ids given to the constructor, both at the constructor's precision level. Subclasses
 * only choose those ids and that level.
 */
using System;
using xslfo.logical;
using torbera.logging;
using xslfo;
using xslfo.renderer;
using xslfo.constants;

namespace xslfo.properties.shorthand
{
	internal abstract class PageBreakExpanderProperty:ShortHandPropertyExpander
	{
		public PageBreakExpanderProperty(short breakId, short keepId, short precisionLevel)
		{
			_breakProperty = breakId;
			_keepProperty = keepId;
			_precisionLevel = precisionLevel;
		}
		
		/// <summary>
		/// Matching is exact and case-sensitive. "auto" gives break "auto" with keep "auto",
		/// "always" gives break "page" with keep "auto", and "avoid" gives break "auto" with keep
		/// "always". "left" and "right" give "even-page" and "odd-page". Any other string,
		/// including " auto" with a leading space, writes nothing and logs a warning.
		/// </summary>
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, System.String s)
		{
			if ("auto".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, _breakProperty, "auto", _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _keepProperty, "auto", _precisionLevel);
			}
			else if ("always".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, _breakProperty, "page", _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _keepProperty, "auto", _precisionLevel);
			}
			else if ("avoid".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, _breakProperty, "auto", _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _keepProperty, "always", _precisionLevel);
			}
			else if ("left".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, _breakProperty, "even-page", _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _keepProperty, "auto", _precisionLevel);
			}
			else if ("right".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, _breakProperty, "odd-page", _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _keepProperty, "auto", _precisionLevel);
			}
			else
			{
				Logger.getLogger().warning(" attribute set to '" + s + "' which is not valid ");
			}
		}
		
		private short _breakProperty;
		private short _keepProperty;
		private short _precisionLevel;
	}
}
