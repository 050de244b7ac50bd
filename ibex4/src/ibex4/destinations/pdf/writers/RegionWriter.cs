/*
 * Writes a region. After collecting ids it pushes the allocation transform, writes the background,
 * pushes the content transform and opens clipping. Inside the clip it writes the main area, and
 * for a body region also the before-float area ahead of it and the footnote area after it.
 * Clipping ends before the content transform is popped for the borders. The start and end
 * extension regions are written last, after both pops, so they sit in the caller's coordinates
 * rather than this region's.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.regions;

namespace ibex4.destinations.pdf.writers {
    /// <summary>
    /// Actually just makes the allocation transform for both pass1 and pass2
    /// stage
    /// </summary>
    internal class RegionWriter : IDCollector, IPDFWriter {
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            if (!(obj is FORegion)) {
                return;
            }
            FORegion region = (FORegion)obj;
            if (region == null) {
                return;
            }
            collectIdsAndIndexKeys(adapter, stack, tstack, region, add_objects);
            Transform allocation_transform = TransformationHelper.makeAllocationTransform(tstack, region);
            tstack.push(allocation_transform);
            adapter.writeBackground(stack, tstack, region, true, add_objects); 
            Transform content_transform = TransformationHelper.makeContentTransform(tstack, region);
            tstack.push(content_transform);

            ClippingHelper.startClipping(adapter, tstack, region, add_objects);
            // Only an FORegionBody has its before-float and footnote areas written; the footnote
            // area is skipped when it is null.
            if (region is FORegionBody) {
                WriterFactory.write(adapter, stack, tstack, region.getBeforeFloatReferenceArea(), add_objects, pass_type);
            }
            WriterFactory.write(adapter, stack, tstack, region.getMainReferenceArea(), add_objects, pass_type);
            if (region is FORegionBody) {
                FootnoteReferenceArea fra = region.getFootnoteReferenceArea();
                if (fra != null)
                    WriterFactory.write(adapter, stack, tstack, fra, add_objects, pass_type);
            }
            // Clipping is stopped while the content transform is still pushed, which matches where
            // startClipping was called.
            ClippingHelper.stopClipping(adapter, tstack, region, add_objects);

            tstack.pop();
            adapter.writeBorders(stack, tstack, region, add_objects);
            tstack.pop();

            WriterFactory.write(adapter, stack, tstack, region.getExtensionRegionStart(), add_objects, pass_type);
            WriterFactory.write(adapter, stack, tstack, region.getExtensionRegionEnd(), add_objects, pass_type);
        }
    }//RegionWriter
}
