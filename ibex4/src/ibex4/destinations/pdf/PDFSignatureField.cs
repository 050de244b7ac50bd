/*
 * Builds the PDF dictionary for a signature form field that is also a widget annotation. The
 * constructor adds every entry at once: a fixed field name, a default-appearance string built from
 * the supplied font, an empty MK dictionary and a fixed rectangle.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
	/// <summary>Summary description for PDFSignatureField.</summary>
	internal class PDFSignatureField : PDFDictionary
	{
		public const string UNIQUE_NAME = "sig-field-name";
		public PDFSignatureField(RenderingContext rc, ILogicalFontRO defaultFont)
		{
			addEntry(Names.F, new PrimitiveInteger(4));
			addEntry(Names.TYPE, Names.ANNOT);
			addEntry(Names.FT, Names.SIG);
			addEntry(Names.SUBTYPE, Names.WIDGET);
			// The T entry is always the constant UNIQUE_NAME, so every instance carries the same
			// field name.
			addEntry(Names.T, new PrimitiveString(this, PDFSignatureField.UNIQUE_NAME));
			string font_name = defaultFont.getUniqueName();
			// A "/" is prefixed so the font's unique name reads as a PDF name operand, followed by
			// the size and gray-fill operators.
			addEntry(Names.DA, new PrimitiveString(this, "/" + font_name + " 0 Tf 0 g"));
			addEntry(Names.MK, new PrimitiveDictionary());
 			// The rectangle does not depend on any argument; as a PDF Rect it spans 290.68314 -
 			// 175.15521 ≈ 115.5 wide by 708.6063 - 682.51935 ≈ 26.1 high.
 			float[] fields = new float[]{175.15521f,682.51935f,290.68314f,708.6063f};
			addEntry(Names.RECT, new PrimitiveArrayOfFloats(fields));
		}
	}
}
