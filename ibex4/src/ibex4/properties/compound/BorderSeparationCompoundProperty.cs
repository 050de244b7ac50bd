/*
 * A compound property with block-progression-direction and inline-progression-direction
 * components, each a separate Property created in the constructor. get hands out the component for
 * those two ids and throws for any other, naming this property and the id. setSpecified passes one
 * string to both, so a value such as "2pt" sets the two directions alike.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.properties.compound
{
    /// <summary>
    /// Summary description for BorderSeparationCompoundProperty.
    /// </summary>
    abstract class BorderSeparationCompoundProperty : Property
    {
        private Property _blockDirection;
        private Property _inlineDirection;

        public BorderSeparationCompoundProperty(RenderingContext rc)
                : base(rc)
        {
            _blockDirection = new BsepBlockProgressionDirectionProperty(rc);
            _inlineDirection = new BsepInlineProgressionDirectionProperty(rc);
            _type = ePropertyType.border_separation_compound;
        }

        public override Property get(short id)
        {
            switch (id)
            {

                case Ids.BLOCK_PROGRESSION_DIRECTION: return _blockDirection;
                case Ids.INLINE_PROGRESSION_DIRECTION: return _inlineDirection;

                default:
                    // The message uses Ids.names to show the requested id as text.
                    throw new IbexException("No attribute is called '" +
                        this.getName() +
                        "." + Ids.names[id]);
            }
        }

        override public void setSpecified(RenderingContext rc,string s)
        {
            _blockDirection.setSpecified(rc,s);
            _inlineDirection.setSpecified(rc,s);
        }

    }
}
