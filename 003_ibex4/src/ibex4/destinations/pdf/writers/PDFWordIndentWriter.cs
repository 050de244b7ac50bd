using System;
using System.Drawing.Imaging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.fonts;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.utils;
using ibex4.collections;
using ibex4.exceptions;
namespace ibex4.destinations.pdf.writers
{
	//--------------------------------------------------------------------
	// Class PDFWordIndentWriter
	//--------------------------------------------------------------------
	class PDFWordIndentWriter : PDFFOWordWriter
	{
		//--------------------------------------------------------------------
		public override void write(AreaStack stack, PDFPage page, Object obj)
		{
		}
	}
}
