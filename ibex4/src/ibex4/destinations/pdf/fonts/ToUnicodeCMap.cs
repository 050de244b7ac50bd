namespace ibex4.destinations.pdf.fonts
{
	using RenderingContext = ibex4.renderer.RenderingContext;
	using CharUtils = ibex4.utils.CharUtils;
	using IntHelper = ibex4.utils.helpers.IntHelper;
	using GenericList = ibex4.collections.GenericList;

	/// <summary>
	/// The relationship between Unicode values and glyph indices
	/// can be specified using a ToUnicode CMap.  (In a Composite font,
	/// the toUnicode mapping is based on character codes, not glyph
	/// indices, but the two are sufficiently similar for this purpose)
	/// <para>
	/// ToUnicode mappings are more flexible than the CIDToGIDMaps that
	/// appear in the TrueType fonts used in the CID-keyed CompositeFont
	/// classes.  Later, when we support TrueType Apple AAT tables, there
	/// will be many-to-one mappings (more than one unicode value to a glyph
	/// index), and then this more flexible scheme will be essential.
	/// </para>
	/// 
	/// </summary>
	internal class ToUnicodeCMap : PDFDictionaryWithStream
	{
		/// <summary>
		/// Caps the number of entries in one beginbfchar/endbfchar block; longer mapping lists are
		/// split into several blocks of at most this size.
		/// </summary>
		private const int MAX_MAPPINGS_IN_ONE_GROUP = 100; // 100 specified in Acroread's old spec

		public ToUnicodeCMap() : base(0)
		{
		}

		public void addLine(string str)
		{
			append(str);
			append(Bytes.CR);
		}

		public void addLine(System.Text.StringBuilder str)
		{
			append(str.ToString());
			append(Bytes.CR);
		}

		/// <summary>
		/// Writes the whole CMap program in order: header, CIDSystemInfo, name, codespace range,
		/// bfchar groups, then the closing operators. initContent runs first so every call starts
		/// from fresh content.
		/// </summary>
		public void createContent(RenderingContext rc, Mappings mappings, CMapName name)
		{

			initContent();

			addLine("/CIDInit /ProcSet findresource begin");
			addLine("12 dict begin");
			addLine("begincmap");
			addLine("/CIDSystemInfo");

			System.Text.StringBuilder line = new System.Text.StringBuilder();

			// ROS = Registry Ordering Supplement
			line.Append("<< /Registry (").Append(CMapName._registry).Append(") /Ordering (").Append(name.getOrdering(rc)).Append(") /Supplement ").Append(name._supplement).Append(" >> def");
			addLine(line);
			line.Length = 0;
			line.Append("/CMapName /").Append(name.getFullName()).Append(" def");
			addLine(line);
			addLine("/CMapType 2 def");
			addLine("1 begincodespacerange");
			// We can use <0000> <FFFF> for the UCS-2 encoding, which we created our mapping for.
			// For UTF-16, <D800DC00><DBFFDFFF> would need to be added above
			// (and values above FFFF too).
			addLine("<0000> <FFFF>");
			addLine("endcodespacerange");

			// Mappings are walked by new glyph index, and each becomes one source-code-to-Unicode
			// line.
			System.Collections.IEnumerator iter = mappings.getNewIndexIterator();

			GenericList bfchars = new GenericList(MAX_MAPPINGS_IN_ONE_GROUP);
			while (iter.MoveNext())
			{
				Mapping mapping = mappings.getMappingFromNewIndex(IntHelper.intFromObject(iter.Current));

				bfchars.push_back(mapping);

				// A full group is flushed and cleared at once, so 250 mappings give groups of 100,
				// 100 and 50.
				if (bfchars.Count >= MAX_MAPPINGS_IN_ONE_GROUP)
				{
					outputBfGroup(bfchars);
					bfchars.clear();
				}
			}
			// Flushes the leftover partial group; with no mappings at all, no bfchar block is
			// written.
			if (bfchars.Count>0)
			{
				outputBfGroup(bfchars);
			}

			addLine("endcmap");
			addLine("CMapName currentdict /CMap defineresource pop");
			addLine("end");
			addLine("end");
		}

		/// <summary>
		/// Writes "N beginbfchar", one "&lt;glyph&gt; &lt;unicode&gt;" line per mapping, then
		/// "endbfchar". A null or empty group writes nothing, which keeps a "0 beginbfchar" block
		/// out of the output.
		/// </summary>
		protected void outputBfGroup(GenericList group)
		{
			if (group == null || group.Count == 0)
			{
				return;
			}
			int nMappings = group.Count;

			System.Text.StringBuilder line = new System.Text.StringBuilder();

			line.Append(nMappings).Append(" beginbfchar");
			addLine(line);

			for (int n = 0;n < nMappings;n++)
			{
				Mapping mapping = (Mapping) group[n];

				line.Length = 0;
				line.Append("<" + CharUtils.expandcharCode(mapping.newGlyphIndex) + "> " + "<" + CharUtils.expandcharCode(mapping.unicode) + ">");
				addLine(line);
			}

			addLine("endbfchar");
		}
	}
}
