/*
 * A visitor that calls beforePositioningChildBlocks on each visited object implementing
 * IBeforePostioningChildBlocks, passing the rendering context given at construction. Other objects
 * are ignored.
 */
using xslfo.logical;
using xslfo.interfaces;
using xslfo.renderer;

namespace xslfo.visitors
{
	/// <summary>
	/// Summary description for BeforePositioningChildBlocksVisitor.
	/// </summary>
	internal class BeforePositioningChildBlocksVisitor : IVisitor
	{
		private RenderingContext _pc;

		public BeforePositioningChildBlocksVisitor(RenderingContext pc)
		{
			this._pc = pc;
		}

		public void visit( ObjectWithAttributes target )
		{
			if( target is IBeforePostioningChildBlocks )
			{
				IBeforePostioningChildBlocks c = (IBeforePostioningChildBlocks)target;
				c.beforePositioningChildBlocks(_pc);
			}
		}


	}
}
