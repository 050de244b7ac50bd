/*
 * A length-or-percentage with a conditionality component, looked up by get as in the other
 * conditional compounds. setSpecified resets conditionality to "discard", then tries the string as
 * a length, then as a percentage, and stops at the first that succeeds.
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
    /// Summary description for LengthPercentageConditionalProperty.
    /// </summary>
    abstract class LengthPercentageConditionalProperty : Property {

    //for weird historical reasons, sometimes
    // we may have conditionality="retain" as well.
    private LengthConditionalConditionalityProperty _retain;
    
    public LengthPercentageConditionalProperty(RenderingContext rc) : base(rc) {
        _retain = new LengthConditionalConditionalityProperty(rc);
        _type = ePropertyType.length_percentage_conditional;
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
        _retain.setSpecified(rc, "discard");
        if (LengthPercentage.setIfLength(this, s))
            return;
        if (LengthPercentage.setIfPercentage(this, s))
            return;
        // A value starting with "from-" is stored through the base and the type is switched to
        // expression. A string that is neither a length nor a percentage and does not start with
        // "from-" leaves only the conditionality reset.
        if (s!=null && s.StartsWith("from-"))
        {
            base.setSpecified(rc, s);
            _type = ePropertyType.expression;
            return;
        }
    }
}
}
