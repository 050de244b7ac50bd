/*
 * Writes a string like its base class, but after escaping it rewrites each three-character
 * sequence of backslash, backslash, n into backslash and r before writing.
 */
namespace ibex4.destinations.pdf.primitives
{
using System;
using System.Text;
using ibex4.collections;
using ibex4.renderer;

class PrimitiveDefaultValueString : PrimitiveString
{
	public PrimitiveDefaultValueString(PDFObject container, string u) : base(container, u)
	{
	}

	public override void writeAsPDF(RenderingContext rc)
	{
		if (_contents != null)
		{
			Int16 font_handle = rc.getFallbackFontHandle();
			Run r = new Run(12.0f, font_handle, 0);
			GenericList coded_letters = r.convertStringToLetters(rc, _contents, font_handle);
			StringBuilder bytes = r.escapeTextInPlace(rc, coded_letters);
			bytes.Replace("\\\\n", "\\r");

			rc.writePotentiallyEncryptedString(getContainingObject(), bytes);
		}
	}
}

}
