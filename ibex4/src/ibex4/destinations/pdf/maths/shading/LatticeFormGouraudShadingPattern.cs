/*
 * Describes a lattice-form Gouraud shading, which is PDF shading type 5. The constructor stores
 * its settings in inherited fields and takes no flag depth, unlike the patch-mesh patterns.
 * addEntries writes the type, the bit depths, an optional Decode array, the function and a
 * VerticesPerRow entry.
 */
using ibex4.collections;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.shading
{
	/// <summary>Summary description for LatticeFormGouraudShadingPattern.</summary>
	internal class LatticeFormGouraudShadingPattern : AbstractShadingPattern
	{
		/// <summary>
		/// add entries to the pdf
		/// </summary>
		protected override void addEntries(RenderingContext rc)
		{
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(5));
			appendBitsPerValues ();
			// A null decode list leaves the Decode entry out entirely.
			if (_decode != null)
			{
				appendArray(Names.DECODE, _decode);
			}
            appendFunction();
			// VerticesPerRow is always written; any value of zero or below falls back to 2. For
			// example, 0 or -3 gives 2, while 5 stays 5.
			if (this._verticesPerRow > 0)
			{
				addEntry (Names.VERTICESPERROW, new PrimitiveInteger (this._verticesPerRow));
			}
			else
			{
				addEntry (Names.VERTICESPERROW, new PrimitiveInteger (2));
			}
		}
		/// <summary>
		/// constructor
		/// </summary>
		public LatticeFormGouraudShadingPattern(GenericList background, GenericList bbox, bool antiAlia, int bitsPerCoordinate, int bitsPerComponent, GenericList decode, int theVerticesPerRow, AbstractFunction function)
		{
			this._background = background;
			this._bBox = bbox;
			this._antiAlia = antiAlia;
			this._bitsPerCoordinate = bitsPerCoordinate;
			this._bitsPerComponent = bitsPerComponent;
			this._decode = decode;
			// This value is not checked here; addEntries replaces non-positive values.
			this._verticesPerRow = theVerticesPerRow;
			this._function = function;
		}
	}
}
