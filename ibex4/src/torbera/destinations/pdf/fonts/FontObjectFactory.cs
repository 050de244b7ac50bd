/*
 * Turns a logical font into a PDF font dictionary and picks the creator by the font's runtime
 * type. Type 1 fonts and composite fonts each have their own creator, and any other type yields
 * null.
 */
using System;
using torbera.destinations.pdf.primitives;
using torbera.fonts;
using  torbera.interfaces;
using xslfo.collections;
using xslfo.renderer;


namespace torbera.destinations.pdf.fonts
{
	internal class FontObjectFactory
	{
		public static Font create(ILogicalFontRO font) {
			if(font is LogicalType1Font) {
				return (new Type1FontCreator()).create((LogicalType1Font)font);
			} else if(font is LogicalCompositeFont) {
				return (new CompositeFontCreator()).create((LogicalCompositeFont)font);
			}
			return null;
		}
	}
	
	internal abstract class FontCreator
	{
		protected FontCreator() {}
	}
	
	internal class Type1FontCreator : FontCreator
	{
		public Font create(LogicalType1Font font) {
			Font returnValue = new StandardFont(font);
			returnValue.addEntry(Names.TYPE, Names.FONT);
			returnValue.addEntry(Names.SUBTYPE, Names.TYPE1);
			returnValue.addEntry(Names.NAME_BASEFONT, new Name(font.getBaseFont()));
			returnValue.addEntry(Names.NAME_NAME, new Name(font.getUniqueName()));
			// Names are compared in lowercase. The zapf and symbol fonts, and fonts with no base
			// font, get no WinAnsiEncoding entry.
			String standardFont = returnValue.getBaseFont();
			if(standardFont != null) {
				standardFont = standardFont.ToLower();
				if(!Type1FontNames.ZAPF.Equals(standardFont) && !Type1FontNames.SYMBOL.Equals(standardFont)) {
					returnValue.addEntry(Names.ENCODING, Names.WINANSIENCODING);
				}
			}
			return returnValue;
		}
	}
}
