/*
 * Defines named page sizes whose width and height are built once in the static constructor by
 * converting millimetre dimensions. It also registers each size in a map under a lower-case key.
 * make looks a name up case-insensitively and falls back to A4, with a warning, when the name is
 * null or unknown.
 */
using System;
using torbera.logging;

namespace torbera.logical
{
	/// <summary>
	/// User dimensions are in terms of milli points - MPs
	/// </summary>
	internal class PageSize
	{
		public int width;
		public int height;
		public static readonly PageSize A3;
		public static readonly PageSize A4;
		public static readonly PageSize A5;
		public static readonly PageSize LEGAL;
		public static readonly PageSize TABLOID;
		public static readonly PageSize LETTER;
		public static readonly PageSize EXECUTIVE;

		/// <summary>
		/// Both values are stored as given, with no range check.
		/// </summary>
		public PageSize(int xMps, int yMps)
		{
			width = xMps;
			height = yMps;
		}

		/// <summary>
		/// Keys are lower-case to match the lowering done in make; a size added here under an
		/// upper-case key could never be found.
		/// </summary>
		public static xslfo.collections.GenericMap _sizes;

		static PageSize()
		{
			A3 = new PageSize(xslfo.utils.Converter.mmToMps(297), xslfo.utils.Converter.mmToMps(420));			
			A4 = new PageSize(xslfo.utils.Converter.mmToMps(210), xslfo.utils.Converter.mmToMps(297));
			A5 = new PageSize(xslfo.utils.Converter.mmToMps(148), xslfo.utils.Converter.mmToMps(210));
			LEGAL = new PageSize(xslfo.utils.Converter.mmToMps(216), xslfo.utils.Converter.mmToMps(356));
			TABLOID = new PageSize(xslfo.utils.Converter.mmToMps(279), xslfo.utils.Converter.mmToMps(432));
			LETTER = new PageSize(xslfo.utils.Converter.mmToMps(216), xslfo.utils.Converter.mmToMps(279));
			EXECUTIVE = new PageSize(xslfo.utils.Converter.mmToMps(190), xslfo.utils.Converter.mmToMps(254));
			_sizes = new xslfo.collections.GenericMap();
			_sizes["a3"] = A3;
			_sizes["a4"] = A4;
			_sizes["legal"] = LEGAL;
			_sizes["tabloid"] = TABLOID;
			_sizes["letter"] = LETTER;
			_sizes["executive"] = EXECUTIVE;
			_sizes["a5"] = A5;
		}

		public static PageSize make(string str)
		{
			if (str==null)
			{
				Logger.getLogger().warning("page size is null defaulting to A4");
				return A4;
			}
			// For example, "Letter" is lowered to "letter" and returns LETTER, while "b5" has no
			// entry, so the null cast falls through to A4.
			PageSize ps = (PageSize)_sizes[str.ToLower()];
			if (ps==null)
			{
				Logger.getLogger().warning("page size is null defaulting to A4");
				return A4;
			}
			return ps;
		}
	}
}
