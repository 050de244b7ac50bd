/*
 * Holds the state handed around while footnotes are laid out: the region, layout manager and
 * rendering context, pending blocks and footnotes, and the heights of the footnotes and the
 * separator.
 */
using xslfo.regions;
using xslfo.interfaces;
using xslfo.formattingobjects;
using xslfo.layout.areas;
using xslfo.collections;
using xslfo.renderer;
using xslfo.utils;
using xslfo.logical;
using torbera.logging;
using xslfo;
using xslfo.layout.breaking.alignment;

namespace xslfo.layout.footnotes
{
	class FootnoteLayoutContext{
		public FORegion region;
		public ILayoutManager manager;
		public GenericList pendingBlocks;
		public int heightOfFootnotes;
		public int heightOfSeparator;
		public RenderingContext rc;
		public GenericList pendingFootnotes;
	}
}
