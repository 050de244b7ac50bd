/*
 * Bundles a rendering context with layout flags and sizes; the copy constructor copies all seven
 * fields, so changing a copy's field leaves the original's unchanged, though both share one
 * RenderingContext.
 */
using System;
using xslfo.renderer;

namespace xslfo.utils
{
	class GetAreaContext
	{
		public RenderingContext rc;
		public Boolean inColumnRearrange;
		public int mps;
		public Boolean atTopOfPage;
		public int padding;
		public Boolean clipping;
		public Boolean multiColumn;

		public GetAreaContext()
			{}

		public GetAreaContext(GetAreaContext other)
		{
			this.rc=other.rc;
			this.mps=other.mps;
			this.atTopOfPage=other.atTopOfPage;
			this.padding=other.padding;
			this.clipping=other.clipping;
			this.multiColumn=other.multiColumn;
			this.inColumnRearrange = other.inColumnRearrange;
		}
	}
}
