/*
 * Writes a list item in the same way as a list block, except that it does not enumerate children.
 * Instead it writes only the label and then the body, each only when present, under the content
 * transform. The background comes before them and the borders after.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers {
    /// <summary>
    /// Actually just makes the allocation transform for both pass1 and
    /// pass2 stage then writes the label and the body of the list item
    /// </summary>
    internal class PDFFOListItemWriter : IDCollector, IPDFWriter {
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            // The direct cast means the caller must pass an FOListItem or null; null returns
            // without writing anything.
            FOListItem fob = (FOListItem)obj;
            if (fob == null) {
                return;
            }
            collectIdsAndIndexKeys(adapter, stack, tstack, fob, add_objects);

            Transform allocation_transform = TransformationHelper.makeAllocationTransform(tstack, fob);
            tstack.push(allocation_transform);

            adapter.writeBackground(stack, tstack, fob, true, add_objects); //true = clip images

            Transform content_transform = TransformationHelper.makeContentTransform(tstack, fob);
            tstack.push( content_transform );
            ObjectWithAttributes label = fob.getLabel();
            if (label != null) {
                WriterFactory.write(adapter, stack, tstack, label, add_objects, pass_type);
            }

            ObjectWithAttributes body =  fob.getBody();
            if (body != null) {
                WriterFactory.write(adapter, stack, tstack, body, add_objects, pass_type);
            }
            // The content transform is popped before the borders so that they are placed in
            // allocation coordinates; the final pop restores the caller's stack.
            tstack.pop();

            adapter.writeBorders(stack, tstack, fob, add_objects);
            tstack.pop();
        }
    }//PDFFOListItemWriter
}
