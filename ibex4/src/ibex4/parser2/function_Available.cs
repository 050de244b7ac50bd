using ibex4.constants;
using ibex4.config;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
namespace ibex4.parser2
{
	//takes no argument as all silly paged media
	//prefixed with the function name
	internal class Function_Available : Operator
	{
		/// <summary>
		/// Evaluates available() as the container's vertical offset from its reference area,
		/// converted to points.
		/// </summary>
		public Function_Available() : base(eTokenType.FN_AVAILABLE, eOperatrClassifictn.prefix, 21, "available")
		{ }
		
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			//available measures the relative position y of the current object.
			//parent.parent doesnt seem to be available at the time that the object is added
			//for us this is a stop gap solution - it doesnt deal with block escaping since
			//it only measures the curr y off..
            int yOff = 0;
			ObjectWithAttributes owa = parser.getContainer();
			if (owa != null)
			{
				RenderingContext rc = owa.getRC();
                // Without a container, the offset stays 0.
                yOff = owa.getCumulativeOffsetFromReferenceAreaV(null);
			}
			// Integer division by 1000 converts MPS to whole points and truncates: 12500 gives 12.
			Token ret = new Token(eTokenType.NUMBER, eUnits.PT, "", yOff / 1000);
			operands.push(ret);
		}
	}
}
