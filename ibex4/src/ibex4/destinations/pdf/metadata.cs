/*
 * A PDF dictionary with a stream, built from an object number and a never-compress flag, that adds
 * itself to the output object list as a single rendered object.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.logging;
using ibex4.utils.metadata;

namespace ibex4.destinations.pdf
{
	/// <summary>
	/// http://www.adobe.com/devnet/xmp/pdfs/pdf_a.html
	/// </summary>
	class Metadata:PDFDictionaryWithStream
	{
		public Metadata(int number, bool never_compress)
			:base(number, never_compress)
		{
		}

		public virtual void makePDFObjects(RenderingContext rc,
												GenericList objs)
		{
			objs.push_back(new RenderedObject(rc, this));
		}
	}
}
