/*
 * Adaptors that let the shared SolutionHelper split fixed-header tables. Both report fixed headers
 * and no forced use of split code. After a split, both first decide which fragment keeps the
 * header and footer, then fix borders. The separate variant strips the head's after border and the
 * remainder's before border, while the collapsed variant re-resolves the head's last after border.
 * The static recollapse routine is also called by the collapsed adaptor for variable-header
 * tables.
 */
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.borderresolvers;
using ibex4.layout;
using ibex4.collections;

namespace ibex4.formattingobjects.tables {

internal abstract class SolutionHelperAdaptor_FOTable_Fixed : SolutionHelperAdaptor_FOTable {
/// <summary>
/// The table being split; after the split it stands for the remainder, which is why its header is
/// cleared when headers are omitted on break.
/// </summary>
protected FOTableWithFixedHeaders _fixed_table;

public SolutionHelperAdaptor_FOTable_Fixed(FOTableWithFixedHeaders block) : base(block) { 
  _fixed_table = block;
}

public override bool getHeadersAreFixed() { return true; }
public override bool getAlwaysUseSplitCode() { return false; }

protected void postSplitProcessing_setHeadersOnRemainderAndHead(RenderingContext rc, AreaStack stack, FOTable head_table) {
  // Throws InvalidCastException if the head is not a fixed-header table.
  FOTableWithFixedHeaders head_fixed = (FOTableWithFixedHeaders) head_table;						

  // Both are read before any change, so clearing the header cannot affect the footer check.
  FOTableHeader header = _fixed_table.getHeader();
  FOTableFooter footer = _fixed_table.getFooter();

  if (header == null && footer == null) return;

  // Example: with omit-header-on-break set and omit-footer-on-break clear, the remainder loses its
  // header and the head keeps its footer.
  if (header != null && _fixed_table.getOmitHeaderOnBreak()) {
    // Remainder doesn't have header
    _fixed_table.setHeader(null);
  } 

  if (footer != null && _fixed_table.getOmitFooterOnBreak()) {
    // Head has no footer
    head_fixed.setFooter(null);
  }
}

}

internal class SolutionHelperAdaptor_FOTable_Fixed_Separate : SolutionHelperAdaptor_FOTable_Fixed {
public SolutionHelperAdaptor_FOTable_Fixed_Separate(FOTableWithFixedHeaders block) : base(block) {}

public override void postSplitProcessing(
  RenderingContext rc, 
  AreaStack stack, 
  FORegion region, 
  BlockLevelNode head, 
  bool didSplitLastRow,
  int current_column_number
) {
  FOTableWithFixedHeaders head_table = (FOTableWithFixedHeaders) head;
  postSplitProcessing_setHeadersOnRemainderAndHead(rc,stack,head_table);
  // Borders are removed only at the split edges: the head's after edge and the remainder's before
  // edge.
  postSplitProcessing_removeAfterBorderFromHead(head_table);
  postSplitProcessing_removeBeforeBorderFromRemainder();
}

}

internal class SolutionHelperAdaptor_FOTable_Fixed_Collapsed : SolutionHelperAdaptor_FOTable_Fixed {
public SolutionHelperAdaptor_FOTable_Fixed_Collapsed(FOTableWithFixedHeaders block) : base(block) {}

/// <summary>
/// Collapses the after border of the head's last row again, against the footer if there is one. The
/// size is then recalculated upward through the row, its body, and the head. Returns early
/// if head or stack is null, or if head or its last body is empty.
/// </summary>
public static void postSplitProcessing_recollapseLastBorder(RenderingContext rc, AreaStack stack, FOTable table, FOTable head) {
  if (head == null || stack == null) return;
  FOTable head_table = head; 
  if (head_table.empty()) return;
  FOTableRow last_row = null;
  FOTableBody last_body = null;
  FOTableFooter footer = head_table.getFooter();

  // Assigning the footer to an FOTableBody variable shows the footer is itself a body. When
  // present, it is treated as the head's last body; otherwise the head's last child is.
  if (footer == null) {
    last_body = (FOTableBody) head.last();
  } else {
    last_body = footer;
  }
  // A last body with no rows has no border to resolve.
  if (last_body.empty()) return;
  last_row = last_body.getLastRow();

  FOTableFooter footer_for_collapse = null;
  if (footer != null) footer_for_collapse = footer;

  // Passed to the resolver together with the direction flag.
  bool retainAfterBorder = head_table.getRetainAfterBorderOnSplit();
  bool rtl = head_table.getRTL();
  // The resolver class is chosen by writing direction; both are given the head's parent, the head
  // and the last body.
  if (rtl) {
    CollapsedBorderResolverRTL border_resolver = new CollapsedBorderResolverRTL(rc, head_table.getParent(), head_table, last_body);
    border_resolver.resolveAfterBorderOnly(last_row, footer_for_collapse, retainAfterBorder,rtl);
  } else {
    CollapsedBorderResolverLTR border_resolver = new CollapsedBorderResolverLTR(rc, head_table.getParent(), head_table, last_body);
    border_resolver.resolveAfterBorderOnly(last_row, footer_for_collapse, retainAfterBorder,rtl);
  }
  // Sizes are recalculated from the row outward, so each level is recalculated after the level it
  // contains.
  last_row.recalculate_own_block_progression_dimension(rc);
  last_body.recalculate_own_block_progression_dimension(rc);
  head.recalculate_own_block_progression_dimension(rc);
}

public override void postSplitProcessing(
  RenderingContext rc, 
  AreaStack stack, 
  FORegion region, 
  BlockLevelNode head, 
  bool didSplitLastRow,
  int current_column_number
) {
  FOTableWithFixedHeaders head_table = (FOTableWithFixedHeaders) head;
  postSplitProcessing_setHeadersOnRemainderAndHead(rc,stack,head_table);
  // Headers and footers are settled first, so the recollapse reads the head's final footer.
  postSplitProcessing_recollapseLastBorder(rc,stack,_fixed_table,head_table);
}

}

}
