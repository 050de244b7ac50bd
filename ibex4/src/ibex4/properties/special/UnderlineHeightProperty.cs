/*
 * Defines the "underline-height" property. initialise passes the string "100" to setSpecified, and
 * getName returns the static getPropertyName so both give the same name.
 */
using System;

using ibex4.renderer;
using ibex4.constants;
using ibex4.utils;
using ibex4.formattingobjects;


namespace ibex4.properties.special
{
    internal class UnderlineHeightProperty : Property
    {
		public UnderlineHeightProperty(RenderingContext rc) : base(rc)
		{
		}


		public static String getPropertyName()
		{
			return "underline-height";
		}

		public override String getName()
		{
			return getPropertyName();
		}

        public override void initialise(RenderingContext rc)
        {
            this.setSpecified(rc, "100");
        }

    }
}
