using System.Collections;
using ibex4.collections;

namespace ibex4.destinations.pdf.fonts
{
	/// <summary>
	/// One glyph of a font as written to the PDF: the Unicode value it shows, its index in the
	/// source font, its index in the (subset) font written, and its width.
	/// </summary>
	internal class Mapping
	{
		public int unicode;
		public int originalGlyphIndex;
		public int newGlyphIndex;
		public int width;
	}

	/// <summary>
	/// The glyphs used from a font, held in new-index order. New indices count up from 0 as
	/// mappings are added, so glyph n of a subset font is the n-th mapping added.
	/// </summary>
	internal class Mappings
	{
		public const int NOMAP = -1;

		private GenericList _byNewIndex = new GenericList();
		private GenericMap _newIndexByUnicode = new GenericMap();
		private GenericMap _newIndexByOriginalIndex = new GenericMap();

		public int size()
		{
			return _byNewIndex.Count;
		}

		/// <summary>
		/// Adds the glyph at the next new index; a unicode of 0 means the glyph shows no character
		/// of its own (glyph 0, or a part of a composite glyph).
		/// </summary>
		public void add(int originalGlyphIndex, int unicode)
		{
			Mapping m = new Mapping();
			m.originalGlyphIndex = originalGlyphIndex;
			m.unicode = unicode;
			m.newGlyphIndex = size();
			add(m);
		}

		public void add(Mapping m)
		{
			_byNewIndex.Add(m);
			if (m.unicode != 0)
			{
				_newIndexByUnicode[m.unicode] = m.newGlyphIndex;
			}
			if (!_newIndexByOriginalIndex.ContainsKey(m.originalGlyphIndex))
			{
				_newIndexByOriginalIndex[m.originalGlyphIndex] = m.newGlyphIndex;
			}
		}

		/// <summary>
		/// Walks the new indices in ascending order; each item is a boxed int.
		/// </summary>
		public IEnumerator getNewIndexIterator()
		{
			GenericList indices = new GenericList();
			for (int i = 0; i < _byNewIndex.Count; i++)
			{
				indices.Add(i);
			}
			return indices.GetEnumerator();
		}

		public Mapping getMappingFromNewIndex(int newIndex)
		{
			if (newIndex < 0 || newIndex >= _byNewIndex.Count)
			{
				return null;
			}
			return (Mapping) _byNewIndex[newIndex];
		}

		public int getNewIndexFromUnicode(int unicode)
		{
			if (_newIndexByUnicode.containsKeyInt(unicode))
			{
				return _newIndexByUnicode.getInt(unicode);
			}
			return NOMAP;
		}

		public int getNewIndexFromOriginalIndex(int originalGlyphIndex)
		{
			if (_newIndexByOriginalIndex.containsKeyInt(originalGlyphIndex))
			{
				return _newIndexByOriginalIndex.getInt(originalGlyphIndex);
			}
			return NOMAP;
		}

		public int getNewIndex(int oldIndex)
		{
			return getNewIndexFromOriginalIndex(oldIndex);
		}

		public int getOldIndex(int newIndex)
		{
			return getMappingFromNewIndex(newIndex).originalGlyphIndex;
		}

		public bool containsOldGlyph(int originalGlyphIndex)
		{
			return _newIndexByOriginalIndex.containsKeyInt(originalGlyphIndex);
		}
	}
}
