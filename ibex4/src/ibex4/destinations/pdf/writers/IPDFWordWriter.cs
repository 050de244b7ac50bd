using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.destinations.pdf.writers {
  /// <summary>
  /// <para>This is used to decide what gets written. Sometimes we have to
  /// adapt slightly to the different characters that get written, especially
  /// in even justified text. </para>
  /// </summary>
  interface IPDFWordWriter {
    
    /// <summary>
    /// Writes one PCDATA run onto the given PDF page.
    /// </summary>
    void write(PDFPage page, PCDATA obj);
    
  }
}
