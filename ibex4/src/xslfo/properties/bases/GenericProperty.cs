/*
 * Wraps a property type and specified text, always reporting its name as generic-property.
 */
using xslfo.constants;

namespace xslfo.properties.bases
{
	internal class GenericProperty : Property
	{
		public GenericProperty(ePropertyType type, string specified) : base(type, specified)
		{}

		public override string getName()
		{
			return "generic-property";
		}
	}
}
