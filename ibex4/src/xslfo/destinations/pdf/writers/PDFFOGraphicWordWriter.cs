/*
 * Writes an inline graphic word. Borders are placed from the word's own coordinates, then any
 * writable image block draws itself, and last the word is passed to appendToHyperlink.
 */
using System;
using xslfo.collections;
using xslfo.constants;
using torbera.destinations.pdf;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.logical.blocks;
using xslfo.properties;
using xslfo.utils;
namespace xslfo.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFFOGraphicWordWriter.
	/// </summary>
	internal class PDFFOGraphicWordWriter: PDFFOWordWriter
	{

		public override void write(PDFPage page, Object obj)
		{
			FOWordGraphic word = (FOWordGraphic)obj;
			if(obj == null)
				return;
			
			writeBordersBasedOnWordXY(page, word);
			
			ImageBlock writableGraphics = word.getWritableGraphics();
			if(writableGraphics != null)
				writableGraphics.write(page);
			appendToHyperlink(page, word);
		}
	}
}
