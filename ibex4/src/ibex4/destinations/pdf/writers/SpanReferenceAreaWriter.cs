/*
 * Writes a span reference area inside its allocation and content transforms. The children of a
 * SpanReferenceArea_All are written as they are. A right-to-left SpanReferenceArea_None first has
 * its columns reversed for the current region and is then written. Any other subclass has its
 * transforms pushed and popped with nothing written.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.regions;

namespace ibex4.destinations.pdf.writers {
    internal class SpanReferenceAreaWriter : IDCollector, IPDFWriter {
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            // The direct cast requires the object to be a SpanReferenceArea.
            SpanReferenceArea sra = (SpanReferenceArea) obj;

            Transform allocation_transform = TransformationHelper.makeAllocationTransform(tstack, sra);
            tstack.push(allocation_transform);

            Transform content_transform = TransformationHelper.makeContentTransform(tstack, sra);
            tstack.push(content_transform);

            if(sra is SpanReferenceArea_All) {
                WriterFactory.writeEnumerable(adapter, stack, tstack, sra, add_objects, pass_type);
            }
            else if(sra is SpanReferenceArea_None) {
                SpanReferenceArea_None rraw = (SpanReferenceArea_None)sra;
                if(sra.getRTL()) {
                    // The reversal changes the area itself before its children are enumerated.
                    rraw.reverseColumnsforRTL(adapter.getRC(), stack.getRegion());
                }
                WriterFactory.writeEnumerable(adapter, stack, tstack, sra, add_objects, pass_type);
            } // else do nothing
            tstack.pop();

            tstack.pop();
        }
    }//SpanReferenceAreaWriter
}
