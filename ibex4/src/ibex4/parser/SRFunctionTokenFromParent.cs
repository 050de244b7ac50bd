using System.Collections;
using ibex4.constants;
using ibex4.logging;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.parser
{
    /// <summary>
    /// Implements from-parent(). With no argument it looks up the property being parsed. With one
    /// argument it looks up the property named by that argument.
    /// </summary>
    internal class SRFunctionTokenFromParent : TokenWithIdEvaluation
    {
        public SRFunctionTokenFromParent()
        {
            group = TokenGroup.infix;
            type = eTokenType.FN_FROM_PARENT;
            precedence = 5;
            chars = "from-parent";
        }

        /// <summary>
        /// The branch is chosen by how many operands are on the stack, not by the token's own
        /// argument count.
        /// </summary>
        public override void evaluate(ShiftReduceParser parser, Stack operands)
        {
           // operand count is what matters, NOT the number! Since the XSLR can be wrong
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

            // With two or more operands nothing is popped, and a zero-point length is pushed on
            // top of the existing operands.
            SRToken rval = new SRToken(eTokenType.NUMBER, eUnits.PT, "0", 0f);
            operands.Push(rval);
        }

        private void evaluateZeroArgs(ShiftReduceParser parser, Stack operands)
        {
            // If there is no property being parsed, nothing is pushed.
            Property propBeingParsed = parser.getPropertyBeingParsed();
            if (propBeingParsed == null)
                return;
            
            short searchId = propBeingParsed.getId();

            evaluateSpecifiedId(parser, operands, searchId);
        }

        /// <summary>
        /// The argument is taken as a property name, from the token's text and not its numeric
        /// value. The argument is always popped, even if the lookup then fails and nothing is
        /// pushed.
        /// </summary>
        private void evaluateOneArg(ShiftReduceParser parser, Stack operands)
        {
            // This is from the spec
            // from-parent( property-expression? ) Returns the specified value of the given property (or the attribute with the given name expression), on the parent of the formatting object for which this property expression is being evaluated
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

            // The factory's name table maps property names to ids. A name that is not in the table
            // is logged at info level, and the function then yields nothing.
            object searchO = f.nameToId[searchName];
            if (searchO == null)
            {
                string  errorMessage = "cannot parse from-parent() with argument " + searchName ;
                Logger.getLogger().info(errorMessage);
                return;
            }

            short searchId = IntHelper.shortFromObject(searchO);
            evaluateSpecifiedId(parser, operands, searchId);
        }
    }
}
