using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.utils.helpers;


namespace ibex4.destinations.pdf;

/**
 * The root of the PDF outline tree.
 * As a PDFElement it has the same objectId as its children, and
 * will generate PDF for itself and (recursively) its children.
 */
internal class OutlineTree : PDFDictionary {
  
  RenderingContext _rc;
  GenericList _entries = new GenericList();
  GenericMap _entriesByKey = new GenericMap();

  public OutlineTree(RenderingContext rc) : base(rc.getNext()) {
    _rc = rc;
  }

  /**
   * Adds an outline entry to the outline tree.
   * @param open if true, the entry is shown in the reader initially open 
   */
  public void addOutlineEntry(GenericList stack, 
    string destinationId, 
    string title, 
    bool open,
    string color, 
    bool bold, 
    bool italic) {

    // Entries with an empty title are dropped, and so are their descendants, because those later
    // find no parent.
    if (StringHelper.empty(title)) {
      return;
    }      
    
    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    string parent_key = null;
    int i;
    // The key joins the stack items with a trailing dot, for example [3,7] gives "3.7." with
    // parent key "3.". parent_key keeps the prefix before the last item.
    for (i=0; i<stack.Count; i++) {
      parent_key = sb.ToString();
      sb.Append(stack[i]).Append(".");
    }
    string key = sb.ToString();        
    
    // A key that is already present means a duplicate path, so the second entry is dropped.
    bool err = (null != _entriesByKey[key]);
    if (err) {
      // means destination has multiple outline entries closer
      // to the root than expected: a program error
      return;
    }
    int level = stack.Count;
      
    OutlineEntry e = new FOOutlineEntry(destinationId, title, open,
        color, bold, italic);
        
    // A stack of depth 1 means a top-level entry. If the stack is empty, level is 0 and a parent
    // lookup under "" is needed to add it.
    if (level==1) {
      e.setNumberIfZero(_rc.getObjectNumberer());
      _entries.push_back(e);
      _entriesByKey[key] = e;
      return;
    }
    
    OutlineEntry parent = (OutlineEntry)_entriesByKey[parent_key];
    if (parent == null) {
      // structural error - do not add this child
      return;
    }
    e.setNumberIfZero(_rc.getObjectNumberer());
    parent.addChild(e);
    _entriesByKey[key] = e;
    
  }
  
  /**
   * constructs all the PDF objects in the outline tree
   * @param rc document level rendering context
   */
  public void makePDFObjects(RenderingContext rc, GenericList objs) {
    if (_entries.Count > 0) {

      // The root /Count holds only the number of top-level entries.
      this.addEntry(Names.NAME_COUNT, new PrimitiveInteger(_entries.Count));

      this.addEntry(Names.FIRST, new IndirectReference(
              (PDFObject)_entries[0]));
      
      this.addEntry(Names.LAST, new IndirectReference(
              (PDFObject)_entries[_entries.Count - 1]));
    }
    // Unlike the entries, the root is added to objs before its children.
    objs.push_back(new RenderedObject(rc, this));        
      
    if (_entries.Count > 0) {
      PDFObject pdfPrev = null;
      PDFObject pdfNext = null;
      OutlineEntry[] entries=(OutlineEntry[])_entries.ToArray(typeof(OutlineEntry));
      for (int i=0; i<entries.Length; i++) {
        if (i==0) {
          pdfPrev = null;
        } else {
          pdfPrev = entries[i-1];
        }
        if (i+1==entries.Length) {
          pdfNext = null;
        } else {
          pdfNext = entries[i+1];
        }
        entries[i].makePDFObjects(rc, objs, this, pdfNext, pdfPrev);
      }
    
    }
  }
  
  /**
   * Reports whether the outline tree contains any entries.
   * @return if true, not worth generating anything
   */
  public bool isEmpty() {
    return (_entries.Count == 0);
  }
}
