/*
 * For every node implementing IFloatAnchor whose float is an FOFloat_Before, appends that float,
 * not the anchor, to the caller's list.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors;

internal class FindPositionedBeforeFloatAnchors : VisitorWithStack
{
    private readonly RenderingContext _rc;
    private readonly GenericList _found_floats;

    public FindPositionedBeforeFloatAnchors(RenderingContext rc, GenericList found_floats)
    {
        _found_floats = found_floats;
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
        if (target is IFloatAnchor)
        {
            IFloatAnchor anchor = (IFloatAnchor)target;
            // If getFloat returns null or a different float type, the type test fails and the
            // anchor is skipped.
            if (anchor.getFloat() is FOFloat_Before)
            {
                _found_floats.push_back(anchor.getFloat());
            }
        }
    }
}
