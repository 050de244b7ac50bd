/*
 * Supplies only the size property name; all expansion behaviour comes from
 * UnimplementedShortHandProperty.
 */
using System;
using xslfo.logical;
using xslfo.utils;
using torbera.logging;
namespace xslfo.properties.shorthand
{
	internal class SizeProperty:UnimplementedShortHandProperty
	{
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_MISC_ATTR.SIZE;
		}
	}
}
