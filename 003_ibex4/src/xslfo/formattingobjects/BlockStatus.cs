using torbera.exceptions;
using xslfo.collections;
using xslfo.constants;
using xslfo.fonts;
using xslfo.fonts.st_fonts;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.rendering;
using xslfo.resources;
using xslfo.utils;
using xslfo.utils.caches;
using xslfo.xml;
using xslfo.xml.fo;
using xslfo.utils.helpers;
using xslfo.regions;
namespace xslfo.formattingobjects
{
	/// <summary>
	/// Bit flags for a block's status. Bit 1 is unused, so IS_TOP_LEVEL is 4 and IS_INCOMPLETE is
	/// 8.
	/// </summary>
	internal abstract class BlockStatus
	{
		public const int IS_CONTAINED = 1 << 0;
		public const int IS_TOP_LEVEL = 1 << 2;
		public const int IS_INCOMPLETE = 1 << 3;
		protected BlockStatus() {}
	}
}
