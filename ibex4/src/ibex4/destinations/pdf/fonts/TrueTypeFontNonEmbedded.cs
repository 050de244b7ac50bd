/*
 * Produces a PDF simple TrueType font dictionary that points to a font descriptor but carries no
 * font program. render numbers the dictionary, builds a widths array from the source file's widths
 * by character code, adds it as a separate indirect object along with FirstChar and LastChar,
 * numbers the descriptor, and returns them all as rendered objects. setTTFFile must be called
 * before render, since render reads the character range from that file.
 */
namespace ibex4.destinations.pdf.fonts
{
	using TTFileInMemory = ibex4.fonts.TTFileInMemory;
	using RenderingContext = ibex4.renderer.RenderingContext;
	using GenericList = ibex4.collections.GenericList;
	using GenericMap = ibex4.collections.GenericMap;
	using IntHelper = ibex4.utils.helpers.IntHelper;
	using ListHelper = ibex4.utils.helpers.ListHelper;
	using GlyphMetric = ibex4.fonts.GlyphMetric;
	using LogicalFont = ibex4.fonts.LogicalFont;
	using PrimitiveArrayOfInts = ibex4.destinations.pdf.primitives.PrimitiveArrayOfInts;
	using PrimitiveInteger = ibex4.destinations.pdf.primitives.PrimitiveInteger;
	using PrimitiveWrapper = ibex4.destinations.pdf.primitives.PrimitiveWrapper;
	using IndirectReference = ibex4.destinations.pdf.primitives.IndirectReference;

	/// <summary>
	/// Bare (non embedded) TrueType font as described in Sec 5.5.2 of the PDF reference 
	/// </summary>
	internal class TrueTypeFontNonEmbedded : TrueTypeFont
	{
		private TTFileInMemory _source_ttf_font = null; // may be NULL always. Made to accomodate Type1/TTF translation (otherwise would need a totally separate class)
		private GlyphMetric[] _metrics = null;

		// avoiding references to anything from the MIDDLE of an array, which would keep
		// the whole array alive
		private PrimitiveArrayOfInts _widths;
		private PrimitiveWrapper _widths_wrapper;

		public TrueTypeFontNonEmbedded(RenderingContext rc, LogicalFont logical) : base(logical)
		{

			addEntry(Names.FONTDESCRIPTOR, new IndirectReference(getDescriptor()));
		}

		public static int MAX_WIDTHS = 255;

		public override GenericList render(RenderingContext rc)
		{
			GenericList L = new GenericList();
			// A zero number means none has been assigned yet, so a font that is already numbered
			// keeps its number.
			if (getNumber() == 0)
			{
				setNumber(rc.getNext());
			}

			int first = _source_ttf_font.getFirstChar();
			int last = _source_ttf_font.getLastChar();
			// The range is inclusive: first 32 and last 126 give 95 slots, with t[0] holding code
			// 32.
			int range = last - first + 1;
			GenericMap map = _source_ttf_font.getWidthsByCharacterCode();

			int[] t = new int[range];
			int i;
			for (i = 0;i < t.Length;i++)
			{
				// Codes with no width in the map keep this default of 100.
				t[i] = 100;
			}

			int ch, w;
			if (map != null)
			{

				for (ch = first;ch <= last;ch++)
				{
					if (map.containsKeyInt(ch))
					{
						w = map.getInt(ch);
						// Widths are converted to PDF units; code 65 with first 32 lands in t[33].
						t[ch - first] = toPDFUnits(w);
					}
				}
			}
			_widths = new PrimitiveArrayOfInts(t);
			_widths_wrapper = new PrimitiveWrapper(_widths);
			// The array gets its own object number so the Widths entry can refer to it indirectly.
			_widths_wrapper.setNumber(rc.getNext());

			addEntry(Names.WIDTHS, new IndirectReference(_widths_wrapper));
			addEntry(Names.FIRSTCHAR, new PrimitiveInteger(first));
			addEntry(Names.LASTCHAR, new PrimitiveInteger(last));

			FontDescriptor fd = getDescriptor();
			fd.setNumber(rc.getNext());
			fd.setFontName(new ibex4.destinations.pdf.primitives.Name(getBaseFont()));

			// Order of the list: font dictionary, then the widths object, then whatever the
			// descriptor renders.
			L.push_back(new RenderedObject(rc, this));
			L.push_back(new RenderedObject(rc, _widths_wrapper));
			ListHelper.addAll(L, fd.render(rc));
			return L;
		}

		private int toPDFUnits(int n)
		{
			if (_source_ttf_font != null)
			{
				return _source_ttf_font.convertToPDFUnits(n);
			}
			return n;
		}

		public void setTTFFile(TTFileInMemory file)
		{
			_source_ttf_font = file;
		}

		public void setGlyphMetrics(GlyphMetric[] metrics)
		{
			_metrics = metrics;
		}
	}
}
