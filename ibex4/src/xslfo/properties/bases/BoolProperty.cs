/*
 * Base for boolean properties; its constructor only sets the property type to aboolean.
 */
using xslfo;
using xslfo.renderer;
using xslfo.constants;

namespace xslfo.properties.bases
{
	internal abstract class BoolProperty : Property
	{
		public BoolProperty (RenderingContext rc) : base(rc)
		{
			_type = ePropertyType.aboolean;
		}
	} // class BoolProperty
}
