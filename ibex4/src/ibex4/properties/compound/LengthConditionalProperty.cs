/*
 * A length with a conditionality component. get returns that component for the conditionality id
 * and the property itself for the length id, and throws for any other id.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.properties.bases;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.properties.compound{
    /// <summary>
    /// Summary description for LengthConditionalProperty.
    /// </summary>
    abstract class LengthConditionalProperty : Property
    {
        //for weird historical reasons, sometimes
        // we may have conditionality="retain" as well.
        private LengthConditionalConditionalityProperty _retain;
    
        public LengthConditionalProperty(RenderingContext rc) : base(rc) {
            _retain = new LengthConditionalConditionalityProperty(rc);
            _type = ePropertyType.length_conditional;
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

    public override void setSpecified(RenderingContext rc, string s)
        {
            // The base sets the length first, and then the conditionality is reset to "discard".
            // Setting the compound after its conditionality component therefore overwrites an
            // earlier "retain".
            base.setSpecified(rc,s);
            _retain.setSpecified(rc, "discard");
        }

    }
}
