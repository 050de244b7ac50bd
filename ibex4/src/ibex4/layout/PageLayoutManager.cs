using ibex4.collections;
using ibex4.formatters;
using ibex4.formattingobjects;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.exceptions;
using ibex4.regions;
using ibex4.visitors;
using ibex4.interfaces;
using ibex4.logging;

namespace ibex4.layout;

internal class PageLayoutManager {

  public void layoutBodyRegion(RenderingContext rc, AreaStack stack, LogicalPage page, 
    GenericList pendingBlocks, GenericList pendingFootnotes, bool data_is_complete) {
    
    FORegion region = stack.getRegion();

    if (region == null) {
      return;
    }





    // Quick check.
    bool unpositionedBlocksPresent
      // Must be blocks required before determining size of final region
      = !GenericList.empty(region.getUnpositionedNormalBlocks())
      || !GenericList.empty(region.getUnpositionedFootnoteBlocks())
      || !GenericList.empty(region.getUnpositionedBeforeFloats());

    if (!unpositionedBlocksPresent) {
      // There is no point in going further as there are no blocks to lay out
      // Subsequent code will also find this to hold true.

      FormattingResult r = new FormattingResult();
      r.no_content = true;
      rc.setLastFormattingResult(r);

      return;
    }

    LayoutManager manager = new LayoutManager();

    MainReferenceArea regionArea = region.getMainReferenceArea();
    regionArea.setAreaFieldsAndColorsFrom(region, true, false);

    // Don't need to worry about overflows or space for scrollbars
    // or their direction.
    
    
    regionArea.allocation_block_progression_dimension 
      = regionArea.content_block_progression_dimension
      = region.content_block_progression_dimension;

    regionArea.allocation_inline_progression_dimension 
      = regionArea.content_inline_progression_dimension 
      = region.content_inline_progression_dimension;

    GenericList blocks = region.getUnpositionedNormalBlocks();

    // So that keep-together, keep-with-next, keep-with-previous
    // break-before and break-after are handled the same way at the cost
    // of a little extra recursion.
    // Must be done here so that when I take tell if the last block has
    // overhung the available space, I have a page break-before, if
    // that is how it is constructed in the FO.
    promoteAnyBreakAftersOnLastChildren(region, blocks);

    // Lay out the region
    manager.layout_region(rc, stack, blocks,
      pendingBlocks, pendingFootnotes, data_is_complete);

    region.performPostLayoutExpansionAndAlignment(rc);

    // The marginalia copied while the body was laid out go into its extension regions.
    new Formatter1ColNoFootnotes(region.allocation_block_progression_dimension).formatExtensionReferenceAreas(rc, region, stack,
      region.content_block_progression_dimension, new Spacing(true), new GenericList());

    // The footnote area is placed only when it has content with a positive height.
    if (!region.getFootnoteReferenceArea().empty()
        && region.getHeightOfFootnotes() > 0) {
      layoutFootnotes(rc, page, region);
    }

    // Footnotes still pending after this page are flagged so they are known to have come from an
    // earlier page.
    foreach (FOFootnote fn in pendingFootnotes) {
      fn.setPendingFromPreviousPageFlag(true);
    }
  }
  
  public void layoutStaticRegions(LogicalPage page) {
    GenericList body_regions = page.getBodyRegions();    
    RenderingContext rc = page.getRC();
    GenericList regionsUsedSoFar = page.getUsedRegions();
    LayoutManager manager;
    AreaStack stack;
    GenericList unpositioned;
    foreach (FORegion region in regionsUsedSoFar) {
      if (region.empty()) {
        continue;
      }
      // Body regions are skipped here because layoutBodyRegion handles them, except on a forced
      // blank page, where they are laid out as static content.
      if ((body_regions!=null) 
          && body_regions.contains(region) 
          && !rc.getAssembler().getForcingBlankPage()) {
        continue;
      }
      
      manager = new LayoutManager();

      stack = new AreaStack(
        page.getPageViewportArea(), 
        page.getPageReferenceArea(), 
        region);


      unpositioned = region.getUnpositionedNormalBlocks();
      
      // The flow routing must be set before layout_region, since layout reads it from the context.
      rc.setCurrentFlowRouting(region.getFlowRouting(rc));

      // Static regions never carry blocks or footnotes over to another page and are treated as
      // complete.
      manager.layout_region(rc, stack, unpositioned, null/*pageBlocks*/,null/*pageFootnotes*/, true/*data_is_complete*/);
      region.applyBidi(rc);
      region.performPostLayoutExpansionAndAlignment(rc);
      reportOverflows(region);
    }
  }

  private void reportOverflows(FORegion region) {
    IVisitor getter = new OverflowReportingVisitor();
    region.accept(getter);
  }

  private void layoutFootnotes(RenderingContext rc,
    LogicalPage page,
    FORegion region) {

    FootnoteReferenceArea footnotes = region.getFootnoteReferenceArea();
    
    int height = region.getHeightOfFootnotes();
    
    // The footnote area sits at the bottom of the region. For example, a region 800 high with 120
    // of footnotes starts at 680.
    footnotes.allocation_offset_top_edge = region.allocation_block_progression_dimension - height;
    footnotes.allocation_block_progression_dimension = 
      footnotes.content_block_progression_dimension = height;
  }

  private void promoteAnyBreakAftersOnLastChildren(ObjectWithAttributes container, GenericList children) {
    if (GenericList.empty(children)) {
      return;
    }
    BreakAfterPromotionVisitor getter = new BreakAfterPromotionVisitor();
    children.accept(getter);
    // Only a fully loaded container has a last child that is truly last; clearing the property on
    // partial data would break a child that is still to come.
    if ((container != null) && container.getCompletelyLoaded()) {
      // We take care not to bodge an empty area (as with the attempt
      // to perform a page-breaking promotion right at the start
      // of a subsequent render.
      BlockLevelNode last = (BlockLevelNode)children.last();
      if (last.getHasProperty(131)) {
        last.setPropertyToNull(131);
      }
    }      
  }
}
