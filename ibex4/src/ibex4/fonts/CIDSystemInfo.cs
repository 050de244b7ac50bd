using ibex4.destinations.pdf.primitives;

namespace ibex4.fonts {
	/// <summary> A CMap (character encoding) identifier is made up of three pieces,
	/// the Registry, Ordering, and Supplement. The Supplement identifier is unbounded -- the higher
	/// the number, the more additional characters there are in the font.
	/// 
	/// The Registry identifier is "Adobe".
	/// 
	/// The Ordering identifier indicates the types and quantities of characters in the font. This is
	/// very important because to use the CIDFont, the PDF view must know which mapping to apply to
	/// turn the CID (an internal PDF Character ID) into a character code. The Ordering identifier
	/// allows the PDF viewer to choose the correct font and show the right characters.
	/// 
	/// The following Ordering identifiers are used by Adobe:
	/// 
	/// Ordering	Character Collection
	/// Identity	None specified
	/// Japan1		Adobe-Japan1
	/// GB1			Adobe-GB1
	/// CNS1		Adobe-CNS1
	/// Korea1		Adobe-Korea1
	/// </summary>
	class CIDSystemInfo : PrimitiveDictionary {
	}
}
