/*
 * Works out a lower bound on width from explicit sizes on block-level nodes and keeps the largest
 * one in _min_width, which getMinWidth returns after the walk. On a node with property 100, each
 * non-auto value of the minw and maxw sub-properties can raise the bound. On a table, the sum of
 * its columns' property 198 values can raise it too.
 */
using System;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.visitors;

internal class FindSpecifiedWidthVisitor : VisitorWithStack
{
    private readonly RenderingContext _rc;
    /// <summary>
    /// The value starts at 0 and changes only through Math.Max. It stays 0 when nothing explicit is
    /// found, and negative sizes cannot lower it.
    /// </summary>
    private int _min_width;

    public FindSpecifiedWidthVisitor(RenderingContext rc)
    {
        _rc = rc;
    }

    public override bool getVisitFormattedElements()
    {
        return false;
    }

    public override bool getVisitInlineContent()
    {
        return true;
    }

    public int getMinWidth()
    {
        return _min_width;
    }

    public override void visit(ObjectWithAttributes target)
    {
        if (target == null) return;
        if (target is BlockLevelNode)
        {
            if (target.getHasProperty(100))
            {
                InlineProgressionDimensionProperty ipp =
                    (InlineProgressionDimensionProperty)target.get(100);
                Property minw = ipp.get(283);
                Property maxw = ipp.get(285);

                if (!minw.getIsAuto(target))
                {
                    int specified = minw.getMps(target);
                    _min_width = Math.Max(specified, _min_width);
                }

                if (!maxw.getIsAuto(target))
                {
                    int specified = maxw.getMps(target);
                    _min_width = Math.Max(specified, _min_width);
                }
            }

            if (target is FOTable)
            {
                FOTable table = (FOTable)target;
                ibex4.collections.GenericList columns = table.getColumns();
                if (!ibex4.collections.GenericList.empty(columns))
                {
                    // Columns without property 198 add nothing, so columns of 100, unspecified and
                    // 150 sum to 250. Each value is resolved with getMps against the table, not
                    // against the column.
                    int sum = 0;
                    foreach (FOTableColumn col in columns)
                    {
                        if (col.getHasProperty(198))
                        {
                            sum += col.get(198).getMps(target);
                        }
                    }

                    _min_width = Math.Max(_min_width, sum);
                }
            }
        }
    }
}
