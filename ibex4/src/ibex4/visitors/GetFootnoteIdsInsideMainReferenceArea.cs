/*
 * Visitor that appends to a caller-supplied list the footnote number of each FootnoteAnchor, in
 * formatted and inline content, that TransformationHelper places inside the given main reference
 * area.
 */
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.regions;

namespace ibex4.visitors
{
    /// <summary>
    /// This class is used to collect ids of footnotes whose anchors are inside a main reference area.
    /// </summary>
    internal class GetFootnoteIdsInsideMainReferenceArea : VisitorWithStack
    {
        private MainReferenceArea _mra;
        private GenericList _collection;

        public GetFootnoteIdsInsideMainReferenceArea(MainReferenceArea mra, GenericList collection)
        {
            _mra = mra;
            _collection = collection;
        }

        public override void visit(ObjectWithAttributes target)
        {
            if (target is FootnoteAnchor)
            {
                FootnoteAnchor nom = (FootnoteAnchor)target;
                int fnId = nom.getFootnoteNumber();

                // The duplicate check runs first, so the position test is skipped for numbers
                // already collected; an anchor outside the area adds nothing, but its number may
                // still be added later by an anchor inside the area.
                if (!_collection.contains(fnId) &&
                    TransformationHelper.getElementIsInsideMainReferenceArea(_mra, target))
                {
                    _collection.push_back(fnId);
                }
            }
        }

        public override bool getVisitFormattedElements()
        {
            return true;
        }

        public override bool getVisitInlineContent()
        {
            return true;
        }
    }
}
