/*
 * Reads the viewer preferences part of the intermediate format, sending viewer-preferences
 * elements to ViewerPreferencesEventHandler; reading is finished once the node reached is a
 * ViewerPreferencesNode.
 */
namespace ibex4.reading.viewerpreferences {
internal class ViewerPreferencesReader:XMLEventReader {
public ViewerPreferencesReader() {
_eventMap.Add(("viewer-preferences"),(new ViewerPreferencesEventHandler()));
}

protected override ibex4.intermediateformat.IFIterator getIterator(ibex4.intermediateformat.IntermediateFormat iform) {
return iform.getViewerPreferencesIterator();    
}

protected override bool finished(ibex4.logical.ObjectWithAttributes node) {
return((object)node is ibex4.formattingobjects.ViewerPreferencesNode);
}}
}
