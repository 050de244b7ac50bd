/*
 * Evaluates from-nearest-specified-value with a property name argument. The name is mapped to a
 * property id through the rendering context's factory, and the shared specified-value lookup then
 * does the work.
 */
using ibex4.color;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.bases;
using ibex4.renderer;
using ibex4.utils.helpers;
namespace ibex4.parser2
{
    //takes one argument
    internal class Function_FromNearestSpecifiedValue_OneArg : TokenWithIdEvaluation
    {
        public Function_FromNearestSpecifiedValue_OneArg()
            : base(eTokenType.FN, eOperatrClassifictn.infix, 21, "from-nearest-specified-value")
        {
        }
        public override void evaluate(ShiftReduceParser parser, OperandStack operands)
        {
            // The argument is popped before any checks, so it is consumed even when evaluation
            // stops early and pushes nothing.
            Token arg = operands.pop();
            string name = arg.chars;
            ObjectWithAttributes owa = parser.getContainer();
            if (!StringHelper.empty(name)
                && owa != null)
            {
                RenderingContext rc = owa.getRC();
                if (rc != null)
                {
                    NewFactory factory = rc.getFactory();
                    if (factory != null)
                    {
                        // When the lookup yields null, the name is logged as unparseable and the
                        // method returns with no result on the stack.
                        object tmpobj = factory.nameToId[name];
                        if (tmpobj == null)
                        {
                            Logger.getLogger().info("cannot parse from-nearest-specified-value() with argument " + name);
                            return;
                        }
                        short id = IntHelper.shortFromObject(tmpobj);
                        evaluateSpecifiedId(parser, operands, id, true);
                    }
                }
            }
        }
    }
}
