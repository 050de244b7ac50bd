using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.collections;


namespace ibex4.destinations.pdf;


/**
 * Outline entry used in normal (i.e. XSL-FO) processing, as opposed
 * to pdf-t templates and PDFChangeBars. The destination here is
 * specified as the id to which an element has been remembered in the 
 * RenderingContext.
 * 
 * This class extends OutlineEntry with attributes added for FO support.
 */
 
internal class FOOutlineEntry : OutlineEntry {
  
  /** Id for sequence in which this object is generated which is the
   * target of the first match for the predicates in the parent inline
   * object.
   */
  string _destinationId;
  
  /** Css parseable color specification used for display. */
  string _color;
  
  /** whether the node is shown in normal or bold print */
  bool _bold;
  
  /** whether the node is shown in normal or italic print */
  bool _italic;
  
  /**
   * cconstructs an FO outline entry
   *
   * @param destinationId - the destination id to which this refers.
   * @param title - the title to be displayed in the navigation bar.
   * @param open - whether the entry is initially displayed open or closed.
   * @param color - the css color with which to display the node.
   * @param bold - whether or not to bold the node text.
   * @param italic - whether or not to italicise the node's text.
   */
  public FOOutlineEntry(string destinationId, 
    string title, 
    bool open,
    string color, 
    bool bold, 
    bool italic) : base(0, title, null, 0, 0, open) {
      
    _destinationId = destinationId;
    _color = color;
    _bold = bold;
    _italic = italic;
  }
  
  /**
   * Used to get the PDF for the Dest key
   */
  protected override void appendDetailsOfDestination() {
    // The destination is written as a named destination string, not as an explicit page reference.
    PrimitiveString ps = new PrimitiveString(this, _destinationId);
    this.addEntry(Names.DEST, ps);
  }

  /**
   * used to get the pdf for the F key
   */
  protected override void appendOtherFields() {
    
    // Style flags: bit 2 is bold and bit 1 is italic, so bold italic gives 3. The key is left out
    // when neither is set.
    int iF = 0;

    if (_bold == true) {
      iF = iF | 2; // binary 0010
    }

    if (_italic == true) {
      iF = iF | 1; // binary 0001
    }

    if (iF > 0) {
      this.addEntry(Names.F, new PrimitiveInteger(iF));
    }
  }    
}
