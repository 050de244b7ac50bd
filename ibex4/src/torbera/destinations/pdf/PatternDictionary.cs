/*
 * Holds a pattern dictionary together with a PDF Name built from the given string.
 */
using torbera.destinations.pdf.primitives;

namespace torbera.destinations.pdf {
	internal class PatternDictionary : PDFDictionary {
		private Name	_name;
		
		public PatternDictionary(string name) : base(0) {
			_name = new Name(name);
		}
		
		public Name getName() {
			return _name;
		}
	}
}
