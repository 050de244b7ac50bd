using System;
using System.Collections;
using System.Text;

using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.fonts;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.xml;

using ibex4.interfaces;

namespace ibex4.destinations.pdf.fonts { 
	abstract class PDFFont : PDFDictionary, IPhysicalFont, ANamedPDFObject {
		private ILogicalFont _logical_font;

		public PDFFont(ILogicalFont logical) {
			_logical_font = logical;
			addEntry(Names.TYPE, Names.FONT);
		}

		public abstract string getBaseFont();

		public ILogicalFont getLogical() {
			return _logical_font;
		}

		public string getNamedPDFObjectName() {
			return getUniqueName();
		}

		public string getUniqueName() {
			return "/" + _logical_font.getUniqueName();
		}

		public virtual GenericList render(RenderingContext rc) {
			var @out = new GenericList();

			@out.push_back(new RenderedObject(rc, this));

			return @out;
		}
	}

	abstract class KernedFont : PDFFont {
		public KernedFont(LogicalFont logical) : base(logical) {
		}
	}

	abstract class TrueTypeFont : KernedFont {
		private FontDescriptor _descriptor = new FontDescriptor();
		private string baseFont;

		protected TrueTypeFont(LogicalFont logical) : base(logical) {
			addEntry(Names.SUBTYPE, Names.TRUETYPE);
		}

		public FontDescriptor getDescriptor() {
			return _descriptor;
		}

		public virtual void setBaseFont(RenderingContext rc, string s) {
			addEntry(Names.NAME_BASEFONT, new Name(s));
			baseFont = s;
		}

		public override string getBaseFont() {
			return baseFont;
		}

		public void setEncoding(Name s) {
			addEntry(Names.ENCODING, s);
		}
	}

	class CIDFontType2 : TrueTypeFont, IWriteableAsPDF {
		private GenericMap _usedWidths = new GenericMap();
		private int _default_width = 500;
		private CIDSystemInfo _cidSystemInfo = new CIDSystemInfo();
		private EmbeddedTrueTypeFontFile _embedded;
		private Mappings _mappings;
		private GenericMap _unicodeToGlyphIndex;
		private TTFileInMemory _source;
		private GlyphMetric[] _metrics;
		private LogicalCIDFontType2 _logical;
		private bool _subset;

		/// <summary> Creates the CIDFontType2 PDF object from the given LogicalCIDFontType2.
		/// 
		/// An "aggregate" here means "what CIDs version of font is needed if we sent over these exact
		/// characters".   This will be, basically, a list of unicodes and their glyph index. This
		/// includes things like ff.  </summary>
		public CIDFontType2(LogicalCIDFontType2 based) : base(based) {
			_logical = based;
			_subset = _logical.getShouldSubset();
			addEntry(Names.TYPE, Names.FONT);
			addEntry(Names.SUBTYPE, Names.CIDFONTTYPE2);
			if (_subset) {
				addEntry(Names.CIDTOGIDMAP, Names.IDENTITY);
			}
			addEntry(Names.CIDSYSTEMINFO, _cidSystemInfo);
			init();
		}

		private void init() {
			_mappings = new Mappings();

			// Seeds the mappings with glyph 0 mapped to 0 before any character is added, so new
			// subset indices start at 1.
			for (int i = 0; i < 1; i++) {
				_mappings.add(i, i);
			}
		}

		public void setDefaultWidth(int i) {
			_default_width = i;
		}

		/// <summary>
		/// A subset is written as a single run "0 [w0 w1 ...]" in new-index order. Otherwise each
		/// used glyph is written as "g g w", a one-glyph range.
		/// </summary>
		public PrimitiveArrayExpandable makeWidthsObject() {
			if (_subset) {
				var root = new PrimitiveArrayExpandable();
				var secondary = new PrimitiveArrayExpandable();
				root.add(new PrimitiveInteger(0)); // in subsets, they all start counting from 0, because
				// that's the index
				// in the mini-font
				root.add(secondary);

				var iterator = _mappings.getNewIndexIterator();
				Mapping m;
				while (iterator.MoveNext()) {
					m = _mappings.getMappingFromNewIndex(IntHelper.intFromObject(iterator.Current));
					secondary.add(new PrimitiveInteger(m.width));
				}

				return root;
			}

			var @out = new PrimitiveArrayExpandable();

			foreach (DictionaryEntry e in _usedWidths) {
				object o = e.Value;
				if (o is Int32) {
					@out.add(new PrimitiveInteger((int) e.Key));
					@out.add(new PrimitiveInteger((int) e.Key));
					@out.add(new PrimitiveInteger((int) o));
				}
			}

			return @out;
		}

		public override GenericList render(RenderingContext rc) {
			#region setup fields in preparation to render
			var @out = new GenericList();

			var d = getDescriptor();

			addEntry(Names.DW, new PrimitiveInteger(_default_width));

			// Object numbers have to exist before the indirect reference to the descriptor is
			// written.
			setNumberIfZero(rc.getObjectNumberer());
			d.setNumberIfZero(rc.getObjectNumberer());

			addEntry(Names.W, makeWidthsObject());
			addEntry(Names.FONTDESCRIPTOR, new IndirectReference(getDescriptor()));
			d.addEntry(new Name("MissingWidth"), new PrimitiveInteger(1000));

			// added for 7.9.4.32 test (no idea why it is not coming from the TTFile)
			d.setFontName(new Name(getBaseFont()));
			#endregion

			// The CIDSet stream has one bit per glyph, with the most significant bit first. For
			// example, 11 glyphs give one 0xFF byte, then 0xE0. The buffer is always a fixed 8129
			// bytes, and glyph counts beyond it are not marked.
			if (rc.getCreatingPDFAFile() && rc.Settings.SubsetFonts) {
				var s = new PDFDictionaryWithStream(rc.getNext());
				d.addEntry(new Name("CIDSet"), new IndirectReference(s));

				var content = s.getContent();

				var oneBitPerGlyph = new byte[8129];

				var num_glyphs = 0;
				if (_mappings != null) {
					num_glyphs = _mappings.size();
				}

				int extra = num_glyphs % 8;

				int num_full_bytes = (num_glyphs - extra) / 8;

				int i;
				for (i = 0; i < num_full_bytes; i++) {
					oneBitPerGlyph[i] = 0xFF;
				}

				int bytepos = num_full_bytes;
				if (bytepos < oneBitPerGlyph.Length) {
					oneBitPerGlyph[bytepos] = 0x00;

					for (int j = 0; j < extra; j++) {
						byte v = (byte) (0x80 >> j);
						oneBitPerGlyph[bytepos] += v;
					}
				}
				content.Write(oneBitPerGlyph, 0, oneBitPerGlyph.Length);
				@out.Add(new RenderedObject(rc, s));
			}

			@out.Add(new RenderedObject(rc, this));
			ListHelper.addAll(@out, d.render(rc));

			return @out;
		}

		public void setGlyphMetrics(GlyphMetric[] metrics) {
			this._metrics = metrics;
		}

		public void setUnicodeToGlyphIndex(GenericMap map) {
			this._unicodeToGlyphIndex = map;
		}

		/// <summary>
		/// With subsetting the name gets a "SUBSET+" prefix, and with embedding every hyphen is
		/// removed.
		/// </summary>
		public override void setBaseFont(RenderingContext rc, string fontName) {
			// This is the name used in the PDF and it EXACTLY CORRECT because if you want to set this at
			// the creation of the CIDFontType, you know EXACTLY what characters are being used.
			var n = new StringBuilder();
			if (_subset) {
				n.Append("SUBSET+");
			}
			n.Append(fontName);

			if (rc.Settings.EmbedTrueTypeFonts) {
				// After a Remove the index still advances, so the second of two adjacent hyphens
				// is kept.
				for (int i = 0; i < n.Length; i++) {
					if (n[i] == '-') {
						n.Remove(i, 1);
					}
				}
			}

			base.setBaseFont(rc, n.ToString());
		}

		/// <summary>
		/// Without a subset this returns the font's own glyph index and records its width. With a
		/// subset it returns an existing new index, or appends a mapping whose index is the current
		/// count. A code point of 0 means the glyph index came straight from the font, for example
		/// a ligature.
		/// </summary>
		public int translate(ibex4.formattingobjects.inline.Letter letter) {
			if (!_subset) {
				// i.e., we are extracting real codes from the font

				var ooo = _unicodeToGlyphIndex[letter.code_point]; // can't actually use unicode surrogated
				// code point here because the ligatures
				// don't have surrogate code points
				var o = IntHelper.intFromObject(ooo);

				var width = _logical.getWidthOf(letter.code_point, 0, 1.0f);

				_usedWidths[o] = width;

				// The ToUnicode CMap is built from the mappings, keyed here by the font's own index.
				if (!_mappings.containsOldGlyph(o)) {
					var um = new Mapping();
					um.unicode = letter.getUnicodeSurrogatedCodePoint();
					um.originalGlyphIndex = um.newGlyphIndex = o;
					_mappings.add(um);
				}

				return o;
			}

			// subset
			int ss = 0;
			if (letter.code_point != 0) {
				ss = _mappings.getNewIndexFromUnicode(letter.code_point);
			} else {
				ss = _mappings.getNewIndexFromOriginalIndex(letter.glyphIndex);
			}

			if (ss != Mappings.NOMAP) {
				return ss;
			}

			var m = new Mapping();
			m.unicode = letter.getUnicodeSurrogatedCodePoint();
			m.newGlyphIndex = _mappings.size();

			if (letter.code_point == 0) {
				// we're not looking up the original glyph index, because we are working from the font
				// here already.
				m.originalGlyphIndex = letter.glyphIndex;
			} else if (_unicodeToGlyphIndex != null) {
				object tmp = null;
				if (_unicodeToGlyphIndex.ContainsKey(letter.getUnicodeSurrogatedCodePoint())) {
					tmp = _unicodeToGlyphIndex[letter.getUnicodeSurrogatedCodePoint()];
				}
				if (tmp != null) {
					m.originalGlyphIndex = IntHelper.intFromObject(tmp);
				}
			}

			m.width = _logical.getWidthOf(letter.getUnicodeSurrogatedCodePoint(), m.originalGlyphIndex, 1.0f);
			
			_mappings.add(m);
			return m.newGlyphIndex; // the index stored in the PDF REF: the new index is simple
		}

		public void subset(ObjectNumberer on, TTFileInMemory source) {
			_embedded = new EmbeddedTrueTypeFontFile();

			if (_subset) {
				_embedded.subset(source, _mappings);
			} else {
				_embedded.nosubset(source, _mappings);
			}
			getDescriptor().setFontFile(_embedded);
		}

		public Mappings getMappings() {
			return _mappings;
		}

		/// <summary> Sets the registry, ordering and supplement in the CIDSystemInfo used by the PDF to
		/// interpret what characters are gonna be in the PDF.</summary>
		public void updateCmapName(RenderingContext rc, CMapName cmapname) {
			_cidSystemInfo.addEntry(Names.REGISTRY, new PrimitiveString(this, CMapName._registry));
			_cidSystemInfo.addEntry(Names.ORDERING, new PrimitiveString(this, cmapname.getOrdering(rc)));
			_cidSystemInfo.addEntry(Names.SUPPLEMENT, new PrimitiveInteger(cmapname._supplement));
		}

		public void setTTFFile(TTFileInMemory file) {
			this._source = file;
		}
	}
}
