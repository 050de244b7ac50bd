/*
 * Gathers the text content of an element's children into one string.
 */
namespace ibex4.interfaces {
	interface IExtractable {
		string extractTextFromChildElements();
	}
}
