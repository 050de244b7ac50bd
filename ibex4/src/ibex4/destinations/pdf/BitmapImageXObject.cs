/*
 * Holds a raster image as a PDF image XObject. Callers set its size, colour flags and raw stream
 * bytes. getRenderedObjects then gives object numbers to the image and to any attached objects.
 * writeAsPDF emits the dictionary with a Length entry, followed by the stream. Setting a pixel
 * size also sets the matching Mps size at 1000 units per pixel. After writing, or after freeSpace,
 * the byte array is dropped, so the stream content is written only once.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.renderer;
using ibex4.logical;
using ibex4.interfaces;
using ibex4.logging;

namespace ibex4.destinations.pdf {
    internal class BitmapImageXObject : XObject, IWriteOnce {
        /// <summary>
        /// Static counter shared by every instance. Each constructor call copies its current value
        /// into uniqueNumber and then advances it, so the first image gets 0 and the next gets 1.
        /// </summary>
        private static long _imageCounter;

        private long uniqueNumber;

        private int _widthMps;
        private int _heightMps;
        private int _widthPixels;
        private int _heightPixels;

        private string _fileName;
        private bool _isColor;
        private bool _isGrayScale;
        private bool _isIndexed;

        private byte[] _data;

        public BitmapImageXObject(int objNumber) : base(objNumber)
        {
            this.uniqueNumber = _imageCounter++;
        }

        public void setData(byte[] d) {
            this._data = d;
        }

        public void setFileName(string s)
        {
            this._fileName = s;
        }

        public int getWidthMps() {
            return this._widthMps;
        }

        public int getHeightMps() {
            return this._heightMps;
        }

        /// <summary>
        /// Each pixel counts as 1000 Mps units, so a height of 640 pixels stores 640000. A later
        /// call to setHeightMps overrides that value.
        /// </summary>
        public void setHeightPixels(int h)
        {
            this._heightPixels = h;
            this.setHeightMps(h * 1000);
        }

        /// <summary>
        /// Same rule as height: a width of 3 pixels gives 3000 Mps.
        /// </summary>
        public void setWidthPixels(int w)
        {
            this._widthPixels = w;
            this.setWidthMps(w * 1000);
        }

        public void setHeightMps(int h) {
            this._heightMps = h;
        }

        public void setWidthMps(int w) {
            this._widthMps = w;
        }

        public int getHeightPixels()
        {
            return this._heightPixels;
        }

        public int getWidthPixels()
        {
            return this._widthPixels;
        }

        protected override bool getUsesFonts()
        {
            return false;
        }

        /// <summary>
        /// Length is added before the map is written because the dictionary must state the stream's
        /// byte count. With null data, Length is 0 and the stream is empty.
        /// </summary>
        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openObject(this.getNumber());

            if ( this._data == null )
                base.addEntry(Names.LENGTH, new PrimitiveInteger(0) );
            else
                base.addEntry(Names.LENGTH, new PrimitiveInteger(this._data.Length));

            rc.startMap();
            base.writeOutTheEntriesInTheMap(rc);
            rc.endMap();

            rc.startStream();

            if (this._data != null) {
                rc.writeStreamPotentiallyEncrypted(this, this._data);
            }

            rc.endStream();
            rc.closeObject();

            // Releases the bytes once written. A second call finds _data null and takes the Length
            // 0, empty-stream path.
            this._data = null;
        }

        /// <summary>
        /// A number of 0 means unassigned; such objects take the next number from the context's
        /// numberer. Attached PDFObjects are numbered and rendered first, and this image is
        /// appended last. Entries that are not PDFObjects are skipped.
        /// </summary>
        public override GenericList getRenderedObjects(RenderingContext rc)
        {
            GenericList retval = new GenericList();

            if (this.getNumber() == 0)
                this.setNumber(rc.getObjectNumberer().getNext());

            if (_additionalObjects != null) {
                foreach (object oAdditional in _additionalObjects) {
                    if (oAdditional is PDFObject) {
                        PDFObject pdfo = (PDFObject)oAdditional;
                        if (pdfo.getNumber() == 0)
                            pdfo.setNumber(rc.getObjectNumberer().getNext());
                        retval.add_range(pdfo.getRenderedObjects(rc));
                    }
                }
            }
            retval.push_back(new RenderedObject(rc, this));

            return retval;
        }

        public void setIsColor(bool b) {
            this._isColor = b;
        }

        public void setIsGrayScale(bool b) {
            this._isGrayScale = b;
        }

        public void setIsIndexed(bool b) {
            this._isIndexed = b;
        }

        /// <summary>
        /// Drops the attached objects and the image bytes before the base class releases its own
        /// state.
        /// </summary>
        public override void freeSpace()
        {
            if ( this._additionalObjects != null )
                this._additionalObjects = null;

            this._data = null;

            base.freeSpace();
        }

        /// <summary>
        /// Points ColorSpace at the context's shared default colour stream rather than naming a
        /// device space.
        /// </summary>
        public void setColorSpaceToICCDefaultColorSpace(RenderingContext rc) {
            base.addEntry(Names.COLORSPACE, rc.getPrimitiveReferenceToDefaultColorStream());
        }
    }
}
