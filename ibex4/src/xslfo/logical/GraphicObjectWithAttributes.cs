/*
 * Base class for graphic objects whose x and y offsets are applied when they are placed on a page;
 * the block-progression recalculation returns 0 unless a subclass overrides it.
 */
using xslfo.renderer;

namespace xslfo.logical
{
	abstract class GraphicObjectWithAttributes : ObjectWithAttributes
	{
		protected int _offsetX = 0;
		protected int _offsetY = 0;
		
		public GraphicObjectWithAttributes(RenderingContext rc) : base(rc)
		{
		}

		public abstract void positionObjectsOnPage(LogicalPage page);

		public virtual int recalculateBlockProgressionDimension()
		{
			return 0;
		}
	}
}
