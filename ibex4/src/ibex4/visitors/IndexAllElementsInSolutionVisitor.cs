/*
 * Records every visited node in the caller's map, using the node as both key and value, so a later
 * ContainsKey check, such as the one in MatchKeysVisitor, can test whether a node is present.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors;

internal class IndexAllElementsInSolutionVisitor : VisitorWithStack
{
    private readonly RenderingContext _rc;
    private readonly GenericMap _index;

    public IndexAllElementsInSolutionVisitor(RenderingContext rc, GenericMap index)
    {
        this._index = index;
        _rc = rc;
    }

    public override void visit(ObjectWithAttributes target)
    {
        _index.setObject(target, target);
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
