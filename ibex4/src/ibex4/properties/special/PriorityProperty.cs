/*
 * Defines the "priority" property, which the constructor types as a number. initialise sets its
 * specified value to "0", and getName returns the same string as the static getPropertyName.
 */
using System;
using ibex4.renderer;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.utils;

namespace ibex4.properties.special
{
    internal class PriorityProperty : Property
    {
        public PriorityProperty(RenderingContext rc) : base(rc)
        {
            this._type = ePropertyType.number;
        }


		public static String getPropertyName()
		{
			return "priority";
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
