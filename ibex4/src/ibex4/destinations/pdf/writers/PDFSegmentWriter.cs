/*
 * Turns a Segment into a StraightLine between its absolute end points, with the segment's line
 * width and background colour, and adds it under the current top transform with the segment's z
 * index. Other objects are ignored.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers {
    internal class PDFSegmentWriter : PDFSegmentListHolderWriter {
        public override void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            if (!(obj is Segment)) {
                return;
            }
            Segment seg = (Segment)obj;
            StraightLine sl = new StraightLine(seg.absoluteX1, seg.absoluteY1, seg.absoluteX2
                , seg.absoluteY2, seg.lineWidth, seg.background_color);
            adapter.addObject(tstack.peek(), sl, seg.z_index, add_objects);
        }
    }//PDFSegmentWriter
}
