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
		public override void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type)
		{
		}
	}
}
