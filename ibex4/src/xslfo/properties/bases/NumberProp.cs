/*
 * Base for number-typed properties; its constructor sets the type to number and nothing else, the
 * same as NumberInherit.
 */
using xslfo;
using xslfo.logical;
using xslfo.renderer;
using xslfo.properties.generated;
using xslfo.constants;
using torbera.logging;
using xslfo.collections;

namespace xslfo.properties.bases
{
	internal abstract class NumberProp : Property
	{
		public NumberProp(RenderingContext rc) : base(rc)
		{
			_type = ePropertyType.number;
		}
	} // class NumberProp
}
