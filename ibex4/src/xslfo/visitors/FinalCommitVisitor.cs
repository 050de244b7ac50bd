/*
 * A visitor that calls finalCommit on each visited object implementing IFinalCommit and skips all
 * other objects.
 */
using xslfo.logical;
using xslfo.collections;
using xslfo.interfaces;

namespace xslfo.visitors
{
	/// <summary>
	/// Summary description for FinalCommitVisitor.
	/// </summary>
	internal class FinalCommitVisitor : IVisitor, IVisitInlineElements
	{
		public void visit( ObjectWithAttributes target )
		{
			if( target is IFinalCommit )
			{
				IFinalCommit c = (IFinalCommit)target;
				c.finalCommit();
			}
		}
	}
}
