/*
 * Formatting-object node that carries one metadata string, which stays null until setMetadata is
 * called.
 */
namespace ibex4.formattingobjects {
	internal  class PDFANode : FormattingObject
	{
		private string _metadata = null;
		public PDFANode(ibex4.renderer.RenderingContext rc) 
			: base(rc) {}
		
		public string getMetadata()                 { return this._metadata; }
		public void   setMetadata(string metadata)  { this._metadata = metadata; }
	}
}
