/*
 * On a viewer-preferences start, builds a ViewerPreferencesNode, hands it to the rendering
 * context, fills its properties from the attributes and pushes it.
 */
namespace ibex4.reading.viewerpreferences {
internal class ViewerPreferencesEventHandler:XMLEventHandler {
public override void OnStart(ibex4.renderer.RenderingContext rc,XMLEvent evnt) {
ibex4.formattingobjects.ViewerPreferencesNode node=new ibex4.formattingobjects.ViewerPreferencesNode(rc);
rc.setViewerPreferencesNode(node);
node.createProperties(evnt.context,evnt.attrs);
evnt.context.push(node);
}}
}
