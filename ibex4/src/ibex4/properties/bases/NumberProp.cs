/*
 * Number property that checks for an expression before the base parse.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class NumberProp : Property
    {
        public NumberProp(RenderingContext rc) : base(rc)
        {
            _type = ePropertyType.number;
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            // For example, a value written as a function call is stored as an expression instead
            // of being parsed as a number.
            if (LengthPercentage.setIfExpression(this, s))
            {
                return;
            }

            base.setSpecified(rc, s);
        }
    }
}
