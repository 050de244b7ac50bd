namespace torbera.destinations.pdf.maths.functions;
using xslfo.collections;
using System;
using renderer = xslfo.renderer;
using prims = torbera.destinations.pdf.primitives;

/// <summary>
/// Type 2 function: interpolates between C0 and C1 with exponent N, taking one input value.
/// </summary>
internal class ExponentialInterpolationFunction : AbstractFunction
{
	/** <p>"C0" entry values.</p> */
	protected GenericList _cZero;
	/** <p>"C1" entry values.</p> */
	protected GenericList _cOne;
	/** <p>"N" entry value, the interpolation exponent (linear by default).</p> */
	protected double _interpolationExponentN = 1.0;

	/**
	 * <p>Creates an exponential interpolation function between the
	 * C0 and C1 values.</p>
	 */
	public ExponentialInterpolationFunction(GenericList domain,
	                                        GenericList range,
	                                        GenericList CZero,
	                                        GenericList COne,
	                                        double interpolationExponentN)
	{
		_cZero = CZero;
		_cOne = COne;
		_interpolationExponentN = interpolationExponentN;

		_domain = domain;
		_range = range;
	}

	/**
	 * <p>Appends Type, Domain, Range, C0, C1 and N entries to the
	 * GenericHashtable.</p>
	 */
	protected override void addEntries(renderer.RenderingContext rc)
	{
		addEntry(Names.FUNCTION_TYPE, new prims.PrimitiveInteger(2));
		appendDomain();
		appendRange();
		// C0 and C1 are written as given; they must be non-null and hold matching counts of output
		// values.
		appendArray(Names.C0, _cZero);
		appendArray(Names.C1, _cOne);
		// N is always written, even when it equals the linear default 1.0.
		addEntry(Names.N, new prims.PrimitiveFloat(_interpolationExponentN));
	}
}
