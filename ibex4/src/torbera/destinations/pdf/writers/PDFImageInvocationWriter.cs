/*
 * Turns a laid-out image block into an image invocation object on a PDF page. Each writer fetches
 * the image's XObject from the page's PDF rendering context and copies rotation, position, scaled
 * size and clipping area from the block and image. It then adds the invocation to the page. The
 * PNG, GIF and BMP writers inherit the raster path unchanged, and the vector writer also passes
 * the block's raw-to-scaled ratios.
 */
using torbera.destinations.pdf;
using xslfo.interfaces;
using xslfo.logical.blocks;
using torbera.logical;
using xslfo.renderer;

namespace torbera.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFImageInvocationWriter.
	/// </summary>
	internal class PDFImageInvocationJPEGWriter : IPDFImageInvocationWriter
	{
		public void write(PDFPage page, LogicalImage image, ImageBlock block)
		{
			PDFRenderingContext rc = (PDFRenderingContext)page.getRC();
			// The cast requires the rendering context to return an ImageXObject for this image;
			// any other XObject type throws InvalidCastException here.
			ImageXObject iXObject = (ImageXObject)rc.getImageXObject(image);
			NonVectorImageInvocation invocation = new NonVectorImageInvocation(iXObject);
			invocation.setRotation(block.getRotation());
			invocation.setAttributeSource(block);
			invocation.setX(block.area_x);
			invocation.setY(block.area_y);
			invocation.setScaledWidthAndHeight(block.getScaledWidth(), block.getScaledHeight());
			invocation.setClippingArea(image.getClippingArea());
			page.addObject(invocation);
		}
	}
	internal class PDFImageInvocationPNGWriter : PDFImageInvocationJPEGWriter
	{}
	internal class PDFImageInvocationGIFWriter : PDFImageInvocationJPEGWriter
	{}
	internal class PDFImageInvocationBMPWriter : PDFImageInvocationJPEGWriter
	{}
	internal class PDFImageInvocationVectorWriter : IPDFImageInvocationWriter
	{
		public void write(PDFPage page, LogicalImage image, ImageBlock block)
		{
			PDFRenderingContext rc = (PDFRenderingContext)page.getRC();
			VectorImageFormXObject iXObject = (VectorImageFormXObject)rc.getImageXObject(image);
			VectorImageInvocation invocation = new VectorImageInvocation(iXObject);
			invocation.setRotation(block.getRotation());
			invocation.setAttributeSource(block);
			invocation.setX(block.area_x);
			invocation.setY(block.area_y);
			invocation.setScaledWidthAndHeight(block.getScaledWidth(), block.getScaledHeight());
			// Only the vector path receives these ratios between the image's raw and scaled
			// dimensions.
			invocation.setRawToScaledRatios (block.getRawToScaledRatioWidth(), block.getRawToScaledRatioHeight());
			invocation.setClippingArea(image.getClippingArea());
			page.addObject(invocation);
		}
	}
}
