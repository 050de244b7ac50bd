/*
 * Lays out tables whose header and footer can change from row to row. The table stores only byte
 * offsets and attribute maps for them, with an offset of zero meaning none. The actual header and
 * footer objects are taken from the last row of the last body, and each row reports its own
 * applicable header and footer. Positioning stacks the header, each body and the footer. The two
 * concrete variants pick matching split adaptors, and the collapsed one collapses footer borders
 * before positioning the footer.
 */
using ibex4.logical;
using ibex4.collections;
using ibex4.layout;
using ibex4.regions;
using ibex4.utils;
using ibex4.renderer;

namespace ibex4.formattingobjects.tables {
internal abstract class FOTableWithVariableHeaders : FOTable {
/// <summary>
/// Zero means no header; getHeader checks this before consulting any row.
/// </summary>
private long _header_byte_offset;
private GenericMap _header_attributes;
private long _footer_byte_offset; 
private GenericMap _footer_attributes; 

public FOTableWithVariableHeaders(RenderingContext rc) : base(rc) {}

public override bool getHeadersAndFootersAreDynamic() { return true;}

/// <summary>
/// Copies the header and footer descriptors from the table being split into the new head, so the
/// head can still find its header and footer. Throws InvalidCastException if source is another
/// table kind.
/// </summary>
public override void initialiseHead(ObjectWithAttributes source) {
  FOTableWithVariableHeaders tab = (FOTableWithVariableHeaders) source;
  _header_attributes = tab._header_attributes;
  _footer_attributes = tab._footer_attributes;
  _header_byte_offset = tab._header_byte_offset;
  _footer_byte_offset = tab._footer_byte_offset;
  base.initialiseHead(source);
}

public override FOTableHeader getHeader() { 
  if (empty()) return null;
  if (_header_byte_offset == 0) return null; // no header defined
  // The header comes from the last row of the last body, so it is the one in force at the end of
  // this fragment's rows.
  FOTableBody body = (FOTableBody) last();
  if (body == null) return null;
  FOTableHeader hdr = body.getHeaderFromLastRow();
  // The header is reparented to the body's own parent before it is returned.
  if (hdr != null) hdr.setParent(body.getParent());
  return hdr;
}

public override  FOTableFooter getFooter() { 
  if (empty()) return null; 
  if (_footer_byte_offset == 0) return null; // no footer defined
  FOTableBody body = (FOTableBody) last();
  if (body == null) return null;
  // Taken from the last row in the same way; unlike the header, it is not reparented here.
  FOTableFooter foot = body.getFooterFromLastRow();
  return foot;
}

/// <summary>
/// Returns this so calls can be chained, as setFooterByteOffset does.
/// </summary>
public FOTableWithVariableHeaders setHeaderByteOffset(long off) { _header_byte_offset = off; return this;}
public long getHeaderByteOffset() { return _header_byte_offset;}

public FOTableWithVariableHeaders setFooterByteOffset(long off) { _footer_byte_offset = off; return this;}
public void setFooterAttributes(GenericMap attrs) { _footer_attributes = attrs; }
public void setHeaderAttributes(GenericMap attrs) { _header_attributes = attrs; }
public GenericMap getFooterAttributes() { return _footer_attributes; }
public GenericMap getHeaderAttributes() { return _header_attributes; }
public long getFooterByteOffset() { return _footer_byte_offset;}

/// <summary>
/// Each row supplies its own applicable header, whereas fixed-header tables return the one stored
/// header for every row.
/// </summary>
protected override FOTableHeader getHeaderWhichAppliesToThisRowImpl(FOTableRow row) {
  return row.getApplicableHeader();
}

protected override FOTableFooter getFooterWhichAppliesToThisRowImpl(FOTableRow row) {
  return row.getApplicableFooter();
}

/// <summary>
/// Lays out a header or footer at the running offset with no block-progression limit, overflow kept
/// and fresh spacing; a null part is ignored.
/// </summary>
void format(RenderingContext rc, AreaStack stack, FOTableHeaderOrFooter part, int current_column_number_zerobased) {
  if (part != null) {
    part.calcTraits();
    LayoutManager.position_child_block(rc,stack,part,cumulative_block_progression_dimension,current_column_number_zerobased);
    part.position_child_blocks(rc,stack,int.MaxValue,false,new Spacing(false),current_column_number_zerobased);
  }
}

public override FOTableHeader getHeaderForBorderCollapse() {
 return getHeader();
}

public override bool position_child_elements_impl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased) {
  // An empty table positions nothing and reports failure.
  if (empty()) return false;

  calculateColumnWidthsIfRequired(rc);

  // Running offset for the next body, reset so each pass starts at the table's top.
  cumulative_block_progression_dimension = 0;

  if (getDoesHeaderApplyToThisFragment()) {
    positionHeader(rc,stack,current_column_number_zerobased);
  }

  bool retval = true;
  foreach (FOTableBody body in _bodies) {
    body.calcTraits();
    LayoutManager.position_child_block(rc,stack,body,cumulative_block_progression_dimension,current_column_number_zerobased);
    Spacing sp_child = spacing.spawnChild(body);
    int bpdl = body.getBlockProgressionDimensionLimit();
    bool disccard_overf = body.getDiscardOverflow(rc);
    // Once a body reports false, short-circuiting skips row positioning in later bodies, though
    // they are still placed and counted.
    retval = retval && body.position_child_blocks(rc,stack,bpdl,disccard_overf,sp_child,current_column_number_zerobased);
    spacing.absorbSpaceAfterFromLastChild(rc,sp_child,body);
    cumulative_block_progression_dimension += body.allocation_block_progression_dimension;
  }

  if (getDoesHeaderApplyToThisFragment()) {
    positionHeader(rc,stack,current_column_number_zerobased);
  }

  if (getDoesFooterApplyToThisFragment()) {
    positionFooter(rc,stack,current_column_number_zerobased);
  }

  // Row widths are reset after all parts are positioned, then the table's size is recalculated.
  resetRowWidths(rc,stack);
  recalculate_own_block_progression_dimension(rc);
  return retval;
}

}

/// <summary>
/// Sealed variant for separate borders; header and footer are positioned without border collapse.
/// </summary>
internal sealed class FOTableWithVariableHeaders_Separate_Borders : FOTableWithVariableHeaders {

public FOTableWithVariableHeaders_Separate_Borders(RenderingContext rc) : base(rc) {}

public override void positionFooter(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
  // getFooter re-derives the footer from the last row on each call.
  position(rc,stack,getFooter(),current_column_number_zerobased);
}

public override void positionHeader(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
  position(rc,stack,getHeader(),current_column_number_zerobased);
}

public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number) {
  SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Variable_Separate(this);
  SolutionHelper helper = new SolutionHelper();
  helper.createPartialSolutionsForVerticalLayout(rc,stack,sol,context,adaptor,current_column_number);
}

public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {
  // With no body rows there is no split: null is returned without consulting the helper.
  if (getRowCountInAllBodies() == 0) return null;
  SolutionHelper helper = new SolutionHelper();
  SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Variable_Separate(this);
  BlockLevelNode head = helper.splitForVerticalLayout(rc,stack,region,best,adaptor,regionUnpositionedBlocks,current_column_number);
  return head;
}

/// <summary>
/// Returns a fresh instance of the same variant, so copies keep the separate border model.
/// </summary>
public override FOTable createObjectOfSameClass(RenderingContext rc) {
  return new FOTableWithVariableHeaders_Separate_Borders(rc);
}

}

internal class FOTableWithVariableHeaders_Collapsed_Borders : FOTableWithVariableHeaders {
public FOTableWithVariableHeaders_Collapsed_Borders(RenderingContext rc) : base(rc) {}

public override void positionFooter(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
  // Read once so that the same footer object is both collapsed and positioned.
  FOTableFooter footer = getFooter();
  if (footer != null) collapseFooterBorders(this,footer);
  position(rc,stack,footer,current_column_number_zerobased);
}

public override void positionHeader(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
  position(rc,stack,getHeader(),current_column_number_zerobased);
}

public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number) {
  SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Variable_Collapsed(this);
  SolutionHelper helper = new SolutionHelper();
  helper.createPartialSolutionsForVerticalLayout(rc,stack,sol,context,adaptor,current_column_number);
}

public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {
  if (getRowCountInAllBodies() == 0) return null;
  SolutionHelper helper = new SolutionHelper();
  SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Variable_Collapsed(this);
  return helper.splitForVerticalLayout(rc,stack,region,best,adaptor,regionUnpositionedBlocks,current_column_number);
}

public override FOTableFooter getFooterForBorderCollapse() {
 FOTableFooter footer = getFooter();
 // An empty footer is treated as none, so no borders are collapsed against it.
 if (footer != null && !footer.empty()) return footer;
 return null;
}

public override FOTable createObjectOfSameClass(RenderingContext rc) {
  return new FOTableWithVariableHeaders_Collapsed_Borders(rc);
}
}

}
