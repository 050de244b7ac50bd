/*
 * A form XObject for vector images that starts with no object number and gets one only when
 * rendered. getRenderedObjects numbers itself and any attached PDF objects. It puts their rendered
 * output before its own entry, so each of those objects comes first in the list. Fonts come from a
 * UsedFontCollection set from outside and read through getFonts, since usesFonts turns off the
 * base class font pass. A flag records whether the object has been written to the file.
 */
using System.Collections;
using xslfo.destinations.pdf.writers;
using torbera.interfaces;
using xslfo.images.jpg;
using torbera.exceptions;
using xslfo.logging;
using xslfo.images;
using torbera.destinations.pdf;
using torbera.destinations.pdf.primitives;
using torbera.publishing.image;
using torbera.destinations.pdf.fonts;
using xslfo.renderer;
using xslfo.logical;
using xslfo.interfaces;
using torbera.logical;

namespace torbera.destinations.pdf{
	using xslfo.collections;

	class VectorImageFormXObject: FormXObject
        , IEnumerateUsedFonts, IWriteOnce
    {
		/// <summary>
		/// Height and width start at 1 and no method here changes them.
		/// </summary>
		private int _heightMps = 1;
		private int _widthMps = 1;
		private bool _written = false;
		private GenericList _additionalObjects;

        private UsedFontCollection _usedFonts;

		public VectorImageFormXObject() : base(0){
		}

		protected override bool usesFonts(){
			return false;
		}

		public int getHeightMps(){
			return _heightMps;
		}

		public int getWidthMps(){
			return _widthMps;
		}

		public void addAdditionalObject(object obj)
		{
			if(_additionalObjects == null){
				_additionalObjects = new GenericList();
			}
			_additionalObjects.Add(obj);
		}

		public override GenericList getRenderedObjects(RenderingContext rc)
		{
			GenericList p = new GenericList();
			// Number 0 means unassigned; the first render takes the next number from the numberer,
			// and later renders keep it.
			if (this.getNumber() == 0)
			{
				this.setNumber(rc.getObjectNumberer().getNext());
			}
			if (_additionalObjects != null)
			{
				foreach (object j in _additionalObjects)
				{
					// Entries that are not PDFObject instances are skipped without notice.
					if (j is PDFObject)
					{
						PDFObject pp = (PDFObject)j;
						if (pp.getNumber() == 0)
						{
							pp.setNumber(rc.getObjectNumberer().getNext());
						}
						p.AddRange(pp.getRenderedObjects(rc));
					}
				}
			}
			p.Add(new RenderedObject(rc, this));
			return p;
		}

        public void setUsedFonts(UsedFontCollection used)
        {
            _usedFonts = used;
        }

        public void getFonts(RenderingContext rc, GenericMap putHere)
        {
            // When no collection has been set, putHere is left unchanged.
            if (_usedFonts == null)
            {
                return;
            }
	        GenericMap u = _usedFonts.getMap();
	        foreach(DictionaryEntry d in u){
                putHere.Add(d.Key, d.Value);
	        }
        }

		public bool hasBeenWrittenToFile(){
			return _written;
		}

		public void setWrittenToFile(bool b)
		{
			_written = b;
		}

		public override void freeSpace()
		{
			_usedFonts = null;
			_resources = null;
			base.freeSpace();
		}
	}
}
