using System;
using System.Collections;
using ibex4.collections;
using ibex4.destinations.pdf.writers;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.visitors;

namespace ibex4.regions;

/// <summary>
/// Adapts a normal flow reference area to the generic vertical splitting helper.
/// </summary>
class SolutionHelperAdaptor_NRA : SolutionHelperAdaptor {

  NormalFlowReferenceArea _nfra;


  public SolutionHelperAdaptor_NRA(NormalFlowReferenceArea block) : base(block) {
    _nfra = block;
  }


  /// <summary>
  /// Returns true without doing anything, because the children are already positioned blocks.
  /// </summary>
  public override bool updateUnpositionedBlockList() {
    // do nothing
    return true;
  }

  public override bool empty() {
    return _nfra.empty();
  }

  public override ObjectWithAttributes first() {
    if (_nfra.empty()) return null;
    return _nfra.first();
  }


  public override int getChildElementsSize() {
    return _nfra.size();
  }

  public override ObjectWithAttributes getChildElementAt(int index) {
    return (ObjectWithAttributes)_nfra.getAt(index);
  }

  public override ObjectWithAttributes remove_first() {
    if (_nfra.empty()) return null;
    return (ObjectWithAttributes)_nfra.remove_first();
  }

  /// <summary>
  /// Floats are kept whole when a split point is chosen, while any other child may be split.
  /// </summary>
  public override bool getTypeCannotBeSplit(ObjectWithAttributes obj) {
    if (obj is FOFloatBase) {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Supplies a block which can be used as the parent of children
  /// for partial solutions.
  /// </summary>
  public override BlockLevelNode createObjectOfSameClass(RenderingContext rc) {
    // Gives a fresh, empty area of the same type to hold the pieces of a partial solution.
    return new NormalFlowReferenceArea(rc);
  }

  public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child) {
    // Children that are not block-level nodes are silently dropped.
    if (!(head is NormalFlowReferenceArea)) return;
    if (!(child is BlockLevelNode)) return;

    NormalFlowReferenceArea headcnt = (NormalFlowReferenceArea)head;
    headcnt.push_back((BlockLevelNode)child);

  }

  public override Solution getClassSpecificSolution() {
    return new NormalFlowReferenceAreaSplittingSolution(_nfra);
  }


}

/// <summary>
/// Holds the blocks positioned in one column of the body region, in flow order.
/// </summary>
class NormalFlowReferenceArea : BlockLevelNode, IPDFWritable, IVisitable, SupportsPartialSolutions, AReferenceArea, IEnumerable {

    GenericList _children = new GenericList();

    int _column_number;
        
    public NormalFlowReferenceArea(RenderingContext rc) : base(rc) {}

  public IPDFWriter getWriter() {
        return new NormalFlowReferenceAreaWriter();
    }

  public NormalFlowReferenceArea setColumnNumber(int colno) {
    _column_number = colno;
    return this;
  }

  public int getColumnNumber() {
    return _column_number;
  }

  public override bool empty() {
    return GenericList.empty(_children);
  }

  public int getBlockCount() {
    if (GenericList.empty(_children)) return 0;
      return _children.size();
  }

  /// <summary>
  /// True when no child takes up any block-progression space, so zero-height children count as
  /// empty.
  /// </summary>
  public bool getHasNothingInIt() {
      if (_children == null) {
          return true;
      }
      foreach (ObjectWithAttributes child in _children)
      {
          // Compares only the allocation dimension, so space_before and space_after are not
          // considered here.
          if (child.allocation_block_progression_dimension > 0)
          {
              return false;
          }
      }
      return true;
  }

  /// <summary>
  /// Sets the parent before adding the block, so the block is owned by this area. Null is ignored.
  /// </summary>
  public void push_back(BlockLevelNode block) {
    if (block != null) {
      block.setParent(this);
      _children.push_back(block);
    }
  }

  public void getPositionedBlocks(GenericList results) {
    if (!GenericList.empty(_children)) {
      results.add_range(_children);
    }
  }

  /// <summary>
  /// Prepares for the possibility that this object is reused.
  /// </summary>
  public void clear() {
    if (!GenericList.empty(_children)) {
      _children.clear();
    }
  }

  /// <summary>
  /// Default Visitor pattern behaviour. Traverses child objects.
  /// </summary>
  /// <param name="visitor"></param>
  public override void accept(IVisitor visitor) {
    // The push and pop stay paired even when the visitor finishes early.
    visitor.push(this);
    visitor.visit(this);
    if (visitor.getFinished()==false) {
      if (!GenericList.empty(_children)) {
        _children.accept(visitor);
      }
    }
    visitor.pop();
  }

  /// <summary>
  /// Recalculates the sizes - of blocks only - after the lock check has 
  /// been passed, but before the forms are created and placed
  /// so that allocation_block_progression_dimension and allocation_inline_progression_dimension 
  /// returns the total measure of the block and all its children.
  /// </summary>
  public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {

    // Initialise to self
    int own_bpd = 0;

    // The area has no size of its own, so the total is just the sum of its children.
    allocation_block_progression_dimension = own_bpd;

    if (GenericList.empty(_children)) {
      return;
    }

    // Add onto that
    foreach (BlockLevelNode child in _children) {      

      // Absolutely positioned children take no flow space. For example, a child of 100 with
      // space_before 10 and space_after 5 adds 115.
      if (child.getIsAbsolutelyPositioned()==false) {
          allocation_block_progression_dimension += child.allocation_block_progression_dimension 
          + child.space_before 
          + child.space_after;
      }

    }

    // Because own_bpd is 0, content and allocation come out equal.
    content_block_progression_dimension = allocation_block_progression_dimension - own_bpd;

  }

  public override void getPartialSolutionsImpl(RenderingContext rc, 
    AreaStack stack, 
    Solution sol, 
    GetAreaContext context, int current_column_number) {
    
    
    SolutionHelper helper = new SolutionHelper();
    SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_NRA(this);
    
    helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
  }

  public override Object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() {
    // This is not a block level FO child, and it doesn't have an 'outer block' so that's fine
    return null;
  }


  public override void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
    // Always throws, so callers must not send this area through post-layout alignment.
    throw new Exception("The method or operation is not implemented.");
  }


  /// <summary>
  /// Rips 'this' into two pieces, subject to 'best'. The remainder is pushed onto the unpositioned
  /// blocks, so that it can be used for the next head.</summary>
  public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, 
    FORegion region, 
    Solution best,
    GenericList regionUnpositionedBlocks, int current_column_number) {
    
    SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_NRA(this);
    SolutionHelper helper = new SolutionHelper();
    return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks, current_column_number);
  }

  /// <summary>
  /// This is used when backtrackin, so that we can recalculate the height and height
  /// of the {normal flow reference area.
  /// </summary>
  public void removePositionedBlock(BlockLevelNode block) {
    if (!GenericList.empty(_children)) {
      _children.remove(block);
    }
  }

  #region object-ish mimicry

  public BlockLevelNode first() {
    if (GenericList.empty(_children)) return null;
    return (BlockLevelNode)_children.first();
  }

    
  public BlockLevelNode last() {
    if (GenericList.empty(_children)) return null;
    return (BlockLevelNode)_children.last();
  }

  public int size() {
    if (_children == null) return 0;
    return _children.size();
  }

  public Object getAt(int index) {
    // A negative index is not caught here; only index >= size throws.
    if (_children == null || _children.size() <= index) {
      throw new IndexOutOfRangeException();
    }
    return _children.getAt(index);
  }

  public Object remove_at(int index) {
    if (_children == null || _children.size() <= index) {
      throw new IndexOutOfRangeException();
    }
    Object retval = _children.getAt(index);
    _children.remove_at(index);
    return retval;
  }

  public void truncate(int size) {
    if (_children != null) {
      _children.truncate(size);
    }
  }

  public IEnumerator GetEnumerator() {
    if (_children == null) {
      return new GenericList().GetEnumerator();
    } else {
      return _children.GetEnumerator();
    }
  }

  public Object remove_first() {
    if (_children != null && !_children.empty()) {
      return _children.remove_first();
    }
    return null;
  }

  public Object remove_last() {
    if (_children != null && !_children.empty()) {
      return _children.remove_last();
    }
    return null;
  }

  /// <summary>
  /// Used when constructing a new NFRA, this counts the leading blocks which are non-footnote, so that
  /// the footnotes are pushed after the displaced elements.
  /// </summary>
  public int getCountOfLeadingElementsWhichAreNotFootnotes()
  {
      if (_children == null) return 0;

      // Counts only the run of non-footnote children at the start, for example 2 for [block,
      // block, footnote, block].
      int retVal = _children.count(new CountLeadingElementsWhichAreNotFootnotes());

      return retVal;
  }
  #endregion

  public void removeFootnote(FOFootnote fn) {
    if (_children != null) {
      _children.remove(fn);
    }
  }

}
