/*
 * Models a table caption as a block with block-level children that is also its own reference area.
 * Splitting and building partial solutions both wrap this caption in a new
 * SolutionHelperAdaptor_FOTableCaption. Each hands that adaptor to a new SolutionHelper's
 * vertical-layout routines, so the caption's children are stacked and split top to bottom.
 */
namespace ibex4.formattingobjects
{
    using ibex4.collections;
    using ibex4.interfaces;
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.regions;
    using ibex4.renderer;
    using ibex4.utils;
    
    /// <summary>
    /// <para>Fo:table-caption</para>
    /// </summary>
    internal class FOTableCaption : BlockWithBlockLevelChildren, SupportsPartialSolutions, AReferenceArea
    {
        public FOTableCaption(RenderingContext rc) : 
                base(rc)
        {
        }
        
        /// <summary>
        /// Sets the inherited _expansionToRowSize back to zero, the same reset the owning row makes
        /// on its cells before stretching them.
        /// </summary>
        public void clearExpansionToRowSize()
        {
            _expansionToRowSize = 0;
        }


        public override string getDescriptionForErrorMessages()
        {
            return "table-caption";
        }

        /// <summary>
        /// A new adaptor and helper are made on every call, so no splitting state is kept between
        /// calls.
        /// </summary>
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableCaption(this);
            SolutionHelper sh = new SolutionHelper();
            return sh.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks);
        }

        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableCaption(this);
            SolutionHelper sh = new SolutionHelper();
            sh.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor);
        }

        public override bool getHeightPropertyAppliesToThisElement(int which_call)
        {
            return true;			// this is a block level formatting object.
        }
    }

}
