/*
 * Base for properties with a numeric form: getFloat and getInt return 0 unless a subclass
 * overrides them.
 */
using ibex4.regularex;

using ibex4.svg.nodes;
using ibex4.logging;

using ibex4.utils.helpers;
using ibex4.collections;

using ibex4.interfaces;

namespace ibex4.svg.properties
{
    internal abstract class SvgProperty
    {
        public virtual float getFloat()
        {
            return 0;
        }
        public virtual int getInt()
        {
            return 0;
        }
    }
}
