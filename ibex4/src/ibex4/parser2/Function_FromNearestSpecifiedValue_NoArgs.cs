using ibex4.color;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.bases;
namespace ibex4.parser2
{
    //looks for the containing object's containing object
    //and gets the attribute with the same name as the current object's attribute
    internal class Function_FromNearestSpecifiedValue_NoArgs : TokenWithIdEvaluation
    {
        /// <summary>
        /// Evaluates from-nearest-specified-value() with no argument, using the id of the property
        /// currently being parsed.
        /// </summary>
        public Function_FromNearestSpecifiedValue_NoArgs()
            : base(eTokenType.FN, eOperatrClassifictn.infix, 21, "from-nearest-specified-value")
        {
        }
        public override void evaluate(ShiftReduceParser parser, OperandStack operands)
        {
            Property holderProp = parser.getPropertyBeingParsed();
            // Outside a property there is no id to use, so nothing is pushed.
            if (holderProp == null)
            {
                return;
            }
            short id = holderProp.getId();
            evaluateSpecifiedId(parser, operands, id, true);
        }
    }
}
