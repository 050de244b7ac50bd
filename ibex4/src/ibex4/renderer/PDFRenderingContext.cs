/*
 * Supplies the PDF-specific parts of rendering state: it caches the physical font built for each
 * logical font, creates an image XObject for a logical image, and wraps an image in a
 * transparency-group form XObject. The font and image maps are inherited fields exposed through
 * getters. createImageXObjectIfNeeded must run for an image before getTransparencyGroupForImage,
 * which reads that image's XObject and its name. Logical pages are marked for deletion at the end
 * of each page.
 */
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.fonts;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.destinations.pdf.primitives;
using ibex4.collections;
using ibex4.destinations.pdf.maths.functions;

namespace ibex4.renderer
{
    internal class PDFRenderingContext : RenderingContext
    {
        public PDFRenderingContext(ObjectNumberer on, DocumentBase doc,  EncryptorRevision2 enc, Catalog cat, Assembler assembler, FontFactory fontfact):
         base(on, doc, enc, cat, assembler, fontfact)
        {
        }

        public GenericMap getImageToXObjectMap()
        {
            return _logical_image_to_xobject_image_or_transparency_group;
        }

        public GenericMap getLogicalFonts()
        {
            return _logicalToPhysicalFontMap;
        }

        /// <summary>
        /// Resolves the handle through getFont, then goes through the shared cache below.
        /// </summary>
        public IPhysicalFont getPhysicalFontFromLogicalFont(RenderingContext rc, short font_handle)
        {
            ILogicalFont font = getFont(font_handle);
            return getPhysicalFontFromLogicalFont(rc, font);
        }

        public override IPhysicalFont getPhysicalFontFromLogicalFont(RenderingContext rc, ILogicalFontRO font)
        {
            // A bold shim is unwrapped first, so it maps to the same cached physical font as the
            // font it wraps.
            if (font is BoldFontShim)
            {
                BoldFontShim shim = (BoldFontShim) font;
                font = shim.getRealFont();
            }
            // On a cache miss the font object is created once and stored, so later calls for the
            // same font return the same instance.
            IPhysicalFont ret = (IPhysicalFont)(_logicalToPhysicalFontMap.getObject(font));
            if (ret != null)
                return ret;
            ret = FontObjectFactory.create(rc, font);
            _logicalToPhysicalFontMap.setObject(font, ret);
            return ret;
        }

        public void createImageXObjectIfNeeded(LogicalImage image)
        {
            XObject xobject = image.getXObject();
                if (xobject == null)
                {
                    // Built only once per image. Afterwards the raw image data is released and the
                    // XObject is kept on the image, so a second call does nothing.
                    xobject = ImageXObjectFactory.create(this, image);
                    xobject.setNumberIfZero(getObjectNumberer());
                    // we won't need this any more
                    image.setData(null);
                    image.setXObject(xobject);
                }
            
        }

        public void setImageToXObjectMapping(LogicalImage image, XObject image_or_group)
        {
            _logical_image_to_xobject_image_or_transparency_group.setObject(image, image_or_group);
        }

        public PDFTransparencyGroupXObject getTransparencyGroupForImage(LogicalImage image)
        {
            PDFTransparencyGroupXObject ret = null;

            // This method only reads the map and never stores the group it builds. A later call
            // therefore builds a fresh group unless setImageToXObjectMapping recorded one. The
            // cast expects any entry for this image to be a transparency group.
            ret = (PDFTransparencyGroupXObject)
                _logical_image_to_xobject_image_or_transparency_group.getObject(image);
            if (ret != null)
                return ret;

            ret = new PDFTransparencyGroupXObject(getObjectNumberer().getNext());
            
            // per PDF Reference 2 page 285 for advice on how this is likely to pan out
            
            int[] matriza = new int[6];
            // Elements 0 and 3 set to 1, with the rest left at 0, give the identity matrix [1 0 0
            // 1 0 0].
            matriza[0] = 1;
            matriza[3] = 1;
           

            PrimitiveArrayOfInts matrix = new PrimitiveArrayOfInts(matriza);

            // PDFGroupEntry needs to be an indirect object in some cases
            PDFGroupEntry groupentry = new PDFGroupEntry();
            groupentry.addEntry(Names.S, Names.TRANSPARENCY);
            // PDF/X output uses DeviceCMYK as the group colour space; otherwise the group
            // references the default colour stream.
            if (getCreatingPDFXFile())
            {
                groupentry.addEntry(Names.CS, Names.DEVICECMYK);
            }
            else
                groupentry.addEntry(Names.CS, getPrimitiveReferenceToDefaultColorStream());

            // maybe use the current image and save a few objects
            
            XObject xobject = image.getXObject();
            
            ret.setImageXObject(xobject);

            // crate resources dictionary

            ResourcesDictionary resources = new ResourcesDictionary();
            ProcSet procset = resources.getProcSet();

            int[] rect = new int[4];
            rect[2] = 1;
            rect[3] = 1;


            // The bounding box runs from the origin to the image size scaled by 0.001 and
            // truncated, e.g. a width of 150500 gives 150.
            rect[2] = (int) (image.getWidthMpsF() * 0.001f);
            rect[3] = (int) (image.getHeightMps() * 0.001f);
            
            
            PrimitiveArrayOfInts boundingBox = new PrimitiveArrayOfInts(rect);

            // main pdf object
            ret.addEntry(Names.MATRIX, matrix)
                .addEntry(Names.TYPE, Names.XOBJECT)
                .addEntry(Names.SUBTYPE, Names.FORM)
                .addEntry(Names.FORMTYPE, new PrimitiveInteger(1))
                .addEntry(Names.BBOX, boundingBox)
                .addEntry(Names.RESOURCES, resources);
            
            // pdfreference2
            ret.addEntry(Names.GROUP, groupentry);

            // resource dictionary for the transparency group
            
            PrimitiveDictionary xobjects = new PrimitiveDictionary();
            
            // Declares the image procedure sets needed by the form's content.
            procset.add(Names.IMAGEC)
                .add(Names.IMAGEB)
                .add(Names.IMAGEI);

            resources.addEntry(Names.PROCSET, procset);
            xobjects.addEntry(xobject.getName(), new IndirectReference(xobject));

            // support multiple images in TIFFs - does not require that all are put together

            if (xobject is BitmapImageXObject)
            {
                BitmapImageXObject xobjectBitmap = (BitmapImageXObject) xobject;
                GenericList additionalObjects = xobjectBitmap.getAdditionalObjects();
                // Any further bitmaps carried by the XObject are also made available by name in
                // the form's XObject resources.
                if (false == GenericList.empty(additionalObjects))
                {
                    foreach(object o in additionalObjects)
                    {
                        if (o is BitmapImageXObject)
                        {
                            BitmapImageXObject bixo = (BitmapImageXObject) o;
                            xobjects.addEntry(bixo.getName(), new IndirectReference(bixo));
                        }
                    }
                }
            }

            // add the xobjects to the resources
            resources.addEntry(Names.NAME_XOBJECT, xobjects);
            
            // this will not work with patterns
            ret.append("/").append(xobject.getName().getValue()).append(" Do");
            
            // The form's content is a single Do operator that paints the primary XObject by its
            // name.
            return ret;
        }

        public override bool getDeleteLogicalPageAtEndOfPage()
        {
            // Always true, so each logical page is deleted once its page ends.
            return true;
        }
    }
}
