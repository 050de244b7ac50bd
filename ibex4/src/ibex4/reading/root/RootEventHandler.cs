/*
 * When the root element starts, builds the document's properties from the root's attributes, then
 * marks the event's iterator as finished.
 */
namespace ibex4.reading.root{using FODocument_Implementation = ibex4.logical.FODocument_Implementation;
internal class RootEventHandler:XMLEventHandler{public override void OnStart(ibex4.renderer.RenderingContext rc,XMLEvent ev){FODocument_Implementation doc=ev.context.document;doc.createProperties(ev.context, ev.attrs);ev.iterator.setFinished(true);}public override void OnEnd(ibex4.renderer.RenderingContext rc, ibex4.xml.XMLContext context){base.OnEnd(rc,context);}}}
