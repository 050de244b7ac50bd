/*
 * Defines PDFICCProfileStream, a PDFDictionaryWithStream subclass whose constructor only passes 0
 * to its base.
 */
namespace ibex4.destinations.pdf
{
	using logging;
	using ibex4.interfaces;
	using primitives;
	using collections;
    using ibex4.utils.helpers;

    class PDFICCProfileStream : PDFDictionaryWithStream
	{

		public PDFICCProfileStream () :
			base(0)
		{
		}


	}
}
