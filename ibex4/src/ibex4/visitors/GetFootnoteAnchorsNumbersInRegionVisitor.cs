/*
 * Appends the footnote number of each FootnoteAnchor to the caller's list in visit order, keeping
 * repeated numbers.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.visitors;

internal class GetFootnoteAnchorsNumbersInRegionVisitor : VisitorWithStack
{
    private GenericList _collection;

    public GetFootnoteAnchorsNumbersInRegionVisitor(GenericList collection)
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
            FootnoteAnchor fa = (FootnoteAnchor)target;
            _collection.push_back(fa.getFootnoteNumber());
        }
    }
}
