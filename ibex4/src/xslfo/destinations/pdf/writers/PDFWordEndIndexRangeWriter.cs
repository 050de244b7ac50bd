/*
 * Marks the end of an index range and draws nothing. The keys from properties 222 and 226 go to
 * saveIndexEntryRangeEnd with the current logical page number, matching what the begin-range
 * writer saves for the start.
 */
using System;
using xslfo.datatypes;
using xslfo.logical;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.constants;
using xslfo.properties;
using xslfo.renderer;
using xslfo.utils;
using torbera.utils;
using torbera.interfaces;
using torbera.destinations.pdf;
using torbera.destinations.pdf.fonts;

namespace xslfo.destinations.pdf.writers
{
	internal class PDFWordEndIndexRangeWriter : PDFFOWordWriter
	{
		public override void write(PDFPage page, object obj)
		{
			FOWordEndIndexRange fowbeir = (FOWordEndIndexRange) obj;

			if(obj == null) return;

			RenderingContext rc = page.getRC();

			// Without a rendering context, no range end is saved.
			if(rc != null)
			{
				String startIndexKey = fowbeir.get(222).getString(fowbeir);
				String rangeKey = fowbeir.get(226).getString(fowbeir);

				rc.saveIndexEntryRangeEnd(startIndexKey, rangeKey, page.getLogical().getLogicalPageNumber());
			}
		}
	}
}
