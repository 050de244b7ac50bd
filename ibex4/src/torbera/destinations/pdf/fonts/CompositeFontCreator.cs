/*
 * Builds a PDF composite font from a logical composite font backed by an in-memory TrueType file.
 * It copies the unique name, base font, Unicode-to-glyph mapping and glyph metrics to the
 * descendant CID font. It then fills the font descriptor from the file's hhea, PCLT, head and post
 * tables, converting values to PDF units.
 */
using System;
using torbera.destinations.pdf.primitives;
using torbera.fonts;
using torbera.fonts.truetype.tables;

namespace torbera.destinations.pdf.fonts{
	class CompositeFontCreator: FontCreator{
		public Font create(LogicalCompositeFont logical){
			CompositeFont font = new CompositeFont(logical);
			font.addEntry(Names.NAME_NAME, new Name(logical.getUniqueName()));
			TTFileInMemory ttf = logical.getSource();
			font.setTTFFile(ttf);
			String s = ttf.getNameTable().fontName;
			// When the name table has no font name, the current millisecond (0 to 999) is used as
			// the name instead.
			if(s == null){
				s = Convert.ToString(System.DateTime.Now.Millisecond);
			}
			Name fontName = new Name(s);

			LogicalCIDFontType2 lcidft2 = logical.getDescendant();

			CIDFontType2 cidft2 = font.getDescendant();
			cidft2.addEntry(Names.NAME_NAME, new Name(logical.getUniqueName()));
			cidft2.setBaseFont(lcidft2.getBaseFont());
			cidft2.setUnicodeToGlyphIndex(lcidft2.getUnicodeToGlyphIndex());
			cidft2.setGlyphMetrics(lcidft2.getGlyphMetrics());
			FontDescriptor fd = cidft2.getDescriptor();
			HorizontalHeaderTable hhea = ttf.getHhea();
			fd.setAscent(ttf.toPDFUnits(hhea.ascender));
			fd.setDescent(ttf.toPDFUnits(hhea.descender));
			fd.setFontName(fontName);

			PCLTTable pclt = ttf.getPCLT();

			if(pclt != null){
				fd.setCapHeight(ttf.toPDFUnits(pclt.capHeight));
			}else{
				// Without a PCLT table the cap height falls back to 715.
				fd.setCapHeight(715);
			}
			Head head = ttf.getHead();
			fd.setBBox(new int[]{
					ttf.toPDFUnits(head.xMin),
					ttf.toPDFUnits(head.yMin),
					ttf.toPDFUnits(head.xMax),
					ttf.toPDFUnits(head.yMax)
				});
			PostTable post = ttf.getPostTable();
			fd.setItalicAngle((float)post.italicAngle);
			int flags = 0;
			// Exactly one of the symbolic and Adobe Roman flags is set, chosen by whether the file
			// is Adobe Roman.
			if(ttf.getIsAdobeRoman() == false){
				flags |= FontDescriptorFlags.FLAGS_SYMBOLIC;
			}else{
				flags |= FontDescriptorFlags.FLAGS_ABOBEROMAN;
			}
			if(post.isFixedPitch()){
				flags |= FontDescriptorFlags.FLAGS_FIXEDWIDTH;
			}
			// Any nonzero italic angle in the post table sets the italic flag.
			if(post.italicAngle != 0){
				flags |= FontDescriptorFlags.FLAGS_ITALIC;
			}
			// The serif flag can only be set when a PCLT table exists.
			if(pclt != null){
				if(pclt.hasSerifs()){
					flags |= FontDescriptorFlags.FLAGS_SERIF;
				}
			}
			fd.setFlags(flags);
			fd.setStemV(0);
			return font;
		}
	}
}
