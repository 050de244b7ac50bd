/*
 * Dispatches PDF writing. write walks a collection of areas and pushes each one onto the AreaStack
 * for the length of its own write, so nested writes see their ancestors. getImageInvocationWriter
 * chooses an image writer from the image's runtime type. The four static writers are single shared
 * instances, created once with the class.
 */
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.regions;
using ibex4.imageloaders;
namespace ibex4.destinations.pdf.writers
{
	//--------------------------------------------------------------------
	// Class PDFWriterFactory
	// 
	//--------------------------------------------------------------------
	class PDFWriterFactory
	{
		public static readonly IPDFWriter wordWriter = new PDFFOWordWriter();
		public static readonly IPDFWriter wordBreakWriter = new PDFFOWordBreakWriter();
		public static readonly IPDFWriter inlineStartMarkerWriter = new PDFInlineStartMarkerWriter();
		public static readonly IPDFWriter continuationStartMarkerWriter = new PDFInlineContinuationMarkerWriter();

		//--------------------------------------------------------------------

		private PDFWriterFactory()
		{
		}

		//--------------------------------------------------------------------
		// Writes all objects in the passed collection
		// The objects are pushed onto the stack during writing
		//--------------------------------------------------------------------

		public static void write(AreaStack stack, PDFPage page, ICollection collection)
		{
			if (collection == null || collection.Count == 0)
			{
				return;
			}
			// The foreach casts every element to ObjectWithAttributes, so an element of any other
			// type throws InvalidCastException.
			foreach (ObjectWithAttributes child in collection)
			{
				// Push and pop bracket the child's write, which can call back into this method for
				// its own children. The stack depth therefore follows the nesting of the areas.
				stack.push(child);
				child.write(stack, page);
				stack.pop();
			}
		}

		//--------------------------------------------------------------------

		public static IPDFImageInvocationWriter getImageInvocationWriter(LogicalImage image)
		{
			// The type checks run in order and the first match wins. Each call returns a new
			// writer, and a null or unrecognised image gives null.
			if(image is LogicalImageJPEG)
			{
				return new PDFImageInvocationJPEGWriter();
			}
			else
			if(image is LogicalImagePNG)
			{
				return new PDFImageInvocationPNGWriter();
			}
			else
			if(image is LogicalImageGIF)
			{
				return new PDFImageInvocationGIFWriter();
			}
			else
			if(image is VectorImage)
			{
				return new PDFImageInvocationVectorWriter();
			}
			else
			if(image is LogicalImageBMP)
			{
				return new PDFImageInvocationBMPWriter();
			}
			return null;
		}
	}
}
