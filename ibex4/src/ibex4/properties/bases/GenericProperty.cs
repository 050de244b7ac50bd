/*
 * Property with an explicit type and text value, not tied to any named attribute.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.logging;

namespace ibex4.properties.bases
{
    internal class GenericProperty : Property
    {
        public GenericProperty(ePropertyType type, string specified) : base(type, specified)
        {
        }

        /// <summary>
        /// Every instance reports the same fixed name.
        /// </summary>
        public override string getName()
        {
            return "generic-property";
        }
    }
}
