using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.absolute;

namespace ibex4.formattingobjects
{
    /*
    Definition of Block-containers

    A block-container is an object that generates a block reference area that can contain a stacked sequence of blocks, 
    that is its children are block-level boxes, and that is positioned in normal flow. Block-level boxes are defined in 
    1.4. Alternatively, a block-container can contain a sequence of lines, that is its children are line-level boxes.

    The purpose of this formatting object is to provide a mechanism whereby block-level objects that are ordinarily 
    positioned by block-progression-direction, possibly nested inside other objects similarly positioned by block-
    progression-direction, can be positioned by inline-progression-direction instead.

    The formatter must position the block-container within the block progression direction, replacing the value of 
    block-progression-direction with the value of inline-progression-direction.
    */
    class FOBlockContainer : BlockWithBlockLevelChildren, AReferenceArea, System.ICloneable,
                             SupportsPartialSolutions, SupportsOverflowReporting, IPDFWritable
    {
        /// <summary>
        /// Pagination is handed to SolutionHelper through an adaptor that keeps container-specific
        /// behaviour out of the shared helper.
        /// </summary>
        public FOBlockContainer(RenderingContext rc) : base(rc){} 

        /// <summary>
        /// Relies on the base clone; this class holds no fields of its own to copy.
        /// </summary>
        public override System.Object Clone() { FOBlockContainer c = (FOBlockContainer)base.Clone(); return c; }
        
        /// <summary>
        /// A fresh adaptor and helper are built on each call, so no state carries over between
        /// layout attempts.
        /// </summary>
        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, ibex4.utils.GetAreaContext context, int current_column_number)
        {
            SolutionHelperAdaptor ba = new SolutionHelperAdaptor_FOBlockContainer(this);
            SolutionHelper sh = new SolutionHelper();
            sh.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, ba, current_column_number);
        }
        /// <summary>
        /// Splitting uses the same adaptor type as partial-solution creation, so both halves are
        /// built in the same way.
        /// </summary>
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, ibex4.regions.FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor ba = new SolutionHelperAdaptor_FOBlockContainer(this);
            SolutionHelper sh = new SolutionHelper();
            return sh.splitForVerticalLayout(rc, stack, region, best, ba, regionUnpositionedBlocks, current_column_number);
        }
        /// <summary>
        /// With 90 or 270 degree rotation the block-progression extent comes from the inline width,
        /// so the normal recalculation would give a wrong height.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            if (getRotationDegrees(90, 270))
                return;
            base.recalcOwnBPDAfterLockCheck(rc);
        }
        public override IPDFWriter getWriter() { return new PDFBlockContainerWriter(); }
        /// <summary>
        /// An absolutely positioned container keeps the extent it was placed with, so its BPD is
        /// never recalculated.
        /// </summary>
        public override bool getBDPCanBeRecalculated()
        {
            return (getAbsolutelyPositioned() != ePositionedByUser.yes_absolutely);
        }

        /// <summary>
        /// Only "absolute" and "fixed" are handled; any other position value leaves the area where
        /// it is.
        /// </summary>
        void positionAbsolutely(RenderingContext rc, AreaStack stack)
        {
            string pos = get(Ids.ABSOLUTE_POSITION).getSpecifiedWithUnits();
            if ("absolute".Equals(pos))
                AbstractPositioner.positionAbsolute(stack, this, false, true);
            else if ("fixed".Equals(pos))
                AbstractPositioner.positionFixed(rc, stack, this);
        }
        /// <summary>
        /// Both checks are needed: the area must be flagged as absolutely positioned and also be
        /// placed by the user as yes_absolutely.
        /// </summary>
        public void placeBlockPositionedByUser(RenderingContext rc, AreaStack stack)
        {
            if (!getIsAbsolutelyPositioned())
                return;
            ePositionedByUser abs = getAbsolutelyPositioned();

            if (abs != ePositionedByUser.yes_absolutely)
                return;
            positionAbsolutely(rc, stack);
        }
        /// <summary>
        /// A rotated container that is not placed by the user is still positioned through the
        /// absolute positioner, so the rotated area is laid out separately. A rotation of "0" skips
        /// this.
        /// </summary>
        public void placeBlockNotPositionedByUserButRotated(RenderingContext rc, AreaStack stack)
        {
            if (getHasProperty(Ids.REFERENCE_ORIENTATION))
            {
                string rot = get(Ids.REFERENCE_ORIENTATION).getSpecifiedWithUnits();
                if (!"0".Equals(rot))
                    AbstractPositioner.positionAbsolute(stack, this, false, false);
            }
        }
        
        /// <summary>
        /// Overflow is measured against the end of the last child in flow. Absolutely positioned
        /// block-containers are left out because they do not extend the flow.
        /// </summary>
        public void checkOverflowAndReport()
        {
            int ref_depth = getBlockProgressionDimensionLimit();
            if (ref_depth == int.MaxValue) // no point in checking, as this block container can increase its size as much as it needs
                return;
            if (GenericList.empty(_children))
                return;

            IReadOnlyList block_nodes = _children.subset(Selectors.selector_excl_abs_pos_block_containers);
            if (block_nodes == null || block_nodes.empty())
                return;
            ObjectWithAttributes last_child = (ObjectWithAttributes)block_nodes.last_untyped();
            // Example: a last child at offset 900 with extent 300 ends at 1200, which overflows an
            // allocation of 1000.
            int last_child_end = last_child.allocation_offset_top_edge + last_child.allocation_block_progression_dimension;
            if (last_child_end <= allocation_block_progression_dimension)
                return;
            // With "hidden" the overflow stays as it is and nothing is reported.
            string sw = get(Ids.OVERFLOW).getSpecifiedWithUnits();
            if ("hidden".Equals(sw))
            {
                return;
            }
            if ("error-if-overflow".Equals(sw))
            {
                // The gap between allocation and content (padding and borders) is kept, so the
                // content extent stays consistent when the allocation is clamped to the limit.
                // Example: allocation 1200, content 1150, limit 1000 gives content 950.
                int diff = allocation_block_progression_dimension - content_block_progression_dimension;
                allocation_block_progression_dimension = ref_depth;
                content_block_progression_dimension = allocation_block_progression_dimension - diff;
                Logger.getLogger().info("block-container at line " + getXMLLocation() + " content has overflowed");
            }
        }
        /// <summary>
        /// Absolutely positioned areas are skipped here because the positioner has already placed
        /// them.
        /// </summary>
        public override void postBPDCalculation() // only called for rotated area, hence need to compensate here
        {
            if (getIsAbsolutelyPositioned())
                return;
            int deg = getRotationDegreesChecked();
            if (deg == 0)
                return;
            // A 180 degree rotation turns the content around its origin, so the origin is moved
            // down by the content extent to keep it inside the box.
            if (deg == 180)
                content_origin_offset_y = content_block_progression_dimension; // place below basepoint
        }
        public override bool getHeightPropertyAppliesToThisElement()
        {
            return true;
        }
    }
}
