/*
 * Holds text as a StringBuilder and writes it as a PDF string through the rendering context. The
 * context may encrypt it for the containing object. A null contents writes nothing.
 */
namespace ibex4.destinations.pdf.primitives
{
using System;
using System.Text;
using ibex4.collections;
using ibex4.renderer;

class PrimitiveString : Primitive
{
	protected StringBuilder _contents;

	public PrimitiveString(PDFObject container, string u) : base(container)
	{
		_contents = new StringBuilder(u);
	}

	public override void writeAsPDF(RenderingContext rc)
	{
		if (_contents != null)
		{
			// The text is coded as letters through a 12-point run in the fallback font, then
			// escaped into the bytes that are written.
			Int16 font_handle = rc.getFallbackFontHandle();
			Run r = new Run(12.0f, font_handle, 0);
			GenericList coded_letters = r.convertStringToLetters(rc, _contents, font_handle);
			StringBuilder bytes = r.escapeTextInPlace(rc, coded_letters);

			rc.writePotentiallyEncryptedString(getContainingObject(), bytes);
		}
	}
}

}
