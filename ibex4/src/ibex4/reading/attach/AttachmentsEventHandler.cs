/*
 * Handlers for the attachment section. The outer element pushes an EmbeddedFilesNode, and each
 * inner element creates an EmbeddedFileNode, registers it with the context, fills its properties
 * and pushes it. The inherited OnEnd pops both.
 */
using ibex4.collections;
using ibex4.reading;
using ibex4.renderer;
using ibex4.xml;
using ibex4.formattingobjects;

namespace ibex4.reading.attach {
    internal class AttachmentsEventHandler : XMLEventHandler {

        public override void OnStart (RenderingContext rc, XMLEvent evnt) {			
            evnt.context.push(new EmbeddedFilesNode(rc));
        }
    }

    internal class AttachmentEventHandler : XMLEventHandler {

        public override void OnStart (RenderingContext rc, XMLEvent evnt) {			
             EmbeddedFileNode
                 fon = new EmbeddedFileNode (rc);
            // The node is registered before its properties are read from the element's attributes.
            rc.addAttachment (fon);

             fon.createProperties(evnt.context, evnt.attrs);

            evnt.context.push (fon);
        }
    }
}
