/*
 * Describes a tensor-product patch mesh shading, which is PDF shading type 7. The constructor
 * stores background, bounding box, anti-alias flag, bit depths, decode list and function in
 * inherited fields. addEntries reads those fields to write the type, the bit depths, the optional
 * Decode array and the function.
 */
using ibex4.collections;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.shading
{
	/// <summary>Summary description for TensorProductPatchShadingPattern.</summary>
	internal class TensorProductPatchShadingPattern : AbstractShadingPattern
	{
		/// <summary>
		/// add entries to the pdf
		/// </summary>
		protected override void addEntries(RenderingContext rc)
		{
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(7));
			appendBitsPerValues();
			// Decode is written only when a list was supplied.
			if (_decode != null)
			{
				appendArray(Names.DECODE, _decode);
			}
            appendFunction();
		}
		/// <summary>
		/// constructor
		/// </summary>
		public TensorProductPatchShadingPattern(GenericList background, GenericList bbox, bool antiAlia, int bitsPerCoordinate, int bitsPerComponent, int bitsPerFla, GenericList decode, AbstractFunction function)
		{
			this._background = background;
			this._bBox = bbox;
			this._antiAlia = antiAlia;
			this._bitsPerCoordinate = bitsPerCoordinate;
			this._bitsPerComponent = bitsPerComponent;
			// The flag depth is kept for this patch type, as for Coons patches.
			this._bitsPerFlag = bitsPerFla;
			this._decode = decode;
			this._function = function;
		}
	}
}
