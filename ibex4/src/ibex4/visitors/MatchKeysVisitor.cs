/*
 * Checks that every visited node is a key in the given index map. The first missing node sets
 * _failed, which getFinished reports, so true from getFinished means a mismatch was found.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors;

internal class MatchKeysVisitor : VisitorWithStack
{
    private readonly RenderingContext _rc;
    private readonly GenericMap _index;
    private bool _failed;

    public MatchKeysVisitor(RenderingContext rc, GenericMap index)
    {
        this._index = index;
        _rc = rc;
    }

    public override void visit(ObjectWithAttributes target)
    {
        if (!_index.ContainsKey(target))
        {
            _failed = true;
            return;
        }
    }

    public override bool getFinished()
    {
        return _failed;
    }

    public override bool getVisitFormattedElements()
    {
        return false;
    }

    public override bool getVisitInlineContent()
    {
        return true;
    }
}
