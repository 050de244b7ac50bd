/*
 * Base for integer-valued properties. It presets the type to integer.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class IntegerInherit : Property
    {

        public IntegerInherit(RenderingContext rc) : base(rc)
        {
            _type = ePropertyType.integer;
        }
    }
}
