/*
 * Copies the markers of visited nodes into one TableFragment. Each marker is passed with its map
 * key and with whether its node is the first part and the last part. _finished becomes true in pop
 * when the node passed as last_row_for_markers is left, and getFinished reports it.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors;

internal class FragmentUpdateVistor : VisitorWithStack
{
    private readonly TableFragment _fragment;
    private readonly ObjectWithAttributes _last_row_for_markers;
    private bool _finished;
    private int rows_done;

    public FragmentUpdateVistor(TableFragment frag, ObjectWithAttributes last_row_for_markers)
    {
        _fragment = frag;
        _last_row_for_markers = last_row_for_markers;
    }

    public override bool getVisitFormattedElements()
    {
        return true;
    }

    public override bool getVisitInlineContent()
    {
        return true;
    }

    public override void pop()
    {
        // peek runs before base.pop, so the comparison sees the node being left, and the match is
        // by reference.
        object ob = peek();

        if (ReferenceEquals(ob, _last_row_for_markers))
        {
            _finished = true;
        }

        base.pop();
    }

    public override bool getFinished()
    {
        return _finished;
    }

    public override void visit(ObjectWithAttributes target)
    {
        if (target == null) return;

        if (target is FOTableRow)
        {
            rows_done++;
        }

        GenericMap markers = target.getMarkers();
        // Each map value is a list of FOMarker, so a key with several markers adds each one
        // separately.
        if (GenericMap.empty(markers)) return; //fast path
        foreach (System.Collections.DictionaryEntry ent in markers)
        {
            GenericList tm = (GenericList)ent.Value;
            foreach (FOMarker mrk in tm)
            {
                _fragment.addMarker((string)ent.Key, mrk, target.getIsFirst(), target.getIsLastPart());
            }
        }
    }
}
