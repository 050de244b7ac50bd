using System;
using ibex4.renderer;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;


namespace ibex4.destinations.pdf;

/**
 * A node of the out;line tree (aka document navigation bar).
 * All nodes support <titles>; each node has <open> and <closed> states
 * so the presentation shows the tree expanded or showing by default.
 * In this version only the group node supports children.
 */
internal abstract class OutlineEntry : PDFDictionary {

  private String _title;
  private PDFObject _target;

  /** target location in x coordinates relative to the media box */
  private float _targetX;

  /** target location in y coordinates relative to the media box */
  private float _targetY;

  /** whether node is shown open or closed by default */
  private bool _opened;

  public OutlineEntry(
    int number, string title, 
    PDFObject target, float ax, float ay, bool open) : base(number) {

    _title = title;
    _target = target;
    _targetX = ax;
    _targetY = ay;
    _opened = open;
  }
  
  /**
   * Subclasses add the entries which specify the destination or action when the entry is clicked.
   */
  protected abstract void appendDetailsOfDestination();
  
  protected abstract void appendOtherFields();

  GenericList _children = new GenericList();

  /**
   * makes this outline entry open or closed in the reader initial presentation
   * @param b
   */
  public void setOpen(bool b) {
    _opened = b;
  }
  
  /**
   * returns the title associated with this node
   * @return
   */
  public String getTitle() {
    return _title;
  }
  
  public PDFObject getTarget() {
    return _target;
  }
  
  /**
   * Quasi-constructs all the objects necessary to support the
   * outline: this node, its children (at the same level) and
   * its descendants.
   * 
   * @param parent - PDF object which is the parent of this one
   * @param next   - PDF object for the next sibling following this one
   *                 (which may be the start of a subtree).
   * @param prev   - PDF object for the previous sibling preceding this
   *                 one (which may be the start of a subtree)
   */
  public virtual void makePDFObjects(RenderingContext rc, 
    GenericList objs, PDFObject parent, PDFObject next, PDFObject prev) {

    if (_title == null) {
      // should not happen, but do not want to emit /Title ()
      _title = "";
    }
    PrimitiveString title = PrimitiveFactory.makeStringUnicode(
      _title, rc.getDocument(), this);

    this.addEntry(Names.TITLE, title);
    
    if (prev != null) {
      this.addEntry(Names.PREV, new IndirectReference(prev));
    }
    if (next != null) {
      this.addEntry(Names.NEXT, new IndirectReference(next));
    }
    this.addEntry(Names.PARENT, new IndirectReference(parent));

    appendDetailsOfDestination();
    appendOtherFields();

    // I am the parent for the children
    if (_children.Count > 0) {
      
      // A positive /Count shows the entry open; a negative one shows it closed. With 3 children
      // this gives 3 or -3.
      int state = 1;
      if (!_opened) {
        state = -1;
      }
      
      this.addEntry(Names.NAME_COUNT, 
          new PrimitiveInteger(state*_children.Count));

      this.addEntry(Names.FIRST, 
          new IndirectReference((PDFObject)_children[0]));
      
      this.addEntry(Names.LAST, 
          new IndirectReference(
              (PDFObject)_children[_children.Count - 1]));
              
      // Each child is linked to its neighbours, so the siblings form a doubly linked /Prev and
      // /Next chain.
      PDFObject pdfPrev = null;
      PDFObject pdfNext = null;
      // ToArray with OutlineEntry fails if the list holds any other type; addChild only ever adds
      // OutlineEntry.
      OutlineEntry[] children=(OutlineEntry[])_children.ToArray(typeof(OutlineEntry));
      for (int i=0; i<children.Length; i++) {
        if (i==0) {
          pdfPrev = null;
        } else {
          pdfPrev = children[i-1];
        }
        if (i+1==children.Length) {
          pdfNext = null;
        } else {
          pdfNext = children[i+1];
        }
        children[i].makePDFObjects(rc, objs, this, pdfNext, pdfPrev);
        
      }
    }

    // The children are added to objs before this entry, so every descendant comes ahead of its
    // parent.
    objs.push_back(new RenderedObject(rc, this));        

  }


  /**
   * Associates the outline entry with one of its children. 
   * Use when (re)constructing the outline list of entries
   * @param e
   */
  public void addChild(OutlineEntry e) {
    // Null children are ignored, so the /Count and /First values reflect only real entries.
    if (e == null) {
      return;
    }
    _children.push_back(e);
  }

  /** Method to return X from the top right hand corner
  of the object to which this outline entry refers. This
  is used for outline viewing purposes.
  */
  public float getX() {
    return _targetX;
  }

  /** Method to return Y from the top right hand corner
  of the object to which this outline entry refers. This
  is used for outline viewing purposes.
  */
  public float getY() {
    return _targetY;
  }
    
}
