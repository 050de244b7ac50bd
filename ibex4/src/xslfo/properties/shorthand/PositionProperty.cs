/*
 * Splits the position keyword into a relative-position attribute and an absolute-position
 * attribute, both at the POSITION precision level. "static" and "relative" set absolute-position
 * to AUTO. "absolute" and "fixed" set relative-position to STATIC. So at most one of the pair
 * carries a type other than STATIC or AUTO.
 */
using System;
using xslfo;
using xslfo.logical;
using xslfo.utils;
using xslfo.renderer;
using xslfo.constants;
using torbera.logging;

namespace xslfo.properties.shorthand
{
	/// <summary>This is the StringToAttributesMapper for the property 'position'.
	/// </summary>
	internal class PositionProperty:ShortHandPropertyExpander
	{
		
		public static System.String getPropertyName()
		{
			return COMMON_ABSOLUTE_POSITION_ATTR.POSITION;
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		/// <summary>
		/// Comparisons are exact and case-sensitive. Each accepted keyword writes both attributes
		/// in one call, so the pair is always set together and never left half-written by this
		/// method.
		/// </summary>
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, System.String s)
		{
			if ("static".Equals(s))
			{
				
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.RELATIVE_POSITION, CSS_POSITION_TYPE.STATIC, PrecisionLevels.POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.ABSOLUTE_POSITION, CSS_POSITION_TYPE.AUTO, PrecisionLevels.POSITION);
				
			}
			else if ("relative".Equals(s))
			{
				
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.RELATIVE_POSITION, CSS_POSITION_TYPE.RELATIVE, PrecisionLevels.POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.ABSOLUTE_POSITION, CSS_POSITION_TYPE.AUTO, PrecisionLevels.POSITION);
			}
			else if ("absolute".Equals(s))
			{
				
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.RELATIVE_POSITION, CSS_POSITION_TYPE.STATIC, PrecisionLevels.POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.ABSOLUTE_POSITION, CSS_POSITION_TYPE.ABSOLUTE, PrecisionLevels.POSITION);
				
			}
			else if ("fixed".Equals(s))
			{
				
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.RELATIVE_POSITION, CSS_POSITION_TYPE.STATIC, PrecisionLevels.POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.ABSOLUTE_POSITION, CSS_POSITION_TYPE.FIXED, PrecisionLevels.POSITION);
				
			}
			else
			{
				// An unrecognised value writes neither attribute and is only reported in the log.
				Logger.getLogger().warning("Property 'absolute' is set to unrecognised value '" + s + "'");
			}
		}
	}
}
