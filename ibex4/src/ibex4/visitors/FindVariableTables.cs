/*
 * Appends each FOTableWithVariableHeaders met during the walk to the caller's list. Null nodes and
 * all other types are ignored, and the list is only appended to.
 */
using ibex4.collections;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors;

internal class FindVariableTables : VisitorWithStack
{
    private readonly RenderingContext _rc;
    private readonly GenericList _tables;

    public FindVariableTables(RenderingContext rc, GenericList tables)
    {
        this._tables = tables;
        _rc = rc;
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
        if (target == null) return;
        if (target is FOTableWithVariableHeaders)
        {
            _tables.push_back(target);
        }
    }
}
