/*
 * Adaptors that let the shared SolutionHelper split variable-header tables. Both report that
 * headers are not fixed and that split code is always used. After a split, the separate variant
 * strips the head's after border and the remainder's before border, while the collapsed variant
 * reuses the fixed-table recollapse routine.
 */
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.layout;
using ibex4.collections;

namespace ibex4.formattingobjects.tables {

internal class SolutionHelperAdaptor_FOTable_Variable : SolutionHelperAdaptor_FOTable {
protected FOTableWithVariableHeaders _var_table;

public SolutionHelperAdaptor_FOTable_Variable(FOTableWithVariableHeaders block) : base(block) { 
  _var_table = block;
}

public override bool getHeadersAreFixed() { return false; }
/// <summary>
/// Split code is always used, unlike for fixed-header tables.
/// </summary>
public override bool getAlwaysUseSplitCode() { return true; }

}

internal class SolutionHelperAdaptor_FOTable_Variable_Separate : SolutionHelperAdaptor_FOTable_Variable {
public SolutionHelperAdaptor_FOTable_Variable_Separate(FOTableWithVariableHeaders block) : base(block) {}

public override void postSplitProcessing(
  RenderingContext rc, 
  AreaStack stack, 
  FORegion region, 
  BlockLevelNode head,
  bool didSplitLastRow, 
  int current_column_number
) {
  // The head is only cast to FOTable, since the border removals need no variable-header members.
  FOTable table = (FOTable) head;
  postSplitProcessing_removeAfterBorderFromHead(table);
  postSplitProcessing_removeBeforeBorderFromRemainder();
}

}

internal class SolutionHelperAdaptor_FOTable_Variable_Collapsed : SolutionHelperAdaptor_FOTable_Variable {
public SolutionHelperAdaptor_FOTable_Variable_Collapsed(FOTableWithVariableHeaders block) : base(block) {}

public override void postSplitProcessing(
  RenderingContext rc, 
  AreaStack stack, 
  FORegion region, 
  BlockLevelNode head, 
  bool didSplitLastRow,
  int current_column_number
) {
  // The header and footer found for the head's last row are re-parented to the head before border
  // recollapse, so the resolver reads the head's borders. The fixed-table routine is reused.
  FOTableWithVariableHeaders table = (FOTableWithVariableHeaders) head; 
  FOTableHeader header = table.getHeader();
  if (header != null) header.setParent(table);  
  FOTableFooter footer = table.getFooter();
  if (footer != null) footer.setParent(table);
  // The wrapped table is passed as the table argument, and the head is the one whose last border
  // is re-resolved.
  SolutionHelperAdaptor_FOTable_Fixed_Collapsed.postSplitProcessing_recollapseLastBorder(rc,stack,_var_table,table);
}
}

}
