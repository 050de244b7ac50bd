/*
 * Collects every inline-level and block-level float anchor met during the walk into the list
 * passed to the constructor, in visit order.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.visitors;

internal class FloatAnchorCollectorVisitor : VisitorWithStack
{
    /// <summary>
    /// The constructor replaces this initial empty list with the caller's list.
    /// </summary>
    private GenericList _collected = new();

    public FloatAnchorCollectorVisitor(GenericList collection)
    {
        _collected = collection;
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
        if (target is FOFloatAnchor_InlineLevel || target is FOFloatAnchor_BlockLevel) _collected.push_back(target);
    }
}
