/*
 * Describes a Coons patch mesh shading, which is PDF shading type 6. The constructor copies its
 * arguments into fields inherited from AbstractShadingPattern. addEntries later turns those fields
 * into dictionary entries, so the constructor must run first.
 */
using ibex4.collections;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.shading
{
	/// <summary>Summary description for CoonsPatchShadingPattern.</summary>
	internal class CoonsPatchShadingPattern : AbstractShadingPattern
	{
		/// <summary>
		/// add entries to the pdf
		/// </summary>
		protected override void addEntries(RenderingContext rc)
		{
			// Writes the type first, then the bit depths, the optional Decode array and the
			// function.
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(6));
			appendBitsPerValues();
			// Decode is optional: a null list leaves the entry out rather than writing an empty
			// array.
			if (_decode != null)
			{
				appendArray(Names.DECODE, _decode);
			}
            appendFunction();
		}
		/// <summary>
		/// constructor
		/// </summary>
		public CoonsPatchShadingPattern(GenericList background, GenericList bbox, bool antiAlia, int bitsPerCoordinate, int bitsPerComponent, int bitsPerFla, GenericList  decode, AbstractFunction function)
		{
			this._background = background;
			this._bBox = bbox;
			this._antiAlia = antiAlia;
			this._bitsPerCoordinate = bitsPerCoordinate;
			this._bitsPerComponent = bitsPerComponent;
			// The bitsPerFla parameter is stored as the flag bit depth, next to the coordinate and
			// component depths.
			this._bitsPerFlag = bitsPerFla;
			this._decode = decode;
			this._function = function;
		}
	}
}
