namespace torbera.destinations.pdf.maths.functions;
using xslfo.collections;
using System.Text;
using renderer = xslfo.renderer;
using prims = torbera.destinations.pdf.primitives;

/**
 * <p>Type 4 function - experimental only!</p>
 *
 * <p><em>Internal class, not yet part of the official API.</em></p>
 */
internal class PostscriptCalculatorFunction : AbstractFunction
{
	/**
	 * <p>Creates a Type 4 function. THE FUNCTION IS EXPERIMENTAL
	 * ONLY!</p>
	 */
	public PostscriptCalculatorFunction(int theFunctionType, GenericList domain,
	                                    GenericList range, StringBuilder functionDataStream)
	{
		// BODY of the calculator function as postscript.
		_functionDataStream = functionDataStream;
		// theFunctionType is ignored; the type entry written below is always 4.
		_domain = domain;
		_range = range;
	}

	/**
	 * <p>Appends Type, Domain, Range and stream entries
	 * to the GenericHashtable.</p>
	 */
	protected override void addEntries(renderer.RenderingContext rc)
	{
		addEntry(Names.FUNCTION_TYPE, new prims.PrimitiveInteger(4));
		appendDomain();
		appendRange();
		// The stream holds the calculator program text and is written as given, with its length.
		appendStreamAndLength(rc);
	}
}
