/*
 * Turns one laid-out logical page into a PDF page dictionary and the objects it refers to. Writers
 * walk the page's regions through a WriterAdapter_PDF and call back into the addObject overloads.
 * These file each drawable under its z-index in _writeables_by_index. Clipping pushes and pops and
 * transform pops are copied into every z-index list. makePDFObjects then writes those lists into
 * one content stream, batching text runs that share font, size and baseline. It builds the
 * resources dictionary from what the lists reference, adds annotations and the MediaBox, BleedBox
 * or TrimBox, and pushes the objects onto the caller's list. Every addObject call must come before
 * the content and resources are written, because both read the same z-index map.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.writers;
using ibex4.imageloaders;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// A page dictionary whose Type entry is set when it is built; makePDFObjects adds every other
    /// entry.
    /// </summary>
    class PDFPage : PDFDictionary
    {
        /// <summary>
        /// Clipping pushes that are still open, with the newest on top. Each z-index list created
        /// later is seeded with them, so it starts inside the same clips.
        /// </summary>
        private Stack _clipping_region_stack = new Stack();
        public PDFPage(LogicalPage source, RenderingContext rc)
        {
            // Kept for addFields and getRC, which have no context passed in.
            _rc = rc;
            addEntry(Names.TYPE, Names.PAGE);
        }

        /// <summary>
        /// Ids that already have an empty text object on this page. The map is created on the first
        /// addEmptyTextObject call, so null means none has been registered.
        /// </summary>
        private GenericMap _emptyTextObjectsById;
        /// <summary>
        /// Becomes the page's Resources entry, but only if something was added to it.
        /// </summary>
        private ibex4.destinations.pdf.primitives.ResourcesDictionary _resourcesDictionary 
                = new ibex4.destinations.pdf.primitives.ResourcesDictionary();
        /// <summary>
        /// Created only for PDF/X output. It holds the two overprint flags and is emitted as a
        /// separate numbered object.
        /// </summary>
        private ExtendedGraphicsState _extendedGraphicsState;
        /// <summary>
        /// Image and form XObjects referenced by the content stream, keyed by their resource name
        /// and filled by addImageReferencesToXObjectDictionary.
        /// </summary>
        private PrimitiveDictionary _xobject_dictionary = new PrimitiveDictionary();
        /// <summary>
        /// The pattern, shading and graphics-state sub-dictionaries below are copied into the
        /// resources only when they are not empty.
        /// </summary>
        private PrimitiveDictionary _patternResources = new PrimitiveDictionary();
        private PrimitiveDictionary _shadingDictionary = new PrimitiveDictionary();
        private PrimitiveDictionary _gstateDictionary = new PrimitiveDictionary();

        /// <summary>
        /// Drawables grouped by z-index; each value is a ListOfWritables kept in the order the
        /// objects were added. Content is written by enumerating this map, so its enumeration order
        /// decides which layer is painted first.
        /// </summary>
        private WritablesByZIndexMap _writeables_by_index = new WritablesByZIndexMap();
        private readonly RenderingContext _rc;

        public ResourcesDictionary getResourcesDictionary() { return _resourcesDictionary; }

        public RenderingContext getRC() { return _rc; }

        /// <summary>
        /// Runs the layout writers to fill the z-index lists, then turns those lists into a content
        /// stream, resources and annotations. It pushes the graphics state (if any), the content
        /// stream, the annotation array and finally this page onto objs. parent is the page-tree
        /// node named by the Parent entry.
        /// </summary>
        public void makePDFObjects(RenderingContext rc, GenericList objs, PDFObject parent)
        {            
            // Every writer reaches this page through this adapter, which routes the drawables they
            // make to the addObject overloads.
            WriterAdapter root_adapter = new WriterAdapter_PDF(rc, this);            
            LogicalPage logical_page = rc.getLogicalPage();
            PageReferenceArea pageReferenceArea = logical_page.getPageReferenceArea();
            DocumentBase document = rc.getDocument();

            // Both stacks start at the logical page with an identity transform. The three
            // transforms pushed below are popped in reverse order once the regions are written.
            AreaStack area_stack = new AreaStack();
            TransformationStack transformations = new TransformationStack();

            area_stack.push(logical_page);
            transformations.pushIdentity(logical_page);

            // With true, the addObject overloads store what the writers hand them. With false,
            // they would only set transforms and store nothing.
            bool add_objects = true;

            // When the page reference area carries an id, its ids and index keys are gathered
            // before any region content is written.
            if (pageReferenceArea != null && pageReferenceArea.getHasProperty(Ids.ID) == true)
            {
                RegionWriter region_writer = new RegionWriter();
                region_writer.collectIdsAndIndexKeys(root_adapter, area_stack, transformations, pageReferenceArea, add_objects);
            }

            // Ideally, we would only do the following if a child area of root contains something
            // needing of this syntax.  However, this code catches cases where the structure above
            // doesn't have cross- and index- referenced text and the child area is nothing or an area holding an image.
            {
                // Document-level content is written whenever a document exists, even if no region
                // needs it.
                if (document != null)
                {
                    PDFRootWriter docroot_writer = new PDFRootWriter();
                    docroot_writer.write(root_adapter, area_stack, transformations, document, add_objects, epass_type.normal);
                }
            }

            PageViewportArea page_viewport_area = logical_page.getPageViewportArea();
            // Without a viewport or reference area the method stops here. No content stream,
            // resources, MediaBox or Contents entry is made, and this page is not pushed onto
            // objs.
            if (page_viewport_area == null || pageReferenceArea == null)
            {
                return;
            }

            {
                // The first transform places the viewport area on the page. The page background is
                // drawn in this coordinate space.
                Transform allocation_of_page_viewport_area = TransformationHelper.makeAllocationTransform(transformations, page_viewport_area);
                transformations.push(allocation_of_page_viewport_area);
            }

            if (logical_page.getHasProperty(Ids.BACKGROUND_COLOR) == true)
            {
                // False leaves white image backgrounds as they are.
                bool remove_white_image_bg = false;
                // The logical page takes the viewport's allocation and content sizes, so the
                // background is sized to the viewport rather than to the page's own dimensions.
                logical_page.calcBackgroundTraits();
                logical_page.allocation_block_progression_dimension = page_viewport_area.allocation_block_progression_dimension;
                logical_page.allocation_inline_progression_dimension = page_viewport_area.allocation_inline_progression_dimension;
                logical_page.content_block_progression_dimension = page_viewport_area.content_block_progression_dimension;
                logical_page.content_inline_progression_dimension = page_viewport_area.content_inline_progression_dimension;

                root_adapter.writeBackground(area_stack, transformations, logical_page, remove_white_image_bg, add_objects);
            }

            {
                // Next comes the reference area's allocation, then its content rectangle. Regions
                // are written inside this innermost transform.
                Transform allocation_of_page_reference_area = TransformationHelper.makeAllocationTransform(transformations, pageReferenceArea);
                transformations.push(allocation_of_page_reference_area);
            }

            {
                Transform content_of_page = TransformationHelper.makeContentTransform(transformations, pageReferenceArea);
                transformations.push(content_of_page);
            }

            GenericList kids = logical_page.getUsedRegions();

            // Each region writer adds its drawables through the adapter, which fills
            // _writeables_by_index and _clipping_region_stack.
            WriterFactory.writeGenericList(root_adapter, area_stack, transformations, kids, true, epass_type.normal);


            // The three pops undo the content, reference-area and viewport transforms. The area
            // pop matches the logical page pushed at the start.
            transformations.pop();
            transformations.pop();
            transformations.pop();

            area_stack.pop();

            // This runs after every text run has been placed, so each annotation can turn its
            // placement records into final corners before the annotations are serialized.
            releaseWordsHeldByTextObjectPlacementRecords(rc);


            // The content stream is built before the resources dictionary, and both read the same
            // z-index lists.
            ProcSet procset = new ProcSet();
            PDFDictionaryWithStream content = makePageContent(rc, procset);

            // A new font collection for each page. populateResourcesDictionary fills it from the
            // z-index lists, and it then writes any font objects not yet written.
            UsedFontCollection _usedFonts = new UsedFontCollection();
            populateResourcesDictionary(rc, procset, _usedFonts);
            if (procset.size() > 0)
            {
                _resourcesDictionary.addEntry(Names.PROCSET, procset);
            }

            // If no resources were added at all, the Resources entry is left out.
            if (_resourcesDictionary.getIsEmpty() == false)
            {
                addEntry(Names.RESOURCES, _resourcesDictionary);
            }

            // Only set in the PDF/X branch of populateResourcesDictionary. It is pushed ahead of
            // the content stream that refers to it by name.
            if (_extendedGraphicsState != null)
            {
                objs.push_back(new RenderedObject(rc, _extendedGraphicsState));
            }
            objs.push_back(new RenderedObject(rc, content));

            // This also adds the Annots entry to this dictionary when annotations or a signature
            // field exist.
            makePDFObjectsForAnnotations(rc, objs);

            writeUnwrittenFontsToObjectList(rc, _usedFonts);

            {
                // Layout lengths are in thousandths of a PDF unit, so they are divided by 1000.
                // For example, a width of 595000 becomes 595.
                float[] mediabox = { 0.0f, 0.0f, logical_page.nonrotateablearea.width / 1000f, logical_page.nonrotateablearea.height / 1000f };
                addEntry(Names.MEDIABOX, new PrimitiveArrayOfFloats(mediabox));

                // PDF/X and PDF/A output get a BleedBox and a TrimBox. Other output may instead
                // get a transparency Group entry, but never both.
                if (rc.getCreatingPDFXFile() ||
                    rc.getCreatingPDFAFile()
                    )
                {
                    // The BleedBox starts as a copy of the MediaBox. Each non-zero bleed width
                    // moves its edge inward: left and bottom raise the lower-left corner, while
                    // right and top lower the upper-right. For example, a box of [0 0 595 842]
                    // with a left width of 9000 becomes [9 0 595 842].
                    float[] boxes = (float[])mediabox.Clone();
                    // Zero means that side is unchanged. A negative width would move the edge
                    // outward.
                    int default_amount = 0;
                    int left = logical_page.get(Ids.IBEX_BLEED_LEFT_WIDTH).getMps(logical_page);
                    int right = logical_page.get(Ids.IBEX_BLEED_RIGHT_WIDTH).getMps(logical_page);
                    int top = logical_page.get(Ids.IBEX_BLEED_TOP_WIDTH).getMps(logical_page);
                    int bottom = logical_page.get(Ids.IBEX_BLEED_BOTTOM_WIDTH).getMps(logical_page);

                    if (left != default_amount)
                    {
                        float deltaX = left / 1000f;
                        boxes[0] += deltaX;
                    }
                    if (right != default_amount)
                    {
                        float deltaX = right / 1000f;
                        boxes[2] -= deltaX;
                    }
                    if (top != default_amount)
                    {
                        float deltaY = top / 1000f;
                        boxes[3] -= deltaY;
                    }
                    if (bottom != default_amount)
                    {
                        float deltaY = bottom / 1000f;
                        boxes[1] += deltaY;
                    }

                    addEntry(Names.BLEED_BOX, new PrimitiveArrayOfFloats(boxes));

                    // The TrimBox is inset from the bleed box, not from the MediaBox. A left bleed
                    // of 9000 plus a left trim of 3000 puts trim_box[0] at 12.
                    float[] trim_box = (float[])boxes.Clone();
                    left = logical_page.get(Ids.IBEX_TRIM_LEFT_WIDTH).getMps(logical_page);
                    right = logical_page.get(Ids.IBEX_TRIM_RIGHT_WIDTH).getMps(logical_page);
                    top = logical_page.get(Ids.IBEX_TRIM_TOP_WIDTH).getMps(logical_page);
                    bottom = logical_page.get(Ids.IBEX_TRIM_BOTTOM_WIDTH).getMps(logical_page);

                    if (left != default_amount)
                    {
                        float deltaX = left / 1000f;
                        trim_box[0] += deltaX;
                    }
                    if (right != default_amount)
                    {
                        float deltaX = right / 1000f;
                        trim_box[2] -= deltaX;
                    }
                    if (top != default_amount)
                    {
                        float deltaY = top / 1000f;
                        trim_box[3] -= deltaY;
                    }
                    if (bottom != default_amount)
                    {
                        float deltaY = bottom / 1000f;
                        trim_box[1] += deltaY;
                    }

                    addEntry(Names.TRIM_BOX, new PrimitiveArrayOfFloats(trim_box));
                }
                else if (rc.getTransparentImagesUsed() == true)
                {
                    // Only reached when the file is neither PDF/X nor PDF/A and the context
                    // reports transparent images. The page then becomes an isolated transparency
                    // group in the context's default color space.
                    PDFGroupEntry group = new PDFGroupEntry();

                    group
                        .addEntry(Names.S, Names.TRANSPARENCY)
                        .addEntry(Names.CS, new IndirectReference(rc.getDefaultColorSpace()))
                        .addEntry(Names.I, PrimitiveBoolean.True)
                        .addEntry(Names.K, PrimitiveBoolean.True);

                    group.addEntry(Names.K, PrimitiveBoolean.False);

                    addEntry(Names.GROUP, group);
                }
            }

            // The content stream already has its number from makePageContent, so it can be
            // referenced here.
            addEntry(Names.CONTENTS, new IndirectReference(content));
            addEntry(Names.PARENT, new IndirectReference(parent));

            // The page itself is pushed last, after its content stream and annotation array.
            objs.push_back(new RenderedObject(rc, this));

            _usedFonts.writeUnwrittenFontsToObjectList(rc);
        }

        /// <summary>
        /// Fills _resourcesDictionary from the z-index lists, collecting fonts into usedFonts and
        /// image names into procset. It needs every addObject call to have happened first, since it
        /// only reads what was stored.
        /// </summary>
        public void populateResourcesDictionary(
            RenderingContext rc, 
            PrimitiveArrayExpandable procset, 
            UsedFontCollection usedFonts)
        {
            // For PDF/X, a numbered graphics state carrying both overprint flags is registered
            // under the GS_PDFX name. Otherwise the catalog's default ICC color space, if there is
            // one, is added instead.
            if (rc.getCreatingPDFXFile() == true)
            {
                _extendedGraphicsState = new ExtendedGraphicsState();
                _extendedGraphicsState.setNumber(rc.getNext());

                // These helpers give true only when the page property is exactly "true"; every
                // other value gives false.
                if (pdfxOverprintStroking(rc) == true)
                {
                    _extendedGraphicsState.addEntry(Names.OVERPRINT_STROKING, PrimitiveBoolean.True);
                }
                else
                {
                    _extendedGraphicsState.addEntry(Names.OVERPRINT_STROKING, PrimitiveBoolean.False);
                }

                if (pdfxOverprintNonStroking(rc) == true)
                {
                    _extendedGraphicsState.addEntry(Names.OVERPRINT_NON_STROKING, PrimitiveBoolean.True);
                }
                else
                {
                    _extendedGraphicsState.addEntry(Names.OVERPRINT_NON_STROKING, PrimitiveBoolean.False);
                }

                if (rc.getCreatingPDFXFile() == true)
                {
                    _gstateDictionary.addEntry(Names.GS_PDFX, new IndirectReference(_extendedGraphicsState));
                }

                _resourcesDictionary.addEntry(Names.EXTGSTATE, _gstateDictionary);
            }
            else
            {
                // always add default color space, IF one is requested.  This makes the colorspace converter more reliable.
                PrimitiveDictionary colorspace = new PrimitiveDictionary();
                // Registered under DefaultRGB, so DeviceRGB colors in the content stream are
                // interpreted through this ICC profile.
                PDFObject default_rgb = rc.getCatalog().getDefaultICCColorSpace();
                if (default_rgb != null)
                {
                    Name name_default_rgb = new Name("CS" + default_rgb.getNumber());
                    name_default_rgb = Names.DEFAULTRGB;
                    colorspace.addEntry(name_default_rgb, new IndirectReference(default_rgb));
                    _resourcesDictionary.addEntry(Names.COLORSPACE, colorspace);
                }
                
            }

            // IT's important that these are added ot the usedFonts object once, and only once.  THis is important so we know that the fonts
            // are resolved in the order encountered in the XSL.  The content and resource dictionary use the count of fonts (they may refer
            // to different counts).
            foreach (DictionaryEntry e in _writeables_by_index)
            {
                // Fonts are collected by walking each z-index list in the map's order.
                ListOfWritables lw = (ListOfWritables)e.Value;
                usedFonts.addFontsUsedByObjects(rc, lw);
            }
            
            // This call also fills the XObject, ExtGState, pattern and shading dictionaries and
            // adds names to procset. It must therefore run before their emptiness is checked
            // below.
            addImageReferencesToXObjectDictionary(rc, procset);
            if (usedFonts.isEmpty() == false)
            {
                _resourcesDictionary.addEntry(Names.FONT, usedFonts.makeDictionary(rc));
            }

            if (_xobject_dictionary.getIsEmpty() == false)
            {
                _resourcesDictionary.addEntry(Names.NAME_XOBJECT, _xobject_dictionary);
            }

            if (_gstateDictionary.getIsEmpty() == false)
            {
                _resourcesDictionary.addEntry(Names.EXTGSTATE, _gstateDictionary);
            }

            if (_patternResources.getIsEmpty() == false)
            {
                _resourcesDictionary.addEntry(Names.PATTERN, _patternResources);
            }

            if (_shadingDictionary.getIsEmpty() == false)
            {
                _resourcesDictionary.addEntry(Names.SHADING, _shadingDictionary);
            }


            if (procset.isEmpty() == false)
            {
                _resourcesDictionary.addEntry(Names.PROCSET, procset);
            }
        }

        /// <summary>
        /// Makes a new content stream numbered from rc and writes every z-index list onto it as
        /// non-deferred content. rc must have a document, because its color space is read.
        /// </summary>
        public PDFDictionaryWithStream makePageContent(RenderingContext rc, ProcSet procset)
        {
            // The document's color space decides which kind of TextState draws the page.
            PDFDictionaryWithStream content = new PDFDictionaryWithStream(rc.getNext());
            DocumentBase document = rc.getDocument();
            eDocumentColorSpace cs = document.getDocumentColorSpace();
            writePageContentOntoStream(rc, content, procset, cs, false);
            return content;
        }

        /// <summary>
        /// Builds the page's annotation array, then adds it to objs and to the Annots entry. If
        /// there are no annotations and no digital signature field, nothing is added.
        /// </summary>
        public void makePDFObjectsForAnnotations(RenderingContext rc, GenericList objs)
        {
            LogicalPage lp = rc.getLogicalPage();
            GenericMap anns = lp.getAnnotations();
            bool anns_exist = !GenericMap.empty(anns);

            bool add_dsig_field = lp.isDigitalSignatureEnabled();

            if (add_dsig_field == false && anns_exist == false)
            {
                return;
            }


            PDFArrayExpandable anList = new PDFArrayExpandable();
            // The array is its own numbered object, and Annots refers to it by reference.
            anList.setNumber(rc.getNext());

            if (anns_exist == true)
            {
                GenericList lst = new GenericList();
                foreach (DictionaryEntry e in anns)
                {
                    lst.push_back(e.Value);
                }

                // Sorting makes the array's order follow AnnotationComparer rather than the map's
                // enumeration order.
                lst.Sort(new ibex4.utils.AnnotationComparer());

                foreach (Annotation annot in lst)
                {
                    // Unnumbered annotations get an object number here, so the reference below has
                    // a target.
                    annot.setNumberIfZero(rc);
                    Catalog cat = rc.getCatalog();
                    if (cat != null)
                    {
                        // The catalog writes the annotation objects later; only references go into
                        // the array here.
                        cat.addAnnotationForWritingAfterDeferredLines(annot);
                    }

                    anList.add(new IndirectReference(annot));
                }
            }

            if (add_dsig_field)
            {
                addFields(anList);
            }

            objs.push_back(new RenderedObject(rc, anList));

            addEntry(Names.ANNOTS, new IndirectReference(anList));
        }

        /// <summary>
        /// Links the document's signature field to this page through its P entry and lists it in
        /// the annotation array by number. The field object is not pushed onto objs here.
        /// </summary>
        private void addFields(PDFArrayExpandable anList)
        {
            PDFSignatureField fld = _rc.getDigitalSignatureField();
            fld.addEntry(Names.P, new IndirectReference(this));

            anList.add(new NonZeroIndirectReference(fld.getNumber()));
        }

        /// <summary>
        /// Returns without doing anything on null arguments or when no PDF/X graphics state was
        /// made.
        /// </summary>
        public void addExtendedGraphicsStateToUnwritten(RenderingContext rc, GenericList unwritten)
        {
            if (rc == null || unwritten == null)
            {
                return;
            }

            if (_extendedGraphicsState == null)
            {
                return;
            }

            unwritten.push_back(new RenderedObject(rc, _extendedGraphicsState));
        }

        public void writeUnwrittenFontsToObjectList(RenderingContext rc, UsedFontCollection _usedFonts)
        {
            _usedFonts.writeUnwrittenFontsToObjectList(rc);
        }

        public PrimitiveDictionary getXObjectDictionary() { return _xobject_dictionary; }

        /// <summary>
        /// Walks every writable on the page. Bitmap and vector image invocations that have an
        /// XObject are registered by name, along with their related objects: soft masks and named
        /// graphics states for bitmaps; nested images, patterns and shadings for vectors.
        /// Transparency-group wrappers are registered for both.
        /// </summary>
        private void addImageReferencesToXObjectDictionary(RenderingContext rc, PrimitiveArrayExpandable procset)
        {
            // All three flags are set together, so the first image found adds ImageC, ImageB and
            // ImageI once each. Later images add nothing more to procset.
            bool b_imagec = false;
            bool b_imageb = false;
            bool b_imagei = false;

            foreach (DictionaryEntry z_index_and_objects in _writeables_by_index)
            {
                ListOfWritables objects = (ListOfWritables)z_index_and_objects.Value;

                for (int ii = 0; ii < objects.Count; ii++)
                {
                    object obj = objects.getAt(ii);

                    if (obj is BitmapInvocation)
                    {
                        BitmapInvocation invocation = (BitmapInvocation)obj;
                        BitmapImageXObject b = (BitmapImageXObject)invocation.getImageXObject();
                        // An invocation with no XObject adds no resources at all.
                        if (b != null)
                        {
                            if (b_imagec == false)
                            {
                                b_imagec = true;
                                procset.add(Names.IMAGEC);
                            }
                            if (b_imageb == false)
                            {
                                b_imageb = true;
                                procset.add(Names.IMAGEB);
                            }
                            if (b_imagei == false)
                            {
                                b_imagei = true;
                                procset.add(Names.IMAGEI);
                            }
                            IndirectReference ir_b = new IndirectReference(b);
                            _xobject_dictionary.addEntry(b.getName(), ir_b);

                            // if the bitmap has an SMask or other additional object, reference it too.
                            GenericList /* of PDFObjects */ additional_objects = b.getAdditionalObjects();
                            // A soft mask or other extra image goes into the XObject dictionary,
                            // while a named graphics state goes into ExtGState under its own name.
                            if (GenericList.empty(additional_objects) == false)
                            {
                                foreach (object additional_object in additional_objects)
                                {
                                    if (additional_object is BitmapImageXObject)
                                    {
                                        BitmapImageXObject bio = (BitmapImageXObject)additional_object;
                                        IndirectReference ircm = new IndirectReference(bio);
                                        _xobject_dictionary.addEntry(bio.getName(), ircm);
                                    }
                                    else if (additional_object is NamedExtendedGraphicsState)
                                    {
                                        NamedExtendedGraphicsState neg = (NamedExtendedGraphicsState)additional_object;
                                        IndirectReference ircm = new IndirectReference(neg);
                                        _gstateDictionary.addEntry(new Name(neg.getNamedPDFObjectName()), ircm);
                                    }
                                }
                            }

                            // The wrapper is registered as an XObject alongside the image it
                            // wraps.
                            PDFTransparencyGroupXObject tg_wrapper = invocation.getTransparencyGroupWrapper();
                            if (tg_wrapper != null)
                            {
                                _xobject_dictionary.addEntry(tg_wrapper.getName(), new IndirectReference(tg_wrapper));
                            }
                        }
                    }
                    else if (obj is VectorImageInvocation)
                    {
                        VectorImageInvocation vii = (VectorImageInvocation)obj;
                        XObject v = vii.getImageXObject();
                        if (v != null)
                        {
                            if (b_imagec == false)
                            {
                                b_imagec = true;
                                procset.add(Names.IMAGEC);
                            }
                            if (b_imageb == false)
                            {
                                b_imageb = true;
                                procset.add(Names.IMAGEB);
                            }
                            if (b_imagei == false)
                            {
                                b_imagei = true;
                                procset.add(Names.IMAGEI);
                            }
                            IndirectReference ir_v = new IndirectReference(v);
                            _xobject_dictionary.addEntry(v.getName(), ir_v);

                            // Images nested inside a vector image are registered on this page as
                            // well.
                            VectorImage lv = (VectorImage)vii.getLogicalImage();
                            if (lv != null)
                            {
                                GenericList /* of LogicalImages */ nested_images = lv.getNestedImages();
                                if (GenericList.empty(nested_images) == false)
                                {
                                    foreach (LogicalImage lvi in nested_images)
                                    {
                                        XObject pdf = lvi.getXObject();
                                        if (pdf != null)
                                        {
                                            IndirectReference irlv = new IndirectReference(pdf);
                                            _xobject_dictionary.addEntry(pdf.getName(), irlv);
                                        }
                                    }
                                }
                            }

                            GenericList /* of PatternDictionary */ patterns = v.getPatternPDFObjects();
                            if (patterns != null && patterns.size() > 0)
                            {
                                foreach (PatternDictionary pat in patterns)
                                {
                                    // A pattern or shading without an object number gets one from
                                    // rc before it is referenced.
                                    if (pat.getNumber() == 0)
                                    {
                                        pat.setNumberIfZero(rc);
                                    }
                                    IndirectReference irpat = new IndirectReference(pat);
                                    _patternResources.addEntry(pat.getName(), irpat);
                                }
                            }

                            GenericList /* of ShadingDictionary */ shadings = v.getShadingPDFObjects();
                            if (shadings != null && shadings.size() > 0)
                            {
                                foreach (ShadingDictionary shading in shadings)
                                {
                                    if (shading.getNumber() == 0)
                                    {
                                        shading.setNumberIfZero(rc);
                                    }
                                    IndirectReference ir = new IndirectReference(shading);
                                    _shadingDictionary.addEntry(shading.getName(), ir);
                                }
                            }

                            PDFTransparencyGroupXObject tg_wrapper = vii.getTransparencyGroupWrapper();
                            if (tg_wrapper != null)
                            {
                                _xobject_dictionary.addEntry(tg_wrapper.getName(), new IndirectReference(tg_wrapper));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes every z-index list in turn onto the stream, with rc redirected to it. Runs are
        /// held back and written in batches; any other object first flushes the held runs and
        /// closes the text object. Deferred objects force the first color to be written and are
        /// wrapped in a graphics-state save and restore.
        /// </summary>
        public void writePageContentOntoStream(
            RenderingContext rcContainer,
            PDFDictionaryWithStream stream, 
            ProcSet procset, 
            eDocumentColorSpace colorSpace, 
            bool writing_a_deferred_object)
        {

            // Every operator written below goes to this stream until popStream restores the outer
            // context.
            RenderingContext rc = rcContainer.pushStream(stream.getContent());

            TextState page_text_state = TextStateFactory.make(colorSpace);

            if (writing_a_deferred_object == true)
            {
                page_text_state.forceWritingOfFirstColor();
                page_text_state.pushGraphicsState(rc);
            }

            GenericList texts = new GenericList();
            Catalog cat = rc.getCatalog();
            foreach (DictionaryEntry z_index_and_objects in _writeables_by_index)
            {
                ListOfWritables objects = (ListOfWritables)z_index_and_objects.Value;
                if (GenericList.empty((GenericList)objects) == false)
                {
                    foreach (object obj in objects)
                    {
                        // Held runs are later reordered by TextSequenceComparer, so their order
                        // within a batch does not depend on insertion order.
                        if (obj is Run)
                        {
                            texts.push_back(obj);
                        }
                        else
                        {
                            if (texts.size() > 0)
                            {
                                flushPendingText(rc, page_text_state, texts);
                            }
                            // Non-text operators cannot appear inside a text object, so any open
                            // text object is closed first.
                            page_text_state.endTextIfRequired(rc);
                            // Drawables such as PDFPath need the page text state to render and
                            // reset graphics state.
                            if (obj is IWriteable_NeedsPageState)
                            {
                                ((IWriteable_NeedsPageState)obj).writeAsPDF(rc, page_text_state);
                            }
                            if (obj is IWriteableAsPDF)
                            {
                                ((IWriteableAsPDF)obj).writeAsPDF(rc);
                            }
                        }
                    }
                }

                // Runs left at the end of a layer are flushed there, so text never merges across
                // z-indexes.
                if (texts.size() > 0)
                {
                    flushPendingText(rc, page_text_state, texts);
                }
                page_text_state.endTextIfRequired(rc);
            }

            if (writing_a_deferred_object == true)
            {
                page_text_state.popGraphicsState(rc);
            }

            rcContainer.popStream();
        }

        /// <summary>
        /// A missing or differently cased value, such as "True", gives false.
        /// </summary>
        private bool pdfxOverprintStroking(RenderingContext rc)
        {
            LogicalPage lp = rc.getLogicalPage();
            string value = lp.get(Ids.IBEX_OVERPRINT_STROKING).getString(lp);

            return "true".Equals(value);
        }

        private bool pdfxOverprintNonStroking(RenderingContext rc)
        {
            LogicalPage lp = rc.getLogicalPage();
            string value = lp.get(Ids.IBEX_OVERPRINT_NONSTROKING).getString(lp);

            return "true".Equals(value);
        }

        /// <summary>
        /// Writes texts[start, start+size) as one text object. It first draws each run's underlines
        /// and strike-throughs, then saves graphics state, moves to the first run's start and
        /// begins text. The first run sets color and font for the batch. Afterwards it restores
        /// black fill and the shim font when needed, ends text and restores graphics state.
        /// </summary>
        private void flushPendingList(RenderingContext rc, TextState page_text_state, GenericList texts, int start_of_pending_list, int pending_list_size)
        {
            Run first_text = null; //<-- pending list may not have any items with an underline.  In that case, I can't use the stuff below
            int ii;
            for (ii = start_of_pending_list; ii < start_of_pending_list + pending_list_size; ii++)
            {
                Run o = (Run)texts[ii];	  // but, they're all the same font and font size.
                if (first_text == null)
                {
                    first_text = o;
                }
                o.writeUnderlinesAndStrikeThrough(rc, page_text_state);
            }

            Run opening_space_run = null;
            bool set_non_Stroking_color_to_black_before_exit = false;
            bool shim_stack_cleanup_required = false;

            // The save lets the restore at the end undo the translation and any color or font
            // changes.
            page_text_state.pushGraphicsState(rc);
            if (first_text != null)
            {
                Transform t = first_text.getTransformToStartOfRun();
                // The translation goes to the first run's start, so later runs in the batch are
                // positioned from there.
                page_text_state.translate(rc, t);
            }
            page_text_state.beginTextIfRequired(rc);
            for (int ii2 = start_of_pending_list; ii2 < start_of_pending_list + pending_list_size; ii2++)
            {
                bool first_object = ii2 == start_of_pending_list;
                bool last_object = ii2 == start_of_pending_list + pending_list_size - 1;

                Run obj = (Run)texts[ii2];

                if (first_object)
                {
                    // Only the first run sets color and font, because flushPendingText groups runs
                    // that share font, size and baseline. The two flags it returns decide what
                    // cleanup happens before exit.
                    shim_stack_cleanup_required = obj.establishColor(rc, page_text_state);
                    set_non_Stroking_color_to_black_before_exit = obj.establishFont(rc, page_text_state);
                }

                // opening_space_run is the latest earlier run in this batch that reported writing
                // a closing space; it is null for the first run.
                bool last_nested_text_wrote_a_close_space = obj.writeAsPDF(rc, page_text_state, first_object, last_object, opening_space_run);
                string id = obj.getUid();
                // Each run with a uid other than "#id" becomes a named destination at its start
                // point in PDF units. For example, dx 72000 gives x = 72.
                if (StringHelper.empty(id) == false && "#id".Equals(id) == false)
                {
                    Catalog catalog1 = rc.getCatalog();
                    float x = 0f;
                    float y = 0f;
                    Transform transform = obj.getTransformToStartOfRun();
                    if (transform != null)
                    {
                        x = transform.dx * 0.001f;
                        y = transform.dy * 0.001f;
                    }
                    catalog1.addNamedDestination(id, this, x, y, obj.getSourceWasRoot());
                }
                if (last_nested_text_wrote_a_close_space == true)
                {
                    opening_space_run = obj;
                }
            }

            // Either flag resets the fill color to black before the batch ends.
            if (shim_stack_cleanup_required == true || set_non_Stroking_color_to_black_before_exit == true)
            {
                page_text_state.setNonStrokingColor(rc, Run.BLACK);
            }

            if (set_non_Stroking_color_to_black_before_exit == true)
            {
                // Only the font flag pops the shim font.
                page_text_state.popShimFont(rc);
            }

            page_text_state.endTextIfRequired(rc);
            page_text_state.popGraphicsState(rc);
        }

        /// <summary>
        /// Sorts the held runs, then splits them into stretches of consecutive runs that match the
        /// stretch's first run on font, size, y and zero rotation. Each stretch is flushed as one
        /// batch. For example, sorted runs A, B and C, with only A and B matching, are flushed as
        /// [A,B] and then [C].
        /// </summary>
        private void flushPendingText(RenderingContext rc, TextState pageTextState, GenericList texts)
        {
            texts.Sort(new ibex4.utils.TextSequenceComparer());

            int start_of_pending_list = 0;
            int size_of_pending_list = 0;
            Run first_object = null;
            int current_index = 0;
            foreach (Run rObject in texts)
            {
                if (size_of_pending_list == 0)
                {
                    first_object = rObject;
                    start_of_pending_list = current_index;
                    size_of_pending_list = 1;
                    current_index++;
                    continue;
                }

                // Each run is compared with the first run of the current stretch, not with the run
                // just before it.
                if (first_object.getHasSameFontandFontSizeandYAndHasZeroRotation(rObject))
                {
                    size_of_pending_list++;
                    current_index++;
                    continue;
                }

                flushPendingList(rc, pageTextState, texts, start_of_pending_list, size_of_pending_list);
                first_object = rObject;
                start_of_pending_list = current_index;
                size_of_pending_list = 1;

                current_index++;
            }

            if (size_of_pending_list > 0)
            {
                flushPendingList(rc, pageTextState, texts, start_of_pending_list, size_of_pending_list);
            }

            // The list is cleared so the caller can keep collecting runs for the next batch.
            texts.clear();
        }


        #region addObject

        /// <summary>
        /// Returns the list for zindex, creating it on first use. A new list is seeded with every
        /// clipping push still open, so objects on a new layer are clipped like those on existing
        /// layers.
        /// </summary>
        private ListOfWritables getWriteablesForZIndex(int zindex)
        {
            ListOfWritables writable = null;
            if( _writeables_by_index.ContainsKey(zindex))
            {
                writable = (ListOfWritables)_writeables_by_index[zindex];
            }
            else
            {
                writable = new ListOfWritables();
                _writeables_by_index[zindex] = writable;    // adding for missing "key"

                // if we're adding a new list to the collection by z index, remember to add those objects we know are
                // outstanding.
                if (_clipping_region_stack.Count > 0)
                {
                    foreach (object clipping_element in _clipping_region_stack)
                    {
                        writable.push_back(clipping_element);
                    }
                }
            }
            return writable;
        }


        /// <summary>
        /// Adds a forward reference to our collection (to be rendered with the page)
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="forward_reference"></param>
        /// <param name="zindex"></param>
        public void addObject(Transform transform, ForwardReferenceObject forward_reference, int zindex, bool add_objects)
        {
            // The transform is set even when add_objects is false; only storing the object depends
            // on the flag.
            forward_reference.setTransform(transform);
            if (add_objects == true)
            {
                ListOfWritables writable = getWriteablesForZIndex(zindex);
                writable.push_back(forward_reference);
            }
        }

        /// <summary>
        /// Image invocations can be bitmaps or vector
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="invocation"></param>
        /// <param name="zindex"></param>
        public void addObject(Transform transform, AbstractImageInvocation invocation, int zindex, bool add_objects)
        {
            invocation.setTransform(transform);
            if (add_objects == true)
            {

                ListOfWritables writable = getWriteablesForZIndex(zindex);

                writable.push_back(invocation);
            }
        }


        public void addObject(Transform transform, PDFRect rect, int zindex, bool add_objects)
        {
            rect.setTransform(transform);
            if (add_objects == true)
            {
                ListOfWritables writable = getWriteablesForZIndex(zindex);
                writable.push_back(rect);
            }
        }

        /// <summary>
        /// The push goes into every list that exists after getWriteablesForZIndex has run. It goes
        /// onto the stack only afterwards, so lists created later receive it through seeding.
        /// </summary>
        public void addObject(Transform transform, PDFClippingRectPush clipping_element, int zindex, bool add_objects)
        {
            clipping_element.setTransform(transform);
            if (add_objects == true)
            {
                ListOfWritables writable = getWriteablesForZIndex(zindex);       // this may add zindex to _writeables_by_index collection

                // when we added the particular zindex above, it may add a new array for it.  The problem is that, when
                // we add fields to the new list, the _clipping_region_stack has nothing in it.  SO, what we do is add
                // fields to all lists (including the new one) - but then, *only after adding the new list*.
                foreach (DictionaryEntry o in _writeables_by_index)
                {
                    writable = (ListOfWritables)o.Value;
                    writable.push_back(clipping_element);
                }

                _clipping_region_stack.Push(clipping_element);
            }
        }

        /// <summary>
        /// Block Container's can have the accompanying PDFBlockContainerClipping
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="clipping_element"></param>
        /// <param name="zindex"></param>
        /// <param name="add_objects"></param>
        public void addObject(Transform transform, PDFBlockContainerClippingRectPush clipping_element, int zindex, bool add_objects)
        {
            clipping_element.setTransform(transform);
            if (add_objects == true)
            {
                ListOfWritables writable = getWriteablesForZIndex(zindex);       // this may add zindex to _writeables_by_index collection

                // when we added the particular zindex above, it may add a new array for it.  The problem is that, when
                // we add fields to the new list, the _clipping_region_stack has nothing in it.  SO, what we do is add
                // fields to all lists (including the new one) - but then, *only after adding the new list*.
                foreach (DictionaryEntry o in _writeables_by_index)
                {
                    writable = (ListOfWritables)o.Value;
                    writable.push_back(clipping_element);
                }

                _clipping_region_stack.Push(clipping_element);
            }
        }

        /// <summary>
        /// A pop is appended to every existing list, matching the push copied into each of them. An
        /// empty stack is left alone rather than popped.
        /// </summary>
        public void addObject(PDFClippingRectPop pop, int zindex, bool add_objects)
        {
            if (add_objects == true)
            {

                ListOfWritables writable = null;
                foreach (DictionaryEntry o in _writeables_by_index)
                {
                    writable = (ListOfWritables)o.Value;
                    writable.push_back(pop);
                }

                if (_clipping_region_stack.Count > 0)
                {
                    _clipping_region_stack.Pop();
                }
            }
        }

        public void addObject(Transform transform, PDFPath path, int zindex, bool add_objects)
        {
            path.setTransform(transform);
            if (add_objects == true)
            {
                ListOfWritables writable = getWriteablesForZIndex(zindex);
                writable.push_back(path);
            }
        }

        public void addObject(Transform transform, StraightLine line, int zindex, bool add_objects)
        {
            line.setTransform(transform);
            if (add_objects == true)
            {
                ListOfWritables writable = getWriteablesForZIndex(zindex);
                writable.push_back(line);
            }
        }


        public void addObject(Transform transform, Run run, int zindex, bool add_objects)
        {
            run.setTransformToStartOfRun(transform);
            if (add_objects == true)
            {
                ListOfWritables writable = getWriteablesForZIndex(zindex);
                writable.push_back(run);
            }
        }

        /// <summary>
        /// Returns false when no empty text object has been registered yet.
        /// </summary>
        public bool emptyTextObjectExistsForId(string id)
        {
            return _emptyTextObjectsById != null && _emptyTextObjectsById.ContainsKey(id);
        }
        public void addEmptyTextObject(Transform transform, string id, Run textObject, int zindex, bool add_objects)
        {
            if (_emptyTextObjectsById == null)
            {
                _emptyTextObjectsById = new GenericMap();
            }
            // The id is stored as both key and value; only its presence is checked by
            // emptyTextObjectExistsForId.
            _emptyTextObjectsById.Add(id, id);

            addObject(transform, textObject, zindex, add_objects);
        }


        /// <summary>
        /// For each annotation, turns its placement records into corners using the final transforms
        /// and then clears the records. Returns early when there is no page or no annotation.
        /// </summary>
        private void releaseWordsHeldByTextObjectPlacementRecords(RenderingContext rc)
        {
            LogicalPage lp = rc.getLogicalPage();
            if (lp == null)
            {
                return;
            }

            GenericMap anns = lp.getAnnotations();
            if (GenericMap.empty(anns) == true)
            {
                return;
            }
            foreach (DictionaryEntry e in anns)
            {
                Annotation a = (Annotation)e.Value;
                if (a != null)
                {
                    a.updatePlacementRecordsFromTransforms().updateCornersFromPlacementRecords().clearPlacementRecords();
                }
            }

        }

        /// <summary>
        /// A transform push goes only into the given z-index list, while addObject(TransformPop)
        /// appends the pop to every existing list.
        /// </summary>
        public void addObject(Transform push, int zindex)
        {
            ListOfWritables writable = getWriteablesForZIndex(zindex);
            writable.push_back(push);
        }

        public void addObject(TransformPop pop, int zindex)
        {
            foreach (DictionaryEntry o in _writeables_by_index)
            {
                ListOfWritables writable = (ListOfWritables)o.Value;
                writable.push_back(pop);
            }
        }
        #endregion addObject

    }
}
