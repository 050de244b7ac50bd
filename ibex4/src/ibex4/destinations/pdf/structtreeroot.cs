/*
 * A PDF dictionary with a stream, built from an object number and a never-compress flag, that adds
 * itself to the output list as one rendered object.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
	class StructTreeRoot:PDFDictionaryWithStream
	{
		public StructTreeRoot(int number, bool never_compress)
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
