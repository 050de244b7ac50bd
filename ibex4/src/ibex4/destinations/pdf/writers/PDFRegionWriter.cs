/*
 * Writes one FORegion to a PDF page in a fixed order. Ids and index keys are collected first, then
 * the background is written, then the span reference areas of the main reference area. The borders
 * come last, so they follow all the content in the output. Only a BodyRegion also writes its
 * before-float area ahead of the main area and its footnote area after it.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.exceptions;
using ibex4.regions;
using ibex4.interfaces;
using ibex4.collections;
namespace ibex4.destinations.pdf.writers
{
	//--------------------------------------------------------------------
	// Class PDFRegionWriter
	// Writes out an FORegion
	//--------------------------------------------------------------------
	class PDFRegionWriter: IDCollector, IPDFWriter
	{
		//--------------------------------------------------------------------
		public void write(AreaStack stack,
						PDFPage page,
						object obj)
		{
			if(!(obj is FORegion))
			{
				return;
			}
			FORegion region = (FORegion)obj;
			if(region == null)
			{
				return;
			}

			this.collectIdsAndIndexKeys(page, region);

			PDFBorderWriter.writeBackground(stack, page, region);

			if(region is BodyRegion)
			{
				PDFWriterFactory.write(stack, page, region.getBeforeFloatReferenceArea().getSRAs());
			}
			PDFWriterFactory.write(stack, page, region.getMainReferenceArea().getSRAs());

			if(region is BodyRegion)
			{
				PDFWriterFactory.write(stack, page, region.getFootnoteReferenceArea().getSRAs());
			}

			PDFBorderWriter.writeBorders(stack, page, region);
		}
	}
}
