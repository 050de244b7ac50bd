using ibex4.constants;
using ibex4.utils;

namespace ibex4.svg
{
	/// <summary>
	/// names the svg renderer compares and uses: svg attribute values as they are
	/// written in the svg, the resource classes of the drawing, and the ids of the
	/// formatting properties used to find a font.
	/// </summary>
	internal abstract class Constants
	{
		public const string ATTRIBUTE_FILL_RULE_EVENODD = "evenodd";
		public const string ATTRIBUTE_STROKE_LINECAP_BUTT = "butt";
		public const string ATTRIBUTE_STROKE_LINECAP_ROUND = "round";
		public const string ATTRIBUTE_STROKE_LINECAP_SQUARE = "square";
		public const string ATTRIBUTE_STROKE_LINEJOIN_MITER = "miter";
		public const string ATTRIBUTE_STROKE_LINEJOIN_ROUND = "round";
		public const string ATTRIBUTE_STROKE_LINEJOIN_BEVEL = "bevel";
		public const string ATTRIBUTE_GRADIENTUNITS_USERSPACEONUSE = "userSpaceOnUse";

		public const string RESOURCE_USAGE_EXTGSTATE = ResourceClass.EXTGSTATE;
		public const string RESOURCE_USAGE_FONT = ResourceClass.FONT;
		public const string RESOURCE_USAGE_PATTERN = ResourceClass.PATTERN;
		public const string RESOURCE_USAGE_XOBJECT = ResourceClass.XOBJECT;

		public const short PROPERTY_FONT_FAMILY = Ids.FONT_FAMILY;
		public const short PROPERTY_FONT_SIZE = Ids.FONT_SIZE;
		public const short PROPERTY_FONT_STYLE = Ids.FONT_STYLE;
		public const short PROPERTY_FONT_WEIGHT = Ids.FONT_WEIGHT;

		/// <summary>
		/// 1000 millipoints make a point.
		/// </summary>
		public const float SIZE_MILLIPOINTS_TO_POINTS = 0.001f;
	}
}
