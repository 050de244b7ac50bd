/*
 * Defines PDFICCColorSpace, a PDFDictionary subclass whose constructor only passes 0 to its base.
 */
namespace ibex4.destinations.pdf
{
	using logging;
	using ibex4.interfaces;
	using primitives;
	using collections;
	using utils.helpers;

	class PDFICCColorSpace : PDFDictionary{

		public PDFICCColorSpace () :
		base(0)
		{
		}
	}
}
