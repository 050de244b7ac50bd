/*
 * A visitor that passes the logical page number given at construction to every visited object
 * through updateContainedMarkers.
 */
using xslfo.logical;
using xslfo.collections;
using xslfo.interfaces;

namespace xslfo.visitors
{
	/// <summary>
	/// Summary description for MarkerCommitVistor.
	/// </summary>
	internal class MarkerCommitVistor : IVisitor, IVisitInlineElements
	{
		private int _logicalPageNumber;

		public MarkerCommitVistor(int pageno)
		{
			this._logicalPageNumber = pageno;
		}

		public void visit( ObjectWithAttributes target )
		{
			// Every ObjectWithAttributes is used as IUpdateContainedMarkers directly, with no type
			// test.
			IUpdateContainedMarkers c = target;
			c.updateContainedMarkers(_logicalPageNumber);
		}
	}
}
