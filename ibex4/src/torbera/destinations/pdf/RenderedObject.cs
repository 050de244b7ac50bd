/*
 * Holds one PDF object as serialized bytes along with its object number and a byte offset that the
 * caller sets later. free drops the content, while the number and offset stay readable.
 */
namespace torbera.destinations.pdf
{
    using xslfo.renderer;

    internal class RenderedObject
    {
        private int _objectNumber;
        private byte[] _content;
        private long _offset;

        public RenderedObject(RenderingContext rc, int num, byte[] content)
        {
            _objectNumber = num;
            _content = content;
        }

        public RenderedObject(RenderingContext rc, PDFObject obj)
        {
            init(rc, obj);
        }

        /// <summary>
        /// Writes the object into a fresh intermediate stream taken from the main context and keeps
        /// the resulting bytes. For a null object nothing is set, so the number stays 0 and the
        /// content null.
        /// </summary>
        private void init(RenderingContext mainRC, PDFObject pdfObject)
        {
            if (pdfObject != null)
            {
                _objectNumber = pdfObject.getNumber();
                RenderingContext intermediate = mainRC.getInitialisedIntermediateWithNewStream();
                pdfObject.writeAsPDF(intermediate);
                _content = intermediate.toArray();
            }
        }

        public void setOffset(long n)
        {
            _offset = n;
        }

        public byte[] getContent()
        {
            return _content;
        }

        public int getObjectNumber()
        {
            return _objectNumber;
        }

        public long getOffset()
        {
            return _offset;
        }

        public void free()
        {
            _content = null;
        }
    }
}
