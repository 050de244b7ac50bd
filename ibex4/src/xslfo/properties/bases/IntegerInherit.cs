/*
 * Base for integer properties; the constructor only sets the property type to integer.
 */
using xslfo;
using xslfo.constants;
using xslfo.renderer;
using torbera.logging;
using xslfo.color;

namespace xslfo.properties.bases
{
	internal abstract class IntegerInherit : Property
	{
		public IntegerInherit (RenderingContext rc) : base (rc)
		{
			_type = ePropertyType.integer;
		}
	}
}
