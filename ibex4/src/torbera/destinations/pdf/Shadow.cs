/*
 * Declares an empty function dictionary type and a shading dictionary whose name is "sh" plus its
 * number, e.g. sh7 for number 7.
 */
using torbera.destinations.pdf.primitives;

namespace torbera.destinations.pdf {
	internal class FunctionDictionary:PDFDictionary {
		public FunctionDictionary() {
		}
	}

	internal class ShadingDictionary : PDFDictionary {
		public Name getName() {
			System.Text.StringBuilder sb = new System.Text.StringBuilder("sh");
			sb.Append(getNumber());
			return new Name(sb.ToString());
		}
	}
}
