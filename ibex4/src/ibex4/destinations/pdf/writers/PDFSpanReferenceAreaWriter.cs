/*
 * Writes a span reference area by handing its normal-flow reference areas to
 * PDFWriterFactory.write, which pushes each one onto the area stack while it writes itself. The
 * object is cast directly, so anything other than a SpanReferenceArea throws InvalidCastException.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.interfaces;
using ibex4.regions;
using ibex4.exceptions;
using ibex4.collections;
namespace ibex4.destinations.pdf.writers
{
	//--------------------------------------------------------------------
	// Class PDFSpanReferenceAreaWriter
	// Writes out the SpanReferenceArea
	//--------------------------------------------------------------------
	class PDFSpanReferenceAreaWriter: IDCollector, IPDFWriter
	{

		//--------------------------------------------------------------------
		
		public void write(
						AreaStack stack,
						PDFPage page,
						object obj)
		{
			SpanReferenceArea spanReferenceAArea = (SpanReferenceArea)obj;
			PDFWriterFactory.write(stack, page, spanReferenceAArea.getNFRAs());
		}
	}
}
