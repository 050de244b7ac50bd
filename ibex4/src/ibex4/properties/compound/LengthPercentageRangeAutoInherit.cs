/*
 * A length, percentage or auto value, inheritable, split into minimum, optimum and maximum
 * components. Both constructors create the three components and give each the percent reference
 * passed in. They initialise them only after that, in the order maximum, minimum, optimum. The
 * three-argument constructor also marks every component as subcomponent_of_bpd before
 * initialising, and BlockProgressionBase uses it. get returns a component by id and throws for any
 * other id.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.properties.bases;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.properties.compound
{
    /// <summary>
    /// Summary description for LengthPercentageRangeAutoInherit.
    /// </summary>
   abstract class LengthPercentageRangeAutoInherit : LengthPercentageAutoInherit
    {
        private RangeMaximumProperty _maximum;
        private RangeOptimumProperty _optimum;
        private RangeMinimumProperty _minimum;

        public LengthPercentageRangeAutoInherit(RenderingContext rc, ePercentRefersTo percent_refers_to)
                : base(rc,percent_refers_to) {

            _maximum = new RangeMaximumProperty(rc);
            _maximum.setRefersTo(percent_refers_to);

            _optimum = new RangeOptimumProperty(rc);
            _optimum.setRefersTo(percent_refers_to);
            
            _minimum = new RangeMinimumProperty(rc);
            _minimum.setRefersTo(percent_refers_to);
            _maximum.initialise(rc);
            _minimum.initialise(rc);
            _optimum.initialise(rc);
        }

        public LengthPercentageRangeAutoInherit(RenderingContext rc, ePercentRefersTo percent_refers_to,bool base_class_is_bpd)
                : base(rc, percent_refers_to)
        {

            _maximum = new RangeMaximumProperty(rc);
            _maximum.setRefersTo(percent_refers_to);
            // The flag is set on each component before any of the initialise calls below run.
            _maximum.subcomponent_of_bpd = true;

            _optimum = new RangeOptimumProperty(rc);
            _optimum.setRefersTo(percent_refers_to);
            _optimum.subcomponent_of_bpd = true;
            
            _minimum = new RangeMinimumProperty(rc);
            _minimum.setRefersTo(percent_refers_to);
            _minimum.subcomponent_of_bpd = true;
            _maximum.initialise(rc);
            _minimum.initialise(rc);
            _optimum.initialise(rc);
        }

        override public Property get(short id)
        {
            switch (id)
            {
                // Ids other than these three throw, including a plain length id.
                case Ids.MINIMUM: return _minimum;
                case Ids.MAXIMUM: return _maximum;
                case Ids.OPTIMUM: return _optimum;

                default:
                    throw new IbexException("No attribute is called '" +
                        this.getName() +
                        "." + id);
            }
        }

        /// <summary>
        /// One value goes to all three components: "12pt" gives a minimum, optimum and maximum of
        /// 12pt. base.setSpecified is not called, so the value reaches only the components.
        /// </summary>
        override public void setSpecified(RenderingContext rc,string s)
        {
            _maximum.setSpecified(rc,s);
            _minimum.setSpecified(rc,s);
            _optimum.setSpecified(rc,s);
        }
    }
}
