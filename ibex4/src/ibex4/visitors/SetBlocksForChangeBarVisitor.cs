/*
 * For each visited node, looks up the change-bar generation in effect there. If the generation
 * exists and is not empty, the node is added as a target of all its bars, together with the
 * caller's list of bars appearing on the page.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors;

internal class SetBlocksForChangeBarVisitor : VisitorWithStack
{
    private readonly RenderingContext _rc;
    private readonly GenericList _change_bars_appearing_on_page;

    public SetBlocksForChangeBarVisitor(RenderingContext rc, GenericList change_bars_appearing_on_page)
    {
        _rc = rc;
        this._change_bars_appearing_on_page = change_bars_appearing_on_page;
    }

    public override bool getVisitFormattedElements()
    {
        return true;
    }

    public override bool getVisitInlineContent()
    {
        return true;
    }

    public override void visit(ObjectWithAttributes target)
    {
        int cb = target.getChangeBarPrevailingGeneration();
        // A result of -1, a generation the context does not return, or an empty generation each
        // end the visit for that node.
        if (cb == -1) return;
        ChangeBarGeneration g = _rc.getChangeBarGeneration(cb);
        if (g == null) return;
        if (g.empty()) return;
        g.addTargetToAllBars(target, _change_bars_appearing_on_page);
    }
}
