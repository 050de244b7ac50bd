/*
 * Base class for PDF form XObjects: stream objects that carry a resources dictionary, an optional
 * resource usage and font settings. writeAsPDF puts an empty text block into a missing stream and
 * sets Length, Subtype and a fixed bounding box. When the subclass uses fonts it adds them too,
 * along with a procedure set and any resource usage. The resources dictionary is attached only if
 * it has entries. Then the entry map and the possibly compressed stream are written. freeSpace
 * drops the resources dictionary, so it belongs after writing.
 */
using System.IO;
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
using torbera.logical;
using xslfo.renderer;
using xslfo.logical;
using xslfo.interfaces;
using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.collections;

namespace torbera.destinations.pdf{
	abstract class FormXObject: XternalObject{
		protected ResourceUsage _resources;
		protected string _fontName;
		protected float _fontSize;
		private ResourcesDictionary _resourcesDictionary = new ResourcesDictionary();

		public FormXObject(int number):base(number){}

		public void setResourceUsage(ResourceUsage usage){
			_resources = usage;
		}

		public ResourcesDictionary getResourcesDictionary(){
			return _resourcesDictionary;
		}

		public void setFontName(string s){
			_fontName = s;
		}

		public void setFontSize(float s){
			_fontSize = s;
		}

		public void addResourcesFromResourceUsage(RenderingContext rc, ResourcesDictionary rd){
			if(_resources != null){
				_resources.updateDictionary(rd);
			}
		}

		public override void writeAsPDF(RenderingContext rc){

			// A missing or empty stream is replaced by an empty text object, so the form always
			// has content and a Length above zero.
			if(_content == null || _content.Length == 0){
				_content = new MemoryStream();
				ByteHelper.write(_content, "BT () ET");
			}

			rc.openObject(getNumber());
			addEntry(Names.LENGTH, new PrimitiveInteger(_content.Length));
			addEntry(Names.SUBTYPE, Names.FORM);
			PrimitiveArrayExpandable bbox = new PrimitiveArrayExpandable();
			// The box runs from -20000 to 20000 on both axes, so drawing anywhere inside that
			// range falls within the form's bounds.
			bbox.add(new PrimitiveInteger(-20000));
			bbox.add(new PrimitiveInteger(-20000));
			bbox.add(new PrimitiveInteger(20000));
			bbox.add(new PrimitiveInteger(20000));
			addEntry(Names.BBOX, bbox);
			UsedFontCollection fontsUsed;
			if(usesFonts()){
				fontsUsed = new UsedFontCollection();
				fontsUsed.addFontsUsedByObject(rc,this);
				if(!fontsUsed.isEmpty()){
					// A Font entry already in the dictionary is kept as it is, but the fonts found
					// are still written out as objects.
					if(!_resourcesDictionary.contains(Names.FONT)){
						_resourcesDictionary.addEntry(Names.FONT, fontsUsed.makeDictionary(rc));
					}
					fontsUsed.writeUnwrittenFontsToObjectList(rc);
				}
			}

			// The image procedure-set names are added only when no ProcSet entry exists yet.
			if(!_resourcesDictionary.contains(Names.PROCSET)){
				ProcSet ps = _resourcesDictionary.getProcSet();
				ps.add(Names.IMAGEB);
				ps.add(Names.IMAGEC);
				ps.add(Names.IMAGEI);
				if(!ps.isEmpty()){
					_resourcesDictionary.addEntry(Names.PROCSET, ps);
				}
			}

			addResourcesFromResourceUsage(rc,_resourcesDictionary);
			// An existing Resources entry is never replaced, and an empty dictionary is never
			// attached.
			if(!this.contains(Names.RESOURCES) && !_resourcesDictionary.isEmpty()){
				addEntry(Names.RESOURCES, _resourcesDictionary);
			}
			byte[] b = compressIfNeeded(this, _content);
			rc.startMap();
			writeOutTheEntriesInTheMap(rc);
			rc.endMap();
			if(_content != null){
				rc.startStream();
				rc.writeStreamPotentiallyEncrypted(this, b);
				rc.endStream();
			}
			rc.closeObject();
		}

        /// <summary>
        /// Returns null here; subclasses override it to supply pattern objects.
        /// </summary>
        public virtual GenericList getPatternPDFObjects()
        {
            return null;
        }

        public virtual GenericList getShadingPDFObjects()
        {
            return null;
        }

		public override void freeSpace()
		{
			// After this, getResourcesDictionary returns null, so freeSpace must come only after
			// the object has been written.
			if(_resourcesDictionary != null){
				_resourcesDictionary = null;
			}
			base.freeSpace();
		}
	}
}
