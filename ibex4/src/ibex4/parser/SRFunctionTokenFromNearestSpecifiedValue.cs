using System.Collections;
using ibex4.constants;
using ibex4.logging;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.parser
{
    /// <summary>
    /// Implements from-nearest-specified-value(). It uses the same argument dispatch and the same
    /// ancestor lookup as from-parent(), with only the logged function name differing.
    /// </summary>
    internal class SRFunctionTokenFromNearestSpecifiedValue : TokenWithIdEvaluation
    {
        public SRFunctionTokenFromNearestSpecifiedValue()
        {
            group = TokenGroup.infix;
            type = eTokenType.FN_FROM_NEAREST_SPECIFIED_VALUE;
            precedence = 5;
            chars = "from-nearest-specified-value";
        }

        /// <summary>
        /// The branch is chosen by how many operands are on the stack. Zero operands means the
        /// property being parsed is used. One operand is treated as a property name.
        /// </summary>
        public override void evaluate(ShiftReduceParser parser, Stack operands)
        {
            if (operands.Count == 0)
            {
                evaluateZeroArgs(parser, operands);
                return;
            }
            if (operands.Count == 1)
            {
                evaluateOneArg(parser, operands);
                return;
            }

            // With two or more operands nothing is popped, and a zero-point length is pushed
            // instead.
            SRToken rval = new SRToken(eTokenType.NUMBER, eUnits.PT, "0", 0f);
            operands.Push(rval);
        }

        private void evaluateZeroArgs(ShiftReduceParser parser, Stack operands)
        {
            // This is from the spec
            // The from-nearest-specified-value function is similar to the from-parent function,
            //  except that a success result is obtained from the closest "ancestor" of the 
            //  formatting object on which the function is being evaluated that is associated
            //  with a formatting object whose class matches that of the formatting object 
            //  the property is being evaluated on if that property were found on a FO for which 
            //  a value was specified (or for which a default value applies, such as the initial 
            //  value of an inheritable property). This function can be used for obtaining a property
            //  value that may depend on some property value of an unspecified or possibly non-parent 
            //  ancestor, for a partial table situation, for example.

            Property propBeingParsed = parser.getPropertyBeingParsed();
            // If there is no property being parsed, nothing is pushed.
            if (propBeingParsed == null)
                return;

            short searchId = propBeingParsed.getId();

            evaluateSpecifiedId(parser, operands, searchId);
        }

        /// <summary>
        /// The argument is always popped. If the name is empty, if any context object is missing,
        /// or if the name is unknown, nothing is pushed.
        /// </summary>
        private void evaluateOneArg(ShiftReduceParser parser, Stack operands)
        {
            SRToken argToken = (SRToken) operands.Pop();
            string searchName = argToken.chars;

            ObjectWithAttributes container = parser.getContainer();
            if (StringHelper.empty(searchName) || container == null)
                return;

            RenderingContext rc = container.getRC();
            if (rc == null)
                return;

            NewFactory f = rc.getFactory();
            if (f == null)
                return;

            // Looks up the name in the factory's table. An unknown name is only logged at info
            // level.
            object searchO = f.nameToId[searchName];
            if (searchO == null)
            {
                string  errorMessage = "cannot parse from-nearest-specified-value() with argument " + searchName ;
                Logger.getLogger().info(errorMessage);
                return;
            }

            short searchId = IntHelper.shortFromObject(searchO);
            evaluateSpecifiedId(parser, operands, searchId);
        }
    }
}
