namespace torbera.destinations.pdf.maths.functions;
using xslfo.collections;
using System;
using System.Text;
using renderer = xslfo.renderer;
using prims = torbera.destinations.pdf.primitives;

/**
 * <p>This function references a table of sample values to estimate a result.
 * The sample will be interpolated if necessary.</p>
 * 
 * <p><em>Internal class, not yet part of the official API.</em></p>
 */

/* Extendes EncodingFunction for the ENCODE dictionary entry. */
internal class SampledFunction : EncodingFunction
{
	/** <p>Array of integers, not expected to be empty.</p> */
	protected GenericList _size;
	/** <p>Array of floats or null.</p> */
	protected GenericList _decode;
	/** <p>Array of filter-names all specified as Strings.</p> */
	protected GenericList _filter;
	/** <p>Bits per sample/value, a positive value greater than zero</p> */
	protected int _bitsPerSample = 1;
	/** <p>Integer 1 or 3, 1 linear, 3 cubic spline</p> */
	protected int _order = 1;

	/**
	 * <p>Creates a SampledFunction which is a type 0 function, i.e. references
	 * a table of sample datapoints to estimate a result value.</p>
	 */
	public SampledFunction(GenericList domain, GenericList range,
	                       GenericList size, int bitsPerSample,
	                       int order, GenericList encodes,
	                       GenericList decodes, StringBuilder functionDataStream,
	                       GenericList filter)
	{
		// Collections
		_size = size;
		_bitsPerSample = bitsPerSample;
		_order = order;
		_encode = encodes;
		_decode = decodes;
		// Now set the parent class' member variables

		// the actual sample data stream
		// needs to be present in order for this to work
		_functionDataStream = functionDataStream;
		_filter = filter;

		// Array of float values (in pairs!), so twice as
		// long as numDomain.
		_domain = domain;
		// Array of float values (in pairs!), so twice as
		// long as numRange.
		_range = range;
	}

	/**
	 * <p>Appends Type, Domain, Range, Size, Encode, BitsPerSample, Decode,
	 * Filter entries and the stream to the GenericHashtable.</p>
	 */
	protected override void addEntries(renderer.RenderingContext rc)
	{
		addEntry(Names.FUNCTION_TYPE, new prims.PrimitiveInteger(0));
		appendDomain();
		if (_size != null)
		{
			// Size is skipped when null, although a sampled function is expected to carry one
			// entry per input.
			appendArray(Names.SIZE, _size);
		}
		if (_encode != null)
		{
			appendEncode();
		}
		addEntry(Names.BITS_PER_SAMPLE, new prims.PrimitiveInteger(_bitsPerSample)); 
		// Any order other than 1 or 3 writes no Order entry, leaving the reader's default in
		// effect.
		if (_order == 1 || _order == 3)
		{
			addEntry(Names.ORDER, new prims.PrimitiveInteger(_order));
		}
		appendRange();
		if (_decode != null)
		{
			appendArray(Names.DECODE, _decode); 
		}
		if (_filter != null)
		{
			int size = _filter.size();
			// A single filter is written as a bare name; two or more become an array in list
			// order.
			if (size == 1)
			{
				string filterItem = (string) _filter.first(); 
				// Name-object 
				addEntry(Names.FILTER, new prims.Name(filterItem)); 
			}
			else
			{
				// An array of Names.
				prims.PrimitiveArrayExpandable filterArr =
					new prims.PrimitiveArrayExpandable();
				foreach (var name in _filter)
				{
					// Each filter name here is written as a name object, like the
					// single-filter case.
					filterArr.add(new prims.Name((string) name));
				}
				addEntry(Names.FILTER, filterArr);
			}
		}
		// The sample data stream must be set, as the constructor comment notes, or there is
		// nothing to write here.
		appendStreamAndLength(rc);
	}
}
