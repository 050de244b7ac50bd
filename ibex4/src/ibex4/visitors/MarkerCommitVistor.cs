/*
 * Commits the markers found on one physical page. Each marker is recorded on the rendering context
 * as occurring on that page and is given the page number through updatePlacedPages. When the
 * marker's node is inside a table, the marker is also added to that table's TableFragment. The
 * fragment is created the first time it is needed, registered with the rendering context and
 * stamped with the page number.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors;

internal class MarkerCommitVistor : VisitorWithStack
{
    /// <summary>
    /// Maps a table id to the fragment this visitor created for it, so each table gets one fragment
    /// per visitor instance.
    /// </summary>
    private readonly GenericMap _fragments = new();
    private readonly RenderingContext _rc;
    private readonly int _physical_page_number;

    public MarkerCommitVistor(RenderingContext rc, int pageno)
    {
        _physical_page_number = pageno;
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
        GenericMap markers = target.getMarkers();
        // Nodes without markers return here, before any table lookup is done.
        if (GenericMap.empty(markers)) return; //fast path
        // When getContainingTable returns null, tablefragment stays null and only the page-level
        // recording below takes place.
        FOTable ft = getContainingTable();
        TableFragment tablefragment = null;
        if (ft != null)
        {
            int tabkey = ft.getTableId();
            tablefragment = (TableFragment)_fragments.getObject(tabkey);
            if (tablefragment == null)
            {
                tablefragment = new TableFragment();
                _rc.addTableFragment(tabkey, tablefragment);
                tablefragment.page_no = _physical_page_number;
                _fragments.setObject(tabkey, tablefragment);
            }
        }

        foreach (System.Collections.DictionaryEntry ent in markers)
        {
            GenericList tm = (GenericList)ent.Value;
            foreach (FOMarker mrk in tm)
            {
                _rc.addMarkerOccurrence(target, mrk, _physical_page_number);
                mrk.updatePlacedPages(_physical_page_number);
                if (tablefragment != null)
                {
                    tablefragment.addMarker((string)ent.Key, mrk, target.getIsFirst(), target.getIsLastPart());
                }
            }
        }
    }
}
