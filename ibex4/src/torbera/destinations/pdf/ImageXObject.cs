/*
 * Represents a PDF image XObject: a dictionary of entries plus a raw byte stream. Creator classes
 * fill its entries and data. getRenderedObjects then gives it an object number if it has none, and
 * it does the same for any extra objects attached to it, such as a palette stream. writeAsPDF
 * emits the dictionary and the stream. Sizes are kept both in pixels and in units a thousand times
 * larger.
 */
using torbera.constants;
using torbera.destinations.pdf.primitives;
using torbera.logging;
using xslfo.collections;
using xslfo.renderer;
using xslfo.stylish;

namespace torbera.destinations.pdf
{
    // stored in a subdictionary of the resources object of the pdf
    // page/layout master.
    class ImageXObject : XternalObject, torbera.interfaces.IWriteOnce
    {
        /// <summary>
        /// Shared by every instance; each constructor call takes the current value and then
        /// increments it.
        /// </summary>
        private static long _imageCounter = 0;
        private bool _written = false;
        private long uniqueNumber;
        private int _widthMps=0;
        private int _heightMps=0;
        private int _widthPixels=0;
        private int _heightPixels=0;
        private string _fileName="";
		private bool _isColor=false;
		private bool _isGrayScale = false;
		private bool _isIndexed=false;
        private GenericList _additionalObjects=null;
        byte[] _data=null;

        public ImageXObject(int objNumber)
            : base(objNumber)
        {
            uniqueNumber = _imageCounter++;
        }
        public void setData(byte[] d) { _data = d; }
        public void setFileName(string s) { _fileName = s; }
        public int getWidthMps() { return _widthMps; }
        public int getHeightMps() { return _heightMps; }
        /// <summary>
        /// Setting pixels also sets the larger unit at 1000 per pixel, so 640 pixels gives 640000.
        /// </summary>
        public void setHeightPixels(int h) { _heightPixels = h; setHeightMps(h * 1000); }
        public void setWidthPixels(int w) { _widthPixels = w; setWidthMps(w * 1000); }
        public void setHeightMps(int h) { _heightMps = h; }
        public void setWidthMps(int w) { _widthMps = w; }
        public int getHeightPixels() { return _heightPixels; }
        public int getWidthPixels() { return _widthPixels; }
        protected override bool usesFonts() { return false; }

        public override void writeAsPDF(RenderingContext rc)
        {
            // Length is added before the map is written so that the dictionary matches the stream
            // bytes; with no data it is 0.
            rc.openObject(getNumber());
            if (_data == null)
            {
                this.addEntry(Names.LENGTH, new PrimitiveInteger(0));
            }
            else
            {
                this.addEntry(Names.LENGTH, new PrimitiveInteger(_data.Length));
            }
            rc.startMap();
            this.writeOutTheEntriesInTheMap(rc);
            rc.endMap();
            rc.startStream();
            if (_data != null)
            {
                rc.writeStreamPotentiallyEncrypted(this,_data);
            }
            // The data is dropped after writing, so a second call would write Length 0 and an
            // empty stream.
            this._data = null;
            rc.endStream();
            rc.closeObject();
        }

        /// <summary>
        /// The list is created on first use, so it stays null for images without extra objects.
        /// </summary>
        public void addAdditionalObject(object obj)
        {
            if (_additionalObjects == null)
            {
                _additionalObjects = new GenericList();
            }
            _additionalObjects.Add(obj);
        }
        /// <summary>
        /// Extra PDFObjects are numbered and rendered ahead of this image, and entries of any other
        /// type are skipped; the image itself is always the last item returned.
        /// </summary>
        public override GenericList getRenderedObjects(RenderingContext rc)
        {
            GenericList toRet = new GenericList();
            if (getNumber() == 0)
            {
                setNumber(rc.getObjectNumberer().getNext());
            }
            if (_additionalObjects != null)
            {
                foreach (object o in _additionalObjects)
                {
                    if (o is PDFObject)
                    {
                        PDFObject p = (PDFObject)o;
                        if (p.getNumber() == 0)
                        {
                            p.setNumber(rc.getObjectNumberer().getNext());
                        }
                        toRet.AddRange(p.getRenderedObjects(rc));
                    }
                }
            }
            toRet.Add(new RenderedObject(rc, this));
            return toRet;

        }
        public bool isColor()
        {
            return _isColor;
        }
        public bool isGrayScale()
        {
            return _isGrayScale;
        }
        public bool isIndexed()
        {
            return _isIndexed;
        }
        public void setIsColor(bool b)
        {
            _isColor = b;
        }

        public void setIsGrayScale(bool b)
        {
            _isGrayScale = b;
        }
        public void setIsIndexed(bool b)
        {
            _isIndexed = b;
        }

        public bool hasBeenWrittenToFile() { return _written; }
        public void setWrittenToFile(bool b) { _written = b; }
        /// <summary>
        /// Drops the extra objects and the pixel data before letting the base class release its own
        /// state.
        /// </summary>
        public override void freeSpace()
        {
            if (_additionalObjects != null)
            {
                _additionalObjects = null;
            }
            _data = null;
            base.freeSpace();

        }
    }
}
