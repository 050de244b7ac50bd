/*
 * Expands the border shorthand by handing the whole value string to four other expanders looked up
 * on the rendering context, so this class parses nothing itself.
 */
using System;
using xslfo;
using xslfo.logical;
using xslfo.regex;
using xslfo.utils;
using xslfo.renderer;
using xslfo.constants;
using torbera.logging;

namespace xslfo.properties.shorthand
{
	/// <summary>This is the StringToAttributesMapper for the property 'border'.
	/// Delegation is used for the behaviour.
	/// </summary>
	internal class BorderProperty : ShortHandPropertyExpander
	{
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_BORDER_ATTR.BORDER;
		}
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, System.String s)
		{
			// Each id passed to getExpander fetches another expander, and a null result skips it.
			// The expander's precision level is set to BORDER for the call and restored
			// afterwards, so it keeps its own level when it is later used directly.
			ShortHandPropertyExpander bws = rc.getExpander(236);
			if (bws != null)
			{
				bws.overridePrecisionLevel(PrecisionLevels.BORDER);
				bws.createRealProperties(rc, container, s);
				bws.restorePrecisionLevel();
			}
			bws = rc.getExpander(237);
			if (bws != null)
			{
				bws.overridePrecisionLevel(PrecisionLevels.BORDER);
				bws.createRealProperties(rc, container, s);
				bws.restorePrecisionLevel();
			}
			bws = rc.getExpander(240);
			if (bws != null)
			{
				bws.overridePrecisionLevel(PrecisionLevels.BORDER);
				bws.createRealProperties(rc, container, s);
				bws.restorePrecisionLevel();
			}
			bws = rc.getExpander(234);
			if (bws != null)
			{
				bws.overridePrecisionLevel(PrecisionLevels.BORDER);
				bws.createRealProperties(rc, container, s);
				bws.restorePrecisionLevel();
			}
		}
	}
}
