/*
 * Defines the "hyperlinknumber" property. initialise sets its specified value to the string "0",
 * and getName forwards to the static getPropertyName so both lookups give one name.
 */
using System;
using ibex4.renderer;
using ibex4.constants;
using ibex4.utils;
using ibex4.formattingobjects;

namespace ibex4.properties.special
{
    internal class HyperlinknumberProperty : Property
    {
		public HyperlinknumberProperty(RenderingContext rc) : base(rc)
		{
		}


		public static String getPropertyName()
		{
			return "hyperlinknumber";
		}

		public override String getName()
		{
			return getPropertyName();
		}

        public override void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "0");
        }
    }
}
