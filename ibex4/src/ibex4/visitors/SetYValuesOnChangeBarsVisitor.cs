/*
 * Computes the vertical span of each change bar by visiting all formatted and inline content. For
 * every object covered by a change bar begin, it widens that begin's top and bottom values to
 * include the object.
 */
namespace ibex4.visitors
{
    using ibex4.collections;
    using ibex4.formattingobjects;
    using ibex4.logical;
    using ibex4.renderer;
    using System;

    internal class SetYValuesOnChangeBarsVisitor : VisitorWithStack
    {
        private GenericList _all_change_bars;
        private RenderingContext _rc;

        public SetYValuesOnChangeBarsVisitor(RenderingContext rc, GenericList all_change_bars)
        {
            this._rc = rc;
            this._all_change_bars = all_change_bars;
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
            GenericList prevailingChangeBars = target.getPrevailingChangeBars();
            if (!GenericList.empty(prevailingChangeBars))
            {
                // foreach casts each list element, so the list must hold only FOChangeBarBegin
                // objects.
                foreach (FOChangeBarBegin begin in prevailingChangeBars)
                {
                    // E.g. top_y 70000 and bottom_y 60000 with an object at y 72000 and bottom
                    // 58000 become 72000 and 58000.
                    begin.top_y = Math.Max(begin.top_y, target.y);
                    int bottomOfObjectConsideringRotation = target.getBottomOfObjectConsideringRotation();
                    // A bottom of zero or less leaves bottom_y unchanged.
                    if (bottomOfObjectConsideringRotation > 0)
                    {
                        begin.bottom_y = Math.Min(begin.bottom_y, bottomOfObjectConsideringRotation);
                    }
                }
            }
        }
    }
}
