/*
 * Appends to the caller's list each block-level node whose property 141, read as a SpanProperty,
 * gives an integer column count greater than one.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.visitors;

internal class FindBlockLevelBlocksWithSpanMoreThanOneVisitor : VisitorWithStack
{
    private readonly RenderingContext _rc;
    private readonly GenericList _blocks;

    public FindBlockLevelBlocksWithSpanMoreThanOneVisitor(RenderingContext rc, GenericList blocks)
    {
        _rc = rc;
        this._blocks = blocks;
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
        if (target is BlockLevelNode && target.getHasProperty(141))
        {
            SpanProperty span = (SpanProperty)target.get(141);
            // Auto and none are rejected before parsing. Any other value goes through
            // IntHelper.intFromString, so "2" is collected and "1" is not.
            if (span.getIsAuto(target)) return;
            if (span.getIsNone()) return;
            int columns = IntHelper.intFromString(span.getSpecifiedWithUnits());
            if (columns > 1)
            {
                _blocks.push_back(target);
            }
        }
    }
}
