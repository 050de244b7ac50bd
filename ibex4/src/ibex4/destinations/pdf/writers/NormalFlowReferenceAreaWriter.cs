using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.visitors;

namespace ibex4.destinations.pdf.writers {
    /// <summary>
    /// prepares the region to write to PDF by setting transforms.
    /// </summary>
    internal class NormalFlowReferenceAreaWriter : IDCollector, IPDFWriter {
        /// <summary>
        /// A direct cast. Floats are written after the normal flow content, and change bars last of
        /// all, so each is drawn over what came before.
        /// </summary>
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            
            NormalFlowReferenceArea nfra = (NormalFlowReferenceArea)obj;

            Transform allocation_transform = TransformationHelper.makeAllocationTransform(tstack, nfra);
            tstack.push(allocation_transform);

            Transform content_transform = TransformationHelper.makeContentTransform(tstack, nfra);
            tstack.push(content_transform);

            WriterFactory.writeEnumerable(adapter, stack, tstack, nfra, add_objects, pass_type);
	        // now output the floats descendants of this refarea after NormalFlowRefArea is done
            // i.e. pictorial content in this nfra's rendering space does not overwrite the float content rectangle
            // which should be included in the nfra's rendering surface as is part of the layout of this nfra.
            WriterFactory.writeGenericList(adapter, stack, tstack, nfra.getFloatsDescendantFromThisRefArea(), add_objects, pass_type);

            RenderingContext rc = adapter.getRC();
            // Change bars are processed only when the context reports that the document uses them.
            if (rc != null && rc.getChangeBarsUsedInThisDocument()) {
                renderChangeBars(adapter, stack, tstack, nfra, add_objects);
            }

            tstack.pop();

            tstack.pop();
        }

        /**
         * Render all change bars in the passed FO object.
         * NOTE: Currently only done for a single NormalFlowReferenceArea which
         * is the outer element whose extent I pass in.
         */
        private void renderChangeBars(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, NormalFlowReferenceArea nfra, bool add_objects) {
            RenderingContext rc = adapter.getRC();
            if (rc == null) { // for unit test
                return;
            }
            // The change bar block lists are cleared before the visitor runs and again after, so
            // nothing carries over between reference areas.
            rc.clearChangeBarBlockLists();
            GenericList list = new GenericList(); // fill with change bars
            SetBlocksForChangeBarVisitor visitor =
                 new SetBlocksForChangeBarVisitor(rc, list);
            nfra.accept(visitor);
            if (!list.empty()) {
                // First pass: must update model info to reflect child sizes:
                foreach (ChangeBar bar in list) {
                    // Every bar's size must be updated before any bar is drawn.
                    bar.updateDimensions(nfra);
                }
                // Second pass: render the bars that should be rendered
                foreach (ChangeBar bar in list) {
                    if (bar.getShouldBeRendered()) {
                        renderChangeBar(adapter, stack, tstack, nfra, bar, add_objects);
                    }
                }
            }
            rc.clearChangeBarBlockLists();
        }

        /**
         * Render the specified change bar.
         * This is the actual bar, rather than the area containing it.
         * NOTE: This creates a rectangle.
         */
        private void renderChangeBar(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, NormalFlowReferenceArea nfra, ChangeBar bar, bool add_objects) {
            // A bar of zero width is skipped, and its colour is not set.
            int thickness = bar.get(Ids.CHANGE_BAR_WIDTH).getMps(bar);
            if (thickness == 0) {
                return; // Don't bother
            }
            String col_str = bar.get(Ids.CHANGE_BAR_COLOR).getSpecifiedWithUnits();
            bar.background_color = ibex4.color.ColorFactory.make(col_str);
            // Represents the offset into the margin far from the text margin:
            int offset = bar.get(Ids.CHANGE_BAR_OFFSET).getMps(bar);

            bar.allocation_inline_progression_dimension = thickness;
            bar.content_inline_progression_dimension = thickness;
            String barPlacement = bar.get(Ids.CHANGE_BAR_PLACEMENT).getSpecifiedWithUnits();
            String side = "left";
            bool ltr = true;
            // Even logical pages count as ro, which swaps the inside and outside sides.
            bool ro = !adapter.getRC().getLogicalPageNumberIsOdd();
            String dir = bar.get(Ids.WRITING_MODE).getSpecifiedWithUnits();
            // Any writing-mode other than lr-tb is treated as right to left for start and end.
            if (!dir.Equals("lr-tb")) {
                ltr = false;
            }
            // An unrecognised placement leaves the bar on the left.
            if ("left".Equals(barPlacement)) {
                side = "left";
            } 
            else if ("right".Equals(barPlacement)) {
                side = "right";
            } 
            else if ("start".Equals(barPlacement)) {
                if (ltr) {
                    side = "left";
                } else {
                    side = "right";
                }
            } 
            else if ("end".Equals(barPlacement)) {
                if (ltr) {
                    side = "right";
                } else {
                    side = "left";
                }
            } 
            else if ("inside".Equals(barPlacement)) {
                if (ro) {
                    side = "right";
                } else {
                    side = "left";
                }
            } 
            else if ("outside".Equals(barPlacement)) {
                if (ro) {
                    side = "left";
                } else {
                    side = "right";
                }
            }
            // The bar is centred on a line offset outside the area. With width 100000, offset 5000
            // and thickness 2000, a right bar starts at 104000 and a left bar at -6000.
            if ("right".Equals(side)) {
                bar.allocation_offset_left_edge = nfra.allocation_inline_progression_dimension
                    + offset - (thickness / 2);
            }
            else {
                // The bar is not inside...
                bar.allocation_offset_left_edge = -offset - (thickness / 2);
            }
            String length = bar.get(Ids.CHANGE_BAR_STYLE).getSpecifiedWithUnits();
            // The bar is placed relative to the containing reference area. It is drawn as a
            // background only.
            bar.transform_basis =  transformation_basis.containing_reference_area_including_normals;
            tstack.push(TransformationHelper.makeAllocationTransform(tstack, bar));
            adapter.writeBackground(stack, tstack, bar, true, add_objects); // true = clip images
            tstack.pop();
        }

    }//NormalFlowReferenceAreaWriter
}
