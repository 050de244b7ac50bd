/*
 * Builds a font resource dictionary that maps each used font's unique name to an indirect
 * reference to its PDF font object. Font objects that have no number yet are numbered from the
 * rendering context.
 */
using torbera.destinations.pdf.primitives;
using torbera.interfaces;
using xslfo.collections;
using xslfo.renderer;

namespace torbera.destinations.pdf
{
	internal class FontDictionaryFactory
	{
		public static PrimitiveDictionary make(GenericList usedFonts, RenderingContext rc) {
			PrimitiveDictionary returnValue = new PrimitiveDictionary();
			if((usedFonts == null) || (usedFonts.Count == 0)) {
				return returnValue;
			}
			foreach(ILogicalFont usedFont in usedFonts) {
				PDFRenderingContext prc = (PDFRenderingContext) rc;
				IFont fontObject = prc.getFontObject(usedFont);
				// Zero means no object number has been assigned, so one is taken before the
				// reference is made.
				if(fontObject.getNumber() == 0) {
					fontObject.setNumber(rc.getNext());
				}
				returnValue.addEntry(new Name(fontObject.getUniqueName()), new IndirectReference((IHasReference)fontObject));
			}
			return returnValue;
		}
	}
}
