/*
 * Walks laid-out formatted and inline content and adds each footnote number from a footnote anchor
 * at or above a minimum y to a caller-supplied list. Each number is added once. The first object
 * below the minimum sets the finished flag reported by getFinished.
 */
namespace ibex4.visitors
{
    using ibex4.collections;
    using ibex4.formattingobjects;
    using ibex4.formattingobjects.inline;
    using ibex4.interfaces;
    using ibex4.logical;

    internal class GetFootnoteIdsAboveMinVisitor : VisitorWithStack, IVisitInlineElements, IVisitFormattedContent
    {
        /// <summary>
        /// The caller's list; numbers are appended and never removed.
        /// </summary>
        private GenericList _collection;
        private bool _finished;
        private int _miny;

        public GetFootnoteIdsAboveMinVisitor(int miny, GenericList collection)
        {
            this._miny = miny;
            this._collection = collection;
        }

        public override bool getVisitFormattedElements()
        {
            return true;
        }

        public override bool getVisitInlineContent()
        {
            return true;
        }

        public override bool getFinished()
        {
            return this._finished;
        }

        public override void visit(ObjectWithAttributes target)
        {
            // The object below miny is not examined even if it is an anchor, and the finished flag
            // is never cleared. E.g. with miny 5000, an anchor at 6000 is kept, and an object at
            // 4000 ends the search.
            if (target.y < this._miny)
            {
                this._finished = true;
            }
            else if (target is InlineStartMarkerFootnoteAnchor)
            {
                int number = ((InlineStartMarkerFootnoteAnchor) target).getFootnoteNumber();
                // Skips numbers already present, including ones the caller put in beforehand.
                if (!this._collection.contains(number))
                {
                    this._collection.push_back(number);
                }
            }
        }
    }
}
