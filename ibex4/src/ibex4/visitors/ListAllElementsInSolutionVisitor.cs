/*
 * Appends every visited node to the caller's list in visit order without filtering, so the list
 * becomes a flat record of the traversal.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors;

internal class ListAllElementsInSolutionVisitor : VisitorWithStack
{
    private readonly RenderingContext _rc;
    private readonly GenericList _list;

    public ListAllElementsInSolutionVisitor(RenderingContext rc, GenericList list)
    {
        this._list = list;
        _rc = rc;
    }

    public override void visit(ObjectWithAttributes target)
    {
        _list.push_back(target);
    }

    public override bool getVisitFormattedElements()
    {
        return true;
    }

    public override bool getVisitInlineContent()
    {
        return true;
    }
}
