/*
 * Writes a subregion by pushing its allocation and content transforms and writing its list of span
 * reference areas inside them. Unlike RegionWriter, it collects no ids and writes no background or
 * borders.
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
    internal class SubRegionWriter : IDCollector, IPDFWriter {
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            // Objects other than a SubRegion are ignored.
            if (!(obj is SubRegion)) {
                return;
            }
            SubRegion SubRegion = (SubRegion)obj;
            if (SubRegion == null) {
                return;
            }

            Transform allocation_transform = TransformationHelper.makeAllocationTransform(tstack, SubRegion);
            tstack.push(allocation_transform);
            Transform content_transform = TransformationHelper.makeContentTransform(tstack, SubRegion);
            tstack.push( content_transform);
            // The span reference areas are written as one GenericList under the content transform,
            // then both transforms are popped.
            WriterFactory.writeGenericList(adapter, stack, tstack, SubRegion.getSRAs(), add_objects, pass_type);

            tstack.pop();

            tstack.pop();
        }
    }//SubRegionWriter
}
