namespace ibex4.destinations.pdf {
    /// <summary>
    /// Represent a rendered PDF object.
    /// </summary>
    internal class RenderedObject {
        
        /// <summary>
        /// Create a PDF object from its internal representation.
        /// </summary>
        /// <param name="mainRC">The rendering context.</param>
        /// <param name="pdfObject">The PDF object.</param>
        /// <since>2015-06-06</since>
        public RenderedObject(ibex4.renderer.RenderingContext mainRC, PDFObject pdfObject) {
            // A null object leaves number zero, null content and a zero size.
            if (null == pdfObject) {
                return;
            }
            // The number is assigned before writing, so the serialized bytes and any later
            // cross-reference entry use the same number.
            pdfObject.setNumberIfZero(mainRC);
            setObjectNumber(pdfObject.getNumber());

            // The object is written into a temporary memory stream so its bytes can be kept and
            // written to the file later.
            ibex4.renderer.RenderingContext rc = mainRC.pushStream(new System.IO.MemoryStream());

            pdfObject.writeAsPDF(rc);

            // Only stream dictionaries and named graphics states may be flushed before the job
            // ends; all other objects wait until the end of the file.
            if (pdfObject is PDFDictionaryWithStream) {
                _canBeWrittenToFileBeforeEndOfJob = true;
            }
            if (pdfObject is NamedExtendedGraphicsState) {
                _canBeWrittenToFileBeforeEndOfJob = true;
            }
        
            // The bytes are taken before popStream so they come from the temporary stream.
            _content = rc.toArray();

            // Popping restores the main stream; writeAsPDF throwing would skip this step.
            mainRC.popStream();
        }

        /// <summary>
        /// The object number.
        /// </summary>
        /// <param name="n">The object number.</param>
        /// <since>2015-06-06</since>
        private void setObjectNumber(int n) {
            _objectNumber = n;
        }

        /// <summary>
        /// Set the offset.
        /// </summary>
        /// <param name="n">The offset.</param>
        /// <since>2015-06-06</since>
        public void setOffset(long n) {
            _offset = n;
        }

        /// <summary>
        /// Retrieve the binary representation.
        /// </summary>
        /// <returns>The PDF representation as a sequence of bytes.</returns>
        /// <since>2015-06-06</since>
        public byte[] getContent() {
            return _content;
        }

        /// <summary>
        /// Retrieve the size of the binary representation.
        /// </summary>
        /// <returns>The size of that PDF representation as a sequence of bytes.</returns>
        /// <since>2015-06-06</since>
        public int getContentSize() {
            // After free the content is null and the size reads as zero.
            if (null == _content) {
                return 0;
            }
            return _content.Length;
        }

        /// <summary>
        /// Retrieve the object number.
        /// </summary>
        /// <returns>The object number.</returns>
        /// <since>2015-06-06</since>
        public int getObjectNumber() {
            return _objectNumber;
        }

        /// <summary>
        /// Retrieve the offset.
        /// </summary>
        /// <returns>The offset.</returns>
        /// <since>2015-06-06</since>
        public long getOffset() {
            return _offset;
        }

        /// <summary>
        /// Clear the content to avoid memory leaks.
        /// </summary>
        /// <since>2015-06-06</since>
        public void free() {
            // The offset and object number remain, so a cross-reference entry can still be built
            // once the bytes have been written.
            _content = null;
        }

        /// <summary>
        /// Retrieve whether the object can be written to
        /// file before the end of the processing.
        /// </summary>
        /// <returns>True if it can.</returns>
        /// <since>2015-06-06</since>
        public bool getCanBeWrittenToFileBeforeEndOfJob() {
            return _canBeWrittenToFileBeforeEndOfJob;
        }

        /// <summary>
        /// The PDF object number.
        /// </summary>
        private int _objectNumber;

        /// <summary>
        /// The PDF object representation as a sequence of bytes.
        /// </summary>
        private byte[] _content;

        /// <summary>
        /// Whether the object can be written before the end of processing.
        /// </summary>
        private bool _canBeWrittenToFileBeforeEndOfJob;

        /// <summary>
        /// The offset of the object in the PDF file.
        /// </summary>
        private long _offset;
    }
}
