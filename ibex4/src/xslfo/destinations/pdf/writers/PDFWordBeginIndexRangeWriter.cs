/*
 * Records where an index range starts instead of drawing anything. The keys from properties 222
 * and 221 are saved on the rendering context with the current logical page number. The end-range
 * writer saves the keys from 222 and 226 the same way.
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
	internal class PDFWordBeginIndexRangeWriter : PDFFOWordWriter
	{
		public override void write(PDFPage page, object obj)
		{
			FOWordBeginIndexRange fowbeir = (FOWordBeginIndexRange) obj;

			if(obj == null) return;

			RenderingContext rc = page.getRC();

			// Without a rendering context, nothing is recorded.
			if(rc != null)
			{
				String startIndexKey = fowbeir.get(222).getString(fowbeir);
				String rangeKey = fowbeir.get(221).getString(fowbeir);

				rc.saveIndexEntryRangeStart(startIndexKey, rangeKey, page.getLogical().getLogicalPageNumber());
			}
		}
	}
}
