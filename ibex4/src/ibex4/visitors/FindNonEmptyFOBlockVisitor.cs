/*
 * Appends to the caller's list each FOBlock that has at least one formatted line or block; blocks
 * with none, and all other node types, are passed over.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors;

internal class FindNonEmptyFOBlockVisitor : VisitorWithStack
{
    private readonly RenderingContext _rc;
    /// <summary>
    /// This list comes from the caller, and the visitor only appends to it and never clears it.
    /// </summary>
    private readonly GenericList _all_blocks;

    public FindNonEmptyFOBlockVisitor(RenderingContext rc, GenericList all_blocks)
    {
        _rc = rc;
        this._all_blocks = all_blocks;
    }

    public override bool getVisitFormattedElements()
    {
        return true;
    }

    public override bool getVisitInlineContent()
    {
        return false;
    }

    public override void visit(ObjectWithAttributes target)
    {
        if (target is FOBlock)
        {
            FOBlock blk = (FOBlock)target;
            if (blk.getFormattedLinesAndBlocksCount() > 0)
            {
                _all_blocks.push_back(target);
            }
        }
    }
}
