/*
 * Holds the in-memory TrueType file and base font name for TrueType-backed logical fonts; both are
 * plain setters and getters with no checks.
 */
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.fonts
   {
	internal abstract class LogicalTrueTypeFont : LogicalKernedFont
	   {
		protected TTFileInMemory _font_file_in_memory;
		private string baseFont;
	
		public void setTTFFile(TTFileInMemory file) { _font_file_in_memory = file; }
	
		public virtual void setBaseFont(RenderingContext rc, string s) { baseFont = s; }
	
		public override string getBaseFont() { return baseFont; }
	
		public TTFileInMemory getTTFile() { return _font_file_in_memory; }
		}
   }
