using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.regions;

namespace ibex4.interfaces {
  /// <summary>
  /// <para>This is for FOs which contain footnotes. It enables the LineLayout
  /// to ask us for any footnotes which we may have generated. </para>
  /// </summary>
  interface IContainFootnotes {
    
    void addFootnote(FOFootnote note);
    
    /// <summary>
    /// Copies collected footnotes into the region; clearFootnotes empties the collection
    /// separately.
    /// </summary>
    void copyFootnotesToFootnoteRegion(RenderingContext rc, FORegion region);
    
    void clearFootnotes();
    
  }
}
