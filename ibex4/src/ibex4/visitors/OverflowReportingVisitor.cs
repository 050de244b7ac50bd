/*
 * Asks each visited node that implements SupportsOverflowReporting to check and report its own
 * overflow. Other nodes are passed over, and the visitor keeps no state.
 */
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.visitors;

internal class OverflowReportingVisitor : VisitorWithStack
{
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
        if (target is SupportsOverflowReporting)
        {
            SupportsOverflowReporting sor = (SupportsOverflowReporting)target;
            sor.checkOverflowAndReport();
        }
    }
}
