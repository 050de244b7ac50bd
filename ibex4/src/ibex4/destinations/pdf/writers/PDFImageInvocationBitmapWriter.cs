/*
 * Turns a LogicalImage inside an ImageBlock into an invocation object and adds it, with the
 * current transformation, through addImageWithTransform. Bitmaps go through BitmapInvocation and
 * vector images through VectorImageInvocation. Both writers ask a PDF rendering context for the
 * image's transparency group. That group goes into the image name pointer and into the invocation.
 * The JPEG, PNG, GIF and BMP writers add nothing and reuse the bitmap path unchanged.
 */
namespace ibex4.destinations.pdf.writers {

    using ibex4.collections;
    using ibex4.imageloaders;
    using ibex4.interfaces;
    using ibex4.logical;
    using ibex4.logical.blocks;
    using ibex4.renderer;
    
    internal class PDFImageInvocationBitmapWriter : AbstactImageInvocationWriter, IPDFImageInvocationWriter {
        public void write(WriterAdapter adapter, TransformationStack tstack, LogicalImage image, ImageBlock image_block, bool add_objects) {
            RenderingContext rc = adapter.getRC();
            // The group stays null when the rendering context is not a PDFRenderingContext, and
            // null is then passed to both getImageNamePointer and the invocation.
            PDFTransparencyGroupXObject group = null;
            if (rc is PDFRenderingContext) {
                PDFRenderingContext pdfRC = (PDFRenderingContext)adapter.getRC();
                group = pdfRC.getTransparencyGroupForImage(image);
            }
            BitmapInvocation invoker = new BitmapInvocation(image, getImageNamePointer(image, group), group, image_block.z_index, false);
            invoker.setScaledWidthAndHeight(image_block.getScaledWidth(), image_block.getScaledHeight());
            // The clipping area comes from the image, where PDFImageBlockWriter copied it from the
            // block.
            invoker.setClippingArea(image.getClippingArea());
            addImageWithTransform(adapter, tstack, invoker, image_block, add_objects);
        }
    }
    
    /// <summary>
    /// These empty subclasses behave exactly like PDFImageInvocationBitmapWriter, and only their
    /// type names differ.
    /// </summary>
    internal class PDFImageInvocationJPEGWriter : PDFImageInvocationBitmapWriter {
    }
    
    internal class PDFImageInvocationPNGWriter : PDFImageInvocationBitmapWriter {
    }
    
    internal class PDFImageInvocationGIFWriter : PDFImageInvocationBitmapWriter {
    }
    
    internal class PDFImageInvocationBMPWriter : PDFImageInvocationBitmapWriter {
    }
    
    internal class PDFImageInvocationVectorWriter : AbstactImageInvocationWriter, IPDFImageInvocationWriter {
        public void write(WriterAdapter adapter, TransformationStack tstack, LogicalImage image, ImageBlock image_block, bool add_objects) {
            RenderingContext rc = adapter.getRC();
            PDFTransparencyGroupXObject group = null;
            if (rc is PDFRenderingContext) {
                PDFRenderingContext pdfRC = (PDFRenderingContext)adapter.getRC();
                group = pdfRC.getTransparencyGroupForImage(image);
            }
            // The cast throws InvalidCastException if the image handed to this writer is not a
            // VectorImage.
            VectorImageInvocation invoker = new VectorImageInvocation((VectorImage)image, getImageNamePointer(image, group), group, image_block.z_index, false);
            invoker.setScaledWidthAndHeight(image_block.getScaledWidth(), image_block.getScaledHeight());
            // Unlike the bitmap path, vector invocations also get the block's raw-to-scaled width
            // and height ratios.
            invoker.setRawToScaledRatios(image_block.getRawToScaledRatioWidth(), image_block.getRawToScaledRatioHeight());
            invoker.setClippingArea(image.getClippingArea());
            addImageWithTransform(adapter, tstack, invoker, image_block, add_objects);
        }
    }
}
