/*
 * Visitor that collects the footnote number of every FootnoteAnchor it meets, in formatted
 * elements and in inline content, into a list owned by the caller.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.regions;

namespace ibex4.visitors
{
    /// <summary>
    /// This class is used to collect the ids of all footnotes, without checking
    /// where their anchors are located.
    /// </summary>
    internal class GetAllFootnoteIds : VisitorWithStack
    {
        private GenericList _collection;

        public GetAllFootnoteIds(GenericList collection)
        {
            _collection = collection;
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
            if (target is FootnoteAnchor)
            {

                FootnoteAnchor nom = (FootnoteAnchor)target;
                int fnId = nom.getFootnoteNumber();

                // Numbers already in the list, whether from this walk or from the caller's earlier
                // contents, are not added again, so each appears at most once, in first-seen
                // order.
                if (!_collection.contains(fnId))
                {
                    _collection.push_back(fnId);
                }
            }
        }
    }
}
