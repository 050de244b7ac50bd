namespace torbera.destinations.pdf.maths.functions;
using xslfo.collections;
using System;
using renderer = xslfo.renderer;
using prims = torbera.destinations.pdf.primitives;

/**
 * <p>Stitching function, used to compose two or more new functions
 * - whose domains are in sequence - from existing functions.</p>
 *
 * <p><em>Internal class, not yet part of the official API.</em></p>
 */

/* Gets a special treatment, since it needs functions that have been
 * predefined. */

/* Extendes EncodingFunction for the ENCODE dictionary entry. */
internal class StitchingFunction : EncodingFunction
{
	/** <p>Array of floats.</p> */
	protected GenericList _bounds;

	/**
	 * <p>Creates a stitching function by using 2 or more new or already
	 *  existing functions (depends then on the bounds and encodes). An
	 * empty boundary array is not defined.</p>
	 */
	public StitchingFunction(GenericList domain,
	                         GenericList range,
	                         GenericList functions,
	                         GenericList bounds,
	                         GenericList encodes)
	{
		_functions = functions;
		_bounds = bounds;
		_encode = encodes;
		_domain = domain;
		_range = range;
	}

	/**
	 * <p>Appends Type, Domain, Range, Functions, Encode and Bounds entries
	 * to the GenericHashtable.</p>
	 */
	protected override void addEntries(renderer.RenderingContext rc)
	{
		addEntry(Names.FUNCTION_TYPE, new prims.PrimitiveInteger(3));
		appendDomain();
		appendRange();
		if (_functions != null)
		{
			// An array of references, recursively drawn up.
			prims.PrimitiveArrayExpandable funcArr =
				new prims.PrimitiveArrayExpandable();

			// Array of PDFObject-objects
			foreach (var obj in _functions)
			{
				// Every listed function is referenced indirectly, so each must be a PDFObject
				// written elsewhere.
				funcArr.add(new prims.IndirectReference((PDFObject) obj));
			}
			addEntry(Names.FUNCTIONS, funcArr);
		}
		// With no explicit encodes this relies on _functions being non-null.
		appendEncode();
		if (_bounds != null)
		{
			appendArray(Names.BOUNDS, _bounds);
		}
		else
		{
			// Default bounds hold one fewer entry than the function count; a single function gets
			// an empty array.
			if (_functions != null
					&& _functions.size() > 0)
			{
				float functionNumber = _functions.size();
				float[] theBounds = new float[(int) functionNumber - 1];
				for (int l = 0; (l + 1) < functionNumber; l++)
				{
					// Default bounds split evenly at (l + 1)/n, so four functions give 0.25, 0.5, 0.75.
					theBounds[l] = (l + 1) / functionNumber;
				}
				addEntry(Names.BOUNDS,
						new prims.PrimitiveArrayOfFloats(theBounds));
			}
		}
	}
}
