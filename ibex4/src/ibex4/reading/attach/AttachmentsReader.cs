/*
 * Reads the attachment section through its own iterator and maps both element names to their
 * handlers. Reading stops at the end tag whose top node is the EmbeddedFilesNode, which is the
 * close of the outer element.
 */
using ibex4.intermediateformat;
using ibex4.logical;

namespace ibex4.reading.attach {
    internal class AttachmentsReader : XMLEventReader {

        public AttachmentsReader() {
            this._eventMap.Add("attachments", new AttachmentsEventHandler());
            this._eventMap.Add("attachment", new AttachmentEventHandler());
        }

        protected override IFIterator getIterator (IntermediateFormat iform) {
            return iform.getAttachIterator();
        }

        protected override bool finished (ObjectWithAttributes node) {
            return node is ibex4.formattingobjects.EmbeddedFilesNode;
        }
    }
}
