/*
 * Defines PDFGroupEntry, a PrimitiveDictionary subclass that adds nothing beyond the base
 * constructor.
 */
namespace ibex4.destinations.pdf
{
	using logging;
	using ibex4.interfaces;
	using primitives;
    using ibex4.destinations.pdf.primitives;
    using ibex4.utils.helpers;

    class PDFGroupEntry : PrimitiveDictionary {

		public PDFGroupEntry () :
			base()
		{
		}
	}
}
