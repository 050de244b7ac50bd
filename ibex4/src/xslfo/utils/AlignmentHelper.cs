/*
 * Shifts the children of a laid-out reference area, or the formatted lines of a LineSet, so that
 * the stack sits at the before edge, centre or after edge of the content rectangle. The choice
 * comes from the string value of attribute id 94 and from the area's reference orientation. Each
 * align method reads that value, returns if AttributeValidator rejects it, and dispatches on
 * orientation to a helper. The helper measures the gap between the last or first child and the
 * matching content edge. A positive gap shifts every child and its contents by the full gap, or by
 * half for center; a zero or negative gap leaves everything in place. The LineSet version then
 * calls performPostLayoutExpansionAndAlignmentOfChildren, so the lines are already in their final
 * place when that call runs.
 */
using System;
using xslfo.formattingobjects;
using torbera.outline;
using xslfo.constants;
using xslfo.collections;
using xslfo.logical;
using xslfo.layout;
using xslfo.renderer;
using torbera;
using xslfo.interfaces;
namespace xslfo.utils
{
    class VerticalAlignmentHelperForCompositeBlock{
        /// <summary>
        /// Only AReferenceArea instances are aligned; any other composite returns at once. Within
        /// each orientation only the listed values act: after and center for ninety; after, before
        /// and center for two_seventy; after and center for zero or any other orientation. Any
        /// other value leaves the children where they are.
        /// </summary>
        public void align(RenderingContext rc,FOCompositeBlock comp) {

            if(! (comp is AReferenceArea)) return;

            string align = comp.get((short)94).getString(comp);
            
            if(! AttributeValidator.isValid(94,align)) return;

            GenericList blocks = comp.getChildren();

            // A null or empty child list leaves nothing to move.
            if(blocks == null || blocks.size() <= 0)
                return;

            switch(comp.traits_orientation)                {
                case eReferenceOrientation.one_eighty:
                    if("before".Equals(align) || "auto".Equals(align)) {
                        displayAlignBeforeOrAuto180(comp,blocks);
                    }
                    else if("center".Equals(align)) {
                        displayAlignCenter180(comp,blocks);
                    }
                    else if("after".Equals(align)) {
                        displayAlignAfter180(comp,blocks);
                    }
                    break;

                case eReferenceOrientation.ninety:
                    if("after".Equals(align)) {
                        displayAlignAfter90(comp,blocks);
                    }
                    else if("center".Equals(align)) {
                        displayAlignCenter90(comp,blocks);
                    }
                    break;

                case eReferenceOrientation.two_seventy:
                    if("after".Equals(align)) {
                        displayAlignAfter270(comp,blocks);
                    }
                    else if("before".Equals(align)) {
                        displayAlignBefore270(comp,blocks);
                    }
                    else if("center".Equals(align)) {
                        displayAlignCenter270(comp,blocks);
                    }
                    break;
                
                // Zero and every orientation not handled above share this branch; before and auto
                // are not acted on here.
                case eReferenceOrientation.zero:
                default:
                    // Compares the last child's rotation-aware bottom with the content bottom,
                    // which is area_content_y minus the content block-progression dimension. With
                    // content_y 1000 and content bpd 400 the bottom is 600. A last child ending at
                    // 700 gives delta 100, so after moves everything by -100 and center moves it
                    // by -50.
                    if("after".Equals(align) || "center".Equals(align)) {
                        
                        ObjectWithAttributes o = (ObjectWithAttributes)blocks.last();
                        int currentBottom = o.getBottomOfObjectConsideringRotation();

                        int spaceAfter = comp.area_content_y - comp.area_content_blockProgressionDimension;
                        int delta =  currentBottom - spaceAfter;
                        if("center".Equals(align)) {
                            // Integer division truncates, so an odd gap of 101 moves the stack by
                            // 50.
                            delta = delta / 2;
                        }
                        
                        // Children that already reach or pass the content bottom give a delta of
                        // zero or less and are not moved.
                        if(delta > 0) {
                            foreach(ObjectWithAttributes block in comp.getChildren()) {
                                // Each child and the objects inside it get the same offset, so
                                // they stay in step.
                                block.offsetObject(0, -1 * delta);
                                block.offsetChildren(0,-1 * delta);
                            }
                        }
                    }

                    break;

            }
        }
        /// <summary>
        /// Uses the first child rather than the last. Its area_y minus its bpd is compared with the
        /// content's area_y minus content bpd, and a positive difference moves all children by
        /// +delta in y. With a first child at y 900 and bpd 200 (giving 700) against content 1000
        /// and 400 (giving 600), every child moves by +100. Returns whether anything moved.
        /// </summary>
        private bool displayAlignBeforeOrAuto180(FOCompositeBlock comp, GenericList blocks) {
            
            if(blocks == null || blocks.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)blocks.first();

            int currentTop = o.area_y - o.area_blockProgressionDimension;
        
            int spaceAfter = (comp.area_content_y ) - comp.area_content_blockProgressionDimension;

            int delta = currentTop - spaceAfter;

            bool changes = false;
            if(delta > 0) {
                foreach(ObjectWithAttributes block in comp.getChildren()) {
                    block.offsetObject(0 , delta);
                    block.offsetChildren(0 , delta);            
                }
                changes = true;
            }
            return changes;       
        }
        /// <summary>
        /// Compares the last child's area_y directly with the content area_y, with no bpd term. If
        /// the content y is larger, every child moves by that difference in y; 1000 against 940
        /// gives +60.
        /// </summary>
        private bool displayAlignAfter180(FOCompositeBlock comp , GenericList blocks) {
            
            if(blocks == null || blocks.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)blocks.last();
            
            int currentBottom = o.area_y - 0;
            int spaceAfter    = comp.area_content_y  - 0 ;
            

            int delta =  spaceAfter - currentBottom;
          
            bool changes = false;
            if(delta > 0) {
                foreach(ObjectWithAttributes block in comp.getChildren()) {
                    block.offsetObject(0 , delta);
                    block.offsetChildren(0 , delta);            
                }
                changes = true;
            }
            return changes;
            
        }
        /// <summary>
        /// Uses the same gap as the after case, but applies only half of it and only when the gap
        /// is positive: 60 becomes +30, and 61 also becomes +30.
        /// </summary>
        private bool displayAlignCenter180(FOCompositeBlock comp , GenericList blocks) {
            if(blocks == null || blocks.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)blocks.last();
            
            int currentBottom = o.area_y - 0; 
            int spaceAfter    = comp.area_content_y  - 0; 
            

            int delta =  spaceAfter - currentBottom;
            
            bool changes = false;
            if(delta > 0) {
                
                delta = delta/2;
            
                foreach(ObjectWithAttributes block in comp.getChildren()) {
                    block.offsetObject(0 , delta);
                    block.offsetChildren(0 , delta);            
                }
                changes = true;
            }
            return changes;
        }
        /// <summary>
        /// Horizontal case: the last child's far edge is its area_x plus its bpd, compared with
        /// area_content_x plus the content bpd. A content edge of 500 against a child edge of 420
        /// moves every child by +80 in x.
        /// </summary>
        private bool displayAlignAfter90(FOCompositeBlock comp , GenericList blocks) {
            if(blocks == null || blocks.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)blocks.last();
            
            int currentRight = o.area_x  + o.area_blockProgressionDimension;
            int spaceAfter    = comp.area_content_x  + comp.area_content_blockProgressionDimension;
            

            int delta =  spaceAfter - currentRight;
            
            bool changes = false;
            if(delta > 0) {
                foreach(ObjectWithAttributes block in comp.getChildren()) {
                    block.offsetObject(delta , 0);
                    block.offsetChildren(delta , 0);            
                }
                changes = true;
            }
            return changes;
        }
        /// <summary>
        /// Same measure as displayAlignAfter90, with the positive gap halved by integer division
        /// before the shift.
        /// </summary>
        private bool displayAlignCenter90(FOCompositeBlock comp , GenericList blocks) {
            if(blocks == null || blocks.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)blocks.last();
            
            int currentRight = o.area_x  + o.area_blockProgressionDimension;
            int spaceAfter    = comp.area_content_x  + comp.area_content_blockProgressionDimension;
            

            int delta =  spaceAfter - currentRight;
            
            bool changes = false;
            if(delta > 0) {

                delta = delta / 2;

                foreach(ObjectWithAttributes block in comp.getChildren()) {
                    block.offsetObject(delta , 0);
                    block.offsetChildren(delta , 0);            
                }
                changes = true;
            }
            return changes;
        }
        /// <summary>
        /// Compares the last child's area_x with area_content_x; if the child's x is larger, every
        /// child moves by minus the difference in x. For example, 130 against 100 gives -30.
        /// </summary>
        private bool displayAlignAfter270(FOCompositeBlock comp , GenericList blocks) {
            if(blocks == null || blocks.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)blocks.last();

            int currentRight = o.area_x - 0;
            int spaceAfter    = comp.area_content_x - 0;
            

            int delta =  currentRight - spaceAfter;
            
            bool changes = false;
            if(delta > 0) {
                foreach(ObjectWithAttributes block in comp.getChildren()) {
                    block.offsetObject(-delta , 0);
                    block.offsetChildren(-delta , 0);            
                }
                changes = true;
            }
            return changes;
        }
        /// <summary>
        /// Skipped entirely when area_bpdLocked is set on the composite. Unlike the other helpers
        /// it returns nothing. It measures from the content's far edge (content x plus content bpd)
        /// back to the last child's x plus bpd. A positive difference moves the children by +delta
        /// in x; 600 against 520 gives +80.
        /// </summary>
        private void displayAlignBefore270(FOCompositeBlock comp , GenericList blocks) {
            if(comp.area_bpdLocked) return;

            if(blocks == null || blocks.size() < 1) return;

            int current = comp.area_content_x  + comp.area_content_blockProgressionDimension;
            
            ObjectWithAttributes o = (ObjectWithAttributes)blocks.last();
            int spaceAfter = o.area_x + o.area_blockProgressionDimension;
           
            int delta =  current - spaceAfter;

            if(delta > 0) {
                foreach(ObjectWithAttributes block in comp.getChildren()) {
                    block.offsetObject(delta , 0);
                    block.offsetChildren(delta , 0);
                }
            }
        }
        /// <summary>
        /// Same measure as displayAlignAfter270, with the positive gap halved: a gap of 30 becomes
        /// -15 in x.
        /// </summary>
        private bool displayAlignCenter270(FOCompositeBlock comp , GenericList blocks) {
            if(blocks == null || blocks.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)blocks.last();
            
            int currentLeft = o.area_x;
            int spaceAfter    = comp.area_content_x;
            

            int delta =  currentLeft - spaceAfter;
            
            bool changes = false;
            if(delta > 0) {

                delta = delta/2;

                foreach(ObjectWithAttributes block in comp.getChildren()) {
                    block.offsetObject(-delta , 0);
                    block.offsetChildren(-delta , 0);            
                }
                changes = true;
            }
            return changes;
        }
    
    }


    class AlignmentHelperForLineSet{
        /// <summary>
        /// Same dispatch as the composite version, applied to the lines from getFormattedLines and
        /// without a reference-area check. The two early returns also skip the closing
        /// performPostLayoutExpansionAndAlignmentOfChildren call. For ninety only after and center
        /// act; for two_seventy only after and center act.
        /// </summary>
        public void align(RenderingContext rc,LineSet comp) {

            string align = comp.get((short)94).getString(comp);
            
            if(! AttributeValidator.isValid(94,align)) return;

            GenericList lines = comp.getFormattedLines();

            // Only an empty non-null list stops here. A null list falls through: the orientation
            // helpers reject it, the zero case tests for null itself, and the post-layout call
            // still runs.
            if(lines != null && lines.Count <= 0)
                return;

            if(comp.traits_orientation == eReferenceOrientation.one_eighty) {
                if("before".Equals(align) || "auto".Equals(align)) {
                    displayAlignBeforeOrAuto180(comp,lines);
                }
                else if("center".Equals(align)) {
                    displayAlignCenter180(comp,lines);
                }
                else if("after".Equals(align)) {
                    displayAlignAfter180(comp,lines);
                }
            }
            else if(eReferenceOrientation.ninety == comp.traits_orientation) {
                if("after".Equals(align)) {
                    displayAlignAfter90(comp,lines);
                }
                else if("center".Equals(align)) {
                    displayAlignCenter90(comp,lines);
                }
            }
            else if(eReferenceOrientation.two_seventy== comp.traits_orientation) {
                if("after".Equals(align)) {
                    displayAlignAfter270(comp,lines);
                }
                else if("center".Equals(align)) {
                    displayAlignCenter270(comp,lines);
                }
            }
            else if(lines != null && ("after".Equals(align) || "center".Equals(align))) {
                ObjectWithAttributes o = (ObjectWithAttributes)lines.last();

                int actualLineSetBpd = o.area_y - o.area_blockProgressionDimension;
                int spaceAfter       = comp.area_content_y - comp.area_content_blockProgressionDimension;
                int delta =   actualLineSetBpd - spaceAfter;
                if("center".Equals(align)) {
                    delta = delta /2;
                }
                if(delta > 0) {
                    foreach(ObjectWithAttributes block in comp.getFormattedLines()) {
                        block.offsetObject(0 , -1 * delta);
                        block.offsetChildren(0 ,-1 * delta);
                    }
                }
            }

            // Called after any shift, so it sees the lines at their moved positions.
            comp.performPostLayoutExpansionAndAlignmentOfChildren(rc);
        }
        /// <summary>
        /// Mirrors the composite before/auto case using the first formatted line. A positive gap
        /// between its area_y minus bpd and the content's y minus bpd moves every line by +delta in
        /// y.
        /// </summary>
        private bool displayAlignBeforeOrAuto180(LineSet comp , GenericList lines) {
            
            if(lines == null || lines.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)lines.first();
            int currentTop = o.area_y - o.area_blockProgressionDimension;
            
            int spaceAfter = comp.area_content_y - comp.area_content_blockProgressionDimension;
            int delta =  currentTop - spaceAfter;
           
            bool changes = false;
            if(delta > 0) {
                foreach(ObjectWithAttributes block in comp.getFormattedLines()) {
                    block.offsetObject(0 , delta);
                    block.offsetChildren(0 , delta);            
                }
                changes = true;
            }
            return changes;
        }
        /// <summary>
        /// Same measure as the composite after case: content area_y minus the last line's area_y,
        /// applied in full when positive.
        /// </summary>
        private bool displayAlignAfter180(LineSet comp , GenericList lines) {
            if(lines == null || lines.size() < 1) return false;
            
            ObjectWithAttributes o = (ObjectWithAttributes)lines.last();

            int currentBottom = o.area_y - 0;
            int spaceAfter    = comp.area_content_y - 0;
            

            int delta =  spaceAfter - currentBottom;
            
            bool changes = false;
            if(delta > 0) {
                foreach(ObjectWithAttributes block in comp.getFormattedLines()) {
                    block.offsetObject(0 , delta);
                    block.offsetChildren(0 , delta);            
                }
                changes = true;
            }
            return changes;
        }
        /// <summary>
        /// Half of the after180 gap, truncated, applied only when the gap is positive.
        /// </summary>
        private bool displayAlignCenter180(LineSet comp , GenericList lines) {
            if(lines == null || lines.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)lines.last();

            int currentBottom = o.area_y;
            int spaceAfter    = comp.area_content_y;
            
            int delta =  spaceAfter - currentBottom;
            
            bool changes = false;
            if(delta > 0) {

                delta = delta/2;

                foreach(ObjectWithAttributes block in comp.getFormattedLines()) {
                    block.offsetObject(0 , delta);
                    block.offsetChildren(0 , delta);            
                }
                changes = true;
            }
            return changes;
        }
        /// <summary>
        /// The last line's x plus bpd is compared with content x plus content bpd; a positive
        /// difference moves every line by +delta in x.
        /// </summary>
        private bool displayAlignAfter90(LineSet comp , GenericList lines) {
            if(lines == null || lines.size() < 1) return false;

            ObjectWithAttributes o = (ObjectWithAttributes)lines.last();
            int currentRight = o.area_x  + o.area_blockProgressionDimension;
            
            int spaceAfter    = comp.area_content_x  + comp.area_content_blockProgressionDimension;

            int delta =  spaceAfter - currentRight;
            
            bool changes = false;
            if(delta > 0) {
                foreach(ObjectWithAttributes block in comp.getFormattedLines()) {
                    block.offsetObject(delta , 0);
                    block.offsetChildren(delta , 0);            
                }
                changes = true;
            }
            return changes;
        }
        /// <summary>
        /// Same as displayAlignAfter90, but the positive gap is halved before shifting.
        /// </summary>
        private bool displayAlignCenter90(LineSet comp , GenericList lines) {
            if(lines == null || lines.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)lines.last();
            int currentRight = o.area_x  + o.area_blockProgressionDimension;
            
            int spaceAfter    = comp.area_content_x  + comp.area_content_blockProgressionDimension;

            int delta =  spaceAfter - currentRight;
            
            bool changes = false;
            if(delta > 0) {

                delta = delta / 2;

                foreach(ObjectWithAttributes block in comp.getFormattedLines()) {
                    block.offsetObject(delta , 0);
                    block.offsetChildren(delta , 0);            
                }
                changes = true;
            }
            return changes;
        }
        /// <summary>
        /// The last line's area_x minus the content area_x; a positive value moves every line by
        /// minus that amount in x.
        /// </summary>
        private bool displayAlignAfter270(LineSet comp , GenericList lines) {
            if(lines == null || lines.size() < 1) return false;

            ObjectWithAttributes o = (ObjectWithAttributes)lines.last();
            int currentRight = o.area_x;

            int spaceAfter    = comp.area_content_x;

            int delta =  currentRight - spaceAfter;
            
            bool changes = false;
            if(delta > 0) {
                foreach(ObjectWithAttributes block in comp.getFormattedLines()) {
                    block.offsetObject(-delta , 0);
                    block.offsetChildren(-delta , 0);            
                }
                changes = true;
            }
            return changes;
        }
        /// <summary>
        /// Halved version of displayAlignAfter270: a gap of 45 moves the lines by -22, since the
        /// division truncates.
        /// </summary>
        private bool displayAlignCenter270(LineSet comp , GenericList lines) {
            if(lines == null || lines.size() < 1) return false;
        
            ObjectWithAttributes o = (ObjectWithAttributes)lines.last();
            int currentLeft = o.area_x;

            int spaceAfter    = comp.area_content_x;

            int delta =  currentLeft - spaceAfter;
            
            bool changes = false;
            if(delta > 0) {

                delta = delta/2;

                foreach(ObjectWithAttributes block in comp.getFormattedLines()) {
                    block.offsetObject(-delta , 0);
                    block.offsetChildren(-delta , 0);            
                }
                changes = true;
            }
            return changes;
        }
    
    }


}
