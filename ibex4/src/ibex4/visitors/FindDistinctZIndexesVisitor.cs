/*
 * Gathers the distinct z-index values of all visited nodes into the caller's sorted list, with
 * each value used as both key and value.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.visitors;

internal class FindDistinctZIndexesVisitor : VisitorWithStack
{
    private readonly RenderingContext _rc;
    private readonly IbexSortedList _values;

    public FindDistinctZIndexesVisitor(RenderingContext rc, IbexSortedList values)
    {
        _rc = rc;
        this._values = values;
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
        ZIndexProperty zprop = (ZIndexProperty)target.get(223);
        // An auto z-index counts as 0, so auto and an explicit 0 share one entry. The containsKey
        // check keeps duplicates out.
        int zindex = 0;
        if (!zprop.getSpecifiedEquals("auto"))
        {
            zindex = zprop.getInteger(target);
        }

        if (_values.containsKey(zindex)) return;
        _values.add(zindex, zindex);
    }
}
