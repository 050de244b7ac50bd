/*
 * Base for numeric properties. It presets the type to number.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class NumberInherit : Property
    {
        public NumberInherit(RenderingContext rc) : base(rc)
        {
            _type = ePropertyType.number;
        }
    }
}
