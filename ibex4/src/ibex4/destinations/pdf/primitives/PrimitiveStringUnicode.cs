/*
 * Keeps the text of its base class but writes it through the context's Unicode string writer for
 * the containing object, instead of through letter coding and escaping.
 */
namespace ibex4.destinations.pdf.primitives
{
using ibex4.collections;
using ibex4.renderer;

class PrimitiveStringUnicode : PrimitiveString
{
	public PrimitiveStringUnicode(PDFObject container, string u) : base(container, u)
	{
	}

	public override void writeAsPDF(RenderingContext rc)
	{
		if (_contents != null)
		{
			short font_handle = rc.getFallbackFontHandle();
			Run r = new Run(12.0f, font_handle, 0);
			rc.writePotentiallyEncryptedStringAsUnicode(getContainingObject(), _contents);			
		}
	}
}

}
