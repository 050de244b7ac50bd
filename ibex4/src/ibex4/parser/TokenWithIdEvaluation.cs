using System.Collections;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.parser
{
    /// <summary>
    /// Shared lookup for the inherited-value functions. Subclasses resolve a property id, and this
    /// class pushes that property's specified value from a chosen ancestor.
    /// </summary>
    internal abstract class TokenWithIdEvaluation : SRFunctionToken
    {
        /// <summary>
        /// Nothing is pushed if there is no container, or if the climb runs out of ancestors. The
        /// caller's operand stack is then left one token short.
        /// </summary>
        protected void evaluateSpecifiedId(ShiftReduceParser parser, Stack operands, short id)
        {
            ObjectWithAttributes container = parser.getContainer();
            if (container == null)
                return;

            // go upwards while the ancestors hold
            // an instance of the property
            ObjectWithAttributes ancestorHavingPropertyWithThisName = container.getParent();
            // The climb stops at the first ancestor that does not hold its own instance of the
            // property being parsed. The value is then read from that ancestor.
            while (ancestorHavingPropertyWithThisName != null)
            {
                if (!ancestorHavingPropertyWithThisName.getHasThisInstanceOfAProperty(parser.getPropertyBeingParsed()))
                {
                    break;
                }
                ancestorHavingPropertyWithThisName = ancestorHavingPropertyWithThisName.getParent();
            }

            if (ancestorHavingPropertyWithThisName == null)
                return;

            // The specified value is used, not the computed one, so that units stay attached for
            // makeTokenFromProperty.
            Property propToUse = ancestorHavingPropertyWithThisName.get(id);

            //XSLR: If the property has not been parsed we need to parse it before
            // using it in the computation
            propToUse.parseIfRequired(ancestorHavingPropertyWithThisName);

            SRToken rval = makeTokenFromProperty(parser.getPropertyBeingParsed(),container , propToUse.getSpecifiedWithUnits()); 
            operands.Push(rval);
        }
    }
}
