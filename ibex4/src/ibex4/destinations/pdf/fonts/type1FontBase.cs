/*
 * Abstract base for Type 1 PDF fonts; each subclass must supply its base font name.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.fonts;
namespace ibex4.destinations.pdf.fonts
{
	internal abstract class Type1FontBase : PDFFont, ibex4.interfaces.IWriteableAsPDF
	{
		public Type1FontBase(ibex4.fonts.LogicalFont logical) : base(logical)
		{ }

		public abstract override string getBaseFont();
	}
}
