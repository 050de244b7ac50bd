/*
 * Writes one image block to PDF output. Objects that are not an ImageBlock are skipped. The
 * block's ids and index keys are recorded, and the block's clipping area is copied onto its image.
 * The image is then handed to the invocation writer that WriterFactory picks for its type, and an
 * IbexException is thrown if there is none.
 */
namespace ibex4.destinations.pdf.writers {
    using System;
    using ibex4.collections;
    using ibex4.constants;
    using ibex4.exceptions;
    using ibex4.interfaces;
    using ibex4.logical;
    using ibex4.logical.blocks;
    using ibex4.renderer;

    internal class PDFImageBlockWriter : IDCollector, IPDFWriter {
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            ImageBlock ib = obj as ImageBlock;
            if (ib == null) {
                return;
            }
            // Ids are collected before the null-image check, so a block with no image still
            // records its ids and index keys.
            collectIdsAndIndexKeys(adapter, stack, tstack, ib, add_objects);
            LogicalImage image = ib.getImage();
            if (image == null) {
                return;
            }
            // The invocation writers read clipping from the image, not the block, so the copy must
            // happen before dispatch.
            image.setImageClippingArea(ib.getClippingArea());
            IPDFImageInvocationWriter writer = WriterFactory.getImageInvocationWriter(image);
            if (writer == null) {
                throw new IbexException("Cannot find a PDF writer for Object of type '" + image.GetType().Name + "'");
            }
            writer.write(adapter, tstack, image, ib, add_objects);
        }
    }
}
