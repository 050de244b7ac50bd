/*
 * Lays out tables whose header and footer are single objects held in fields, so the same header
 * and footer serve every row. The abstract base stacks the header, each body and the footer in the
 * block-progression direction. Its two concrete variants differ only in border model. The
 * collapsed variant collapses header and footer borders against the table before positioning them,
 * and each variant builds the matching adaptor so the shared SolutionHelper can compute partial
 * solutions and split the table.
 */
using ibex4.logical;
using ibex4.collections;
using ibex4.layout;
using ibex4.regions;
using ibex4.utils;
using ibex4.renderer;

namespace ibex4.formattingobjects.tables {
internal class FOTableWithFixedHeaders_Collapsed_Borders : FOTableWithFixedHeaders {
public FOTableWithFixedHeaders_Collapsed_Borders(RenderingContext rc) : base(rc) {}

public override void positionHeader(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
  // Borders are collapsed only when a header exists; positioning is requested either way.
  if (_header != null) collapseHeaderBorders(this,_header);
  position(rc,stack,_header,current_column_number_zerobased);
}

public override void positionFooter(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
  if (_footer != null) collapseFooterBorders(this,_footer);
  position(rc,stack,_footer,current_column_number_zerobased);
}

public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number) {
  // The collapsed adaptor re-resolves the head's last after border once a split has been made.
  SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Fixed_Collapsed(this);
  SolutionHelper helper = new SolutionHelper();
  helper.createPartialSolutionsForVerticalLayout(rc,stack,sol,context,adaptor,current_column_number);
}

public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {
  // A table with no rows in any body is not split; null is returned without consulting the helper.
  if (getRowCountInAllBodies() == 0) return null;
  SolutionHelper helper = new SolutionHelper();
  SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Fixed_Collapsed(this);
  BlockLevelNode head = helper.splitForVerticalLayout(rc,stack,region,best,adaptor,regionUnpositionedBlocks,current_column_number);
  return head;
}

/// <summary>
/// Returns a fresh instance of this exact variant, so copies keep the collapsed border model.
/// </summary>
public override FOTable createObjectOfSameClass(RenderingContext rc) {
  return new FOTableWithFixedHeaders_Collapsed_Borders(rc);
}

}

internal class FOTableWithFixedHeaders_Separate_Borders : FOTableWithFixedHeaders {
public FOTableWithFixedHeaders_Separate_Borders(RenderingContext rc) : base(rc) {}

public override void positionHeader(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
  position(rc,stack,_header,current_column_number_zerobased);
}

public override void positionFooter(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
  position(rc,stack,_footer,current_column_number_zerobased);
}

public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number) {
  SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Fixed_Separate(this);
  SolutionHelper helper = new SolutionHelper();
  helper.createPartialSolutionsForVerticalLayout(rc,stack,sol,context,adaptor,current_column_number);
}

public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {
  // Same guard as the collapsed variant: with no body rows there is no split.
  if (getRowCountInAllBodies() == 0) return null;
  SolutionHelper helper = new SolutionHelper();
  SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Fixed_Separate(this);
  return helper.splitForVerticalLayout(rc,stack,region,best,adaptor,regionUnpositionedBlocks,current_column_number);
}

public override FOTable createObjectOfSameClass(RenderingContext rc) {
  return new FOTableWithFixedHeaders_Separate_Borders(rc);
}

}

internal abstract class FOTableWithFixedHeaders : FOTable {
/// <summary>
/// Null means the table has no footer; the collapsed variant then skips footer border collapse.
/// </summary>
protected FOTableFooter _footer;
protected FOTableHeader _header;

public FOTableWithFixedHeaders(RenderingContext rc) : base(rc) {}

protected override FOTableHeader getHeaderWhichAppliesToThisRowImpl(FOTableRow row) {
  return getHeader();
}

protected override FOTableFooter getFooterWhichAppliesToThisRowImpl(FOTableRow row) {
  return getFooter();
}

/// <summary>
/// Returns this so calls can be chained; setFooter returns nothing.
/// </summary>
public FOTableWithFixedHeaders setHeader(FOTableHeader header) {
  _header = header;
  return this;
}

public void setFooter(FOTableFooter footer) {
  _footer = footer;
}

public override FOTableHeader getHeaderForBorderCollapse() {
  return _header;
}

public override FOTableFooter getFooterForBorderCollapse() {
  return _footer;
}

public override FOTableHeader getHeader() { return _header; }
public override FOTableFooter getFooter() { return _footer; }

public override bool position_child_elements_impl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased) {

  // An empty table positions nothing and reports failure.
  if (empty()) return false;

  calculateColumnWidthsIfRequired(rc);

  // Running offset at which the next body is placed; it is reset so each pass starts from the
  // table's top.
  cumulative_block_progression_dimension = 0;

  if (getDoesHeaderApplyToThisFragment()) {
    positionHeader(rc,stack,current_column_number_zerobased);
  }

  bool retval = true;
  foreach (FOTableBody body in _bodies) {
    body.calcTraits();
    // Bodies are stacked at the running offset. If it is 0 when the loop starts and the bodies
    // allocate 100 and 40, the second body is placed at 100 and the offset ends at 140.
    LayoutManager.position_child_block(rc,stack,body,cumulative_block_progression_dimension,current_column_number_zerobased);
    Spacing sp_child = spacing.spawnChild(body);
    int bpdl = body.getBlockProgressionDimensionLimit();
    bool disccard_overf = body.getDiscardOverflow(rc);
    // Because && short-circuits, once a body reports false the later bodies are still placed and
    // counted, but their rows are not positioned.
    retval = retval && body.position_child_blocks(rc,stack,bpdl,disccard_overf,sp_child,current_column_number_zerobased);
    // Space-after from the body's last child is absorbed into the table's spacing.
    spacing.absorbSpaceAfterFromLastChild(rc,sp_child,body);
    cumulative_block_progression_dimension += body.allocation_block_progression_dimension;
  }

  if (getDoesFooterApplyToThisFragment()) {
    positionFooter(rc,stack,current_column_number_zerobased);
  }

  if (retval) recalculate_own_block_progression_dimension(rc);
  // Row widths are reset after header, bodies and footer are all positioned, then the table's size
  // is recalculated.
  resetRowWidths(rc,stack);
  recalculate_own_block_progression_dimension(rc);
  return retval;
}

}

}
