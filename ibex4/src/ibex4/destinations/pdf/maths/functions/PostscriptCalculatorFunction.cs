/*
 * Describes a PDF type 4 function whose body is PostScript calculator code held in a
 * StringBuilder; the constructor stores the domain, the range and the code, and addEntries writes
 * them out later.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using System.Text;

namespace ibex4.destinations.pdf.maths.functions
{
    internal class PostscriptCalculatorFunction : AbstractFunction
    {
        public PostscriptCalculatorFunction(int theFunctionType, GenericList domain, GenericList range, StringBuilder functionDataStream)
        {
            _functionDataStream = functionDataStream;
            _domain = domain;
            _range = range;
        }

        protected override void addEntries(RenderingContext rc)
        {
            this.addEntry(Names.FUNCTION_TYPE, new PrimitiveInteger(4));
            this.appendDomain();
            this.appendRange();
            // The calculator code goes last, as the function's stream content.
            this.appendStreamAndLength(rc);
        }
    }
}
