/*
 * Defines the "xmlns:fo" property with only a name, which the static getPropertyName and getName
 * report identically; it does not override initialise.
 */
using System;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.properties.special
{
    class xmlns_fo_Property : Property
    {
        public static String getPropertyName() { return "xmlns:fo"; }
        public xmlns_fo_Property(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }

        public override String getName()
        {
            return getPropertyName();
        }
    }
}
