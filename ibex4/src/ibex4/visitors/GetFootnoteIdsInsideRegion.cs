/*
 * Visitor that appends to a caller-supplied list the footnote number of each FootnoteAnchor, in
 * formatted and inline content, that TransformationHelper places inside the given region.
 */
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.regions;

namespace ibex4.visitors
{
    /// <summary>
    /// This class is used to collect ids of footnotes inside a region.
    /// </summary>
    internal class GetFootnoteIdsInsideRegion : VisitorWithStack
    {
        private FORegion _region;
        private GenericList _collection;

        public GetFootnoteIdsInsideRegion(FORegion region, GenericList collection)
        {
            _region = region;
            _collection = collection;
        }

        public override void visit(ObjectWithAttributes target)
        {
            if (target is FootnoteAnchor)
            {
                FootnoteAnchor nom = (FootnoteAnchor)target;
                int fnId = nom.getFootnoteNumber();

                // The duplicate check comes before the region test; each number is added at most
                // once, and only when this anchor lies inside the region.
                if (!_collection.contains(fnId) &&
                    TransformationHelper.getElementIsInsideRegion(_region, target))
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
