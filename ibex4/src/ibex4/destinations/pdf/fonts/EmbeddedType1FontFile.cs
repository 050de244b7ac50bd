/*
 * Embeds a Type 1 font as a FontFile stream. nosubset takes the whole font data, marks it trimmed
 * and compresses it at once, so writing emits Flate-compressed bytes.
 */
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;
using ibex4.utils.helpers;
using ibex4.fonts;
using ibex4.destinations.pdf.fonts;
using ibex4.destinations.pdf;

namespace ibex4.destinations.pdf.fonts {
	class EmbeddedType1FontFile : EmbeddedFontFile {
		private ibex4.fonts.Type1FileInMemory _file;
		public void nosubset(Type1FileInMemory file) {
			_file = file;
			byte[] raw = file.getFontData();
			setTrimmedData(raw, raw.Length);
			setTrimmed(true);
			compress();
		}
		protected override void addLengthEntries(bool trimmed) {
			if (!trimmed) {
				addEntry(Names.LENGTH, new PrimitiveInteger(_rawData.Length));
			} else {
				if (_compressed) {
					addEntry(Names.LENGTH, new PrimitiveInteger(_compressedData.Length));
					addEntry(Names.FILTER, Names.FLATEDECODE);
				} else {
					addEntry(Names.LENGTH, new PrimitiveInteger(_trimmedData.Length));
				}
			}
			// Length1, Length2 and Length3 come from the parsed Type 1 file; they are added only
			// after nosubset has stored that file.
			if (_file != null) {
				addEntry(Names.LENGTH1, (new PrimitiveInteger(_file.getLength1())));
				addEntry(Names.LENGTH2, (new PrimitiveInteger(_file.getLength2())));
				addEntry(Names.LENGTH3, (new PrimitiveInteger(_file.getLength3())));
			}
		}
		public override Name getPDFNameKey() {
			return Names.FONTFILE;
		}
	}
}
