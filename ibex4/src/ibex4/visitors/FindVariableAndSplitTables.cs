/*
 * Sorts tables into two caller-owned lists. Every FOTable goes into _all_tables. Tables that are
 * FOTableWithVariableHeaders, or that report getHasBeenSplit, also go into _var_and_split_tables.
 */
using ibex4.collections;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors;

internal class FindVariableAndSplitTables : VisitorWithStack
{
    private readonly RenderingContext _rc;
    private readonly GenericList _all_tables;
    private readonly GenericList _var_and_split_tables;

    public FindVariableAndSplitTables(RenderingContext rc, GenericList var_and_split_tables, GenericList all_tables)
    {
        this._var_and_split_tables = var_and_split_tables;
        this._all_tables = all_tables;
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
        if (target is FOTable)
        {
            _all_tables.push_back(target);
        }

        // Because of this return, a variable-header table is added to the second list only once,
        // and getHasBeenSplit is never checked for it.
        if (target is FOTableWithVariableHeaders)
        {
            _var_and_split_tables.push_back(target);
            return;
        }

        if (target is FOTable)
        {
            FOTable ft = (FOTable)target;
            if (ft.getHasBeenSplit())
            {
                _var_and_split_tables.push_back(target);
            }
        }
    }
}
