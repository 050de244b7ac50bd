//for weird historical reasons, sometimes
// we may have conditionality="retain" as well - but
// ONLY if this is being used in a border context.

using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.properties.bases;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.properties.compound
{
    /// <summary>
    /// Summary description for BorderWidthLengthConditionalProperty.
    /// </summary>
    abstract class BorderWidthLengthConditionalProperty : Property
    {

        //for weird historical reasons, sometimes
        // we may have conditionality="retain" as well.
        private LengthConditionalConditionalityProperty _retain;

        public BorderWidthLengthConditionalProperty(RenderingContext rc) : base(rc) {
            _retain = new LengthConditionalConditionalityProperty(rc);
            _type = ePropertyType.border_width_length_conditional;
        }

        /// <summary>
        /// True only when conditionality was explicitly specified as "retain".
        /// </summary>
        public bool getRetain() {
            return _retain.getSpecifiedEquals("retain");
        }

        public override Property get(short id)
        {
            switch (id)
            {
                
                case Ids.CONDITIONALITY: return _retain;
                case Ids.LENGTH: return this;

                default:
                    throw new IbexException("No attribute is called '" +
                        this.getName() +
                        "." + id);
            }
        }

        /// <summary>
        /// The keywords thin, medium and thick become 1pt, 2pt and 3pt, but only when a rendering
        /// context is present. Conditionality is reset to "discard" only when the value does not
        /// parse as a length.
        /// </summary>
        public override void setSpecified(RenderingContext rc,string s) {
            
            if ("thin".Equals(s))
            {
                if (rc!=null)
                    s = "1pt";
            }
            else if ("medium".Equals(s)) {
                if (rc!=null)
                    s = "2pt";
            }
            else if ("thick".Equals(s)) {
                if (rc!=null)
                    s = "3pt";
            }
            if (LengthPercentage.setIfLength(this,s))
                return;

            _retain.setSpecified(rc, "discard");
        }
    }
}
