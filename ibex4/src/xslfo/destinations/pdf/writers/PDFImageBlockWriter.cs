/*
 * Writes an image block by recording its ids, copying the block's clipping area onto its image,
 * and delegating to the invocation writer the factory selects for that image. A block with no
 * image writes nothing.
 */
using torbera.logical;
using xslfo.collections;
using xslfo.constants;
using torbera.destinations.pdf;
using torbera.destinations.pdf.writers;
using xslfo.interfaces;
using xslfo.logical.blocks;
using xslfo.utils;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFImageBlockWriter.
	/// </summary>
	internal class PDFImageBlockWriter: IDCollector, IPDFWriter
	{
		public void write(PDFPage page, object obj)
		{
			ImageBlock imageBlock = obj as ImageBlock;
			if(imageBlock == null)
				return;
			collectIds(page, imageBlock);
			LogicalImage image = imageBlock.getImage();
			if(image != null)
			{
				image.setImageClippingArea(imageBlock.getClippingArea());
				IPDFImageInvocationWriter writer = PDFWriterFactory.getImageInvocationWriter(image);
				// An image type with no writer in the factory stops rendering with an exception
				// naming that type.
				if(writer == null)
                    throw new torbera.exceptions.TORBERAException("Cannot find a PDF writer for Object of type '" + image.GetType().Name + "'");
				
				writer.write(page, image, imageBlock);
				
			}
		}
	}
}
