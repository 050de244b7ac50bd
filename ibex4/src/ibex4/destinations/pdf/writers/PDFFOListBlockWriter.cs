/*
 * Writes a list block. It collects the block's ids and index keys, pushes the allocation
 * transform, and writes the background with images clipped. It then pushes the content transform
 * for the children and pops it again, so the borders are drawn in allocation space after the
 * content.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers {
    /// <summary>
    /// Actually just makes the allocation transform for both pass1 and pass2
    /// stage
    /// </summary>
    internal class PDFFOListBlockWriter : IDCollector, IPDFWriter {

        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            // Any object that is not an FOListBlock, including null, is ignored.
            ibex4.formattingobjects.FOListBlock fob = obj as ibex4.formattingobjects.FOListBlock;
            if (fob == null) {
                return;
            }
            collectIdsAndIndexKeys(adapter, stack, tstack, fob, add_objects);
            Transform allocation_transform = TransformationHelper.makeAllocationTransform(tstack, fob);
            tstack.push(allocation_transform);
            adapter.writeBackground(stack, tstack, fob, true, add_objects); //true = clip images


            Transform content_transform = TransformationHelper.makeContentTransform(tstack, fob);
            tstack.push(content_transform);
            WriterFactory.writeEnumerable(adapter, stack, tstack, fob, add_objects, pass_type);

            tstack.pop();

            adapter.writeBorders(stack, tstack, fob, add_objects);
            // Each push is matched by a pop, so the stack is left as the caller gave it.
            tstack.pop();
        }
    }//PDFFOListBlockWriter
}
