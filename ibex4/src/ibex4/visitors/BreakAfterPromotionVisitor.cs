/*
 * Moves property 131 upward as nodes are left. A node's value moves when its parent is completely
 * loaded and getShouldBreakAfterOnThisObjectBePromoted accepts it; the value is then cleared on
 * the child and set on the parent with the same specified text.
 */
using ibex4.logical;

namespace ibex4.visitors;

internal class BreakAfterPromotionVisitor : VisitorWithStack
{
    public BreakAfterPromotionVisitor()
    {
    }

    public override bool getVisitFormattedElements()
    {
        return false;
    }

    public override bool getVisitInlineContent()
    {
        return false;
    }

    public override void visit(ObjectWithAttributes area)
    {
    }

    public override bool getIsaBreakFindingVisitor()
    {
        return true;
    }

    public override void pop()
    {
        // peek runs before base.pop, so current is the node being left, and a value promoted to a
        // parent can move up again when that parent is left.
        ObjectWithAttributes current = peek();
        if (current.getHasProperty(131))
        {
            string str = current.get(131).getSpecifiedWithUnits();
            ObjectWithAttributes parent = current.getParent();
            if (parent != null && parent.getCompletelyLoaded() &&
                parent.getShouldBreakAfterOnThisObjectBePromoted(current))
            {
                current.setPropertyToNull(131);
                parent.setProperty(131, str);
            }
        }

        base.pop();
    }
}
