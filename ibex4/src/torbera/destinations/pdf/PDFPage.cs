using System;
using System.Collections;

using xslfo.utils;
using xslfo.logical;
using xslfo.renderer;
using xslfo.collections;
using xslfo.destinations.pdf;
using xslfo.destinations.pdf.writers;
using torbera.logging;
using torbera.logical;
using torbera.interfaces;
using torbera.constants;
using torbera.destinations.pdf.primitives;

namespace torbera.destinations.pdf
{
    /// <summary>
    /// Indexes into a four-value PDF rectangle array: lower-left x, lower-left y, upper-right x,
    /// upper-right y.
    /// </summary>
    class PageConstants
    {
        public const int LOWER_LEFT_X = 0;
        public const int LOWER_LEFT_Y = 1;
        public const int UPPER_RIGHT_X = 2;
        public const int UPPER_RIGHT_Y = 3;
    }

    /// <summary>
	/// This class implements a page in the PDF destination.
	/// </summary>
	internal class PDFPage : PDFDictionary
	{
		GenericMap _emptyTextObjectsById;
		ExtendedGraphicsState _extendedGraphicsState;
		TextObject[] _textObjects;
		int _textObjectCount;
        ResourcesDictionary _resourcesDictionary = new ResourcesDictionary();
        PrimitiveDictionary _xobjectDictionary = new PrimitiveDictionary();
		PrimitiveDictionary _patternResources = new PrimitiveDictionary();

		PrimitiveDictionary _shadingDictionary = new PrimitiveDictionary();
		PrimitiveDictionary _gstateDictionary = new PrimitiveDictionary();
        GenericList _writeables = new GenericList();
		LogicalPage _logical;

		readonly RenderingContext _rc;

        /// <summary>
        /// Create New instance of a PDF Page.
        /// </summary>
        /// <param name="source">The commands for this page.</param>
        /// <param name="rc">Rendering Context</param>
		public PDFPage(LogicalPage source, RenderingContext rc)
		{
			_logical = source;
			_rc = rc;
			addEntry(Names.TYPE,Names.PAGE);
		}

        /// <summary>
        /// Get resources dictionary for this page.
        /// </summary>
		public ResourcesDictionary getResourcesDictionary()
		{
			return _resourcesDictionary;
		}

        /// <summary>
        /// Get current rendering context.
        /// </summary>
		public RenderingContext getRC()
		{
			return _rc;
		}

        /// <summary>
        /// Visitor method to make this page into collable PDF objects.
        /// </summary>
        /// <param name="rc">Rendering Context</param>
        /// <param name="objs">List of PDF objects that will be created.</param>
        /// <param name="parent">The page tree that has this page as a child.</param>
		public void makePDFObjects(RenderingContext rc, GenericList objs, PDFObject parent)
		{			
			// Lets draw any rules, boxes, or backgrounds that exist on this page.			
			PDFWriterFactory.write(this, _logical.getUsedRegions());
			ProcSet procset = new ProcSet();
			PDFDictionaryWithStream pageContent = makePageContent(rc,procset);
					
            UsedFontCollection _usedFonts = new UsedFontCollection();	
			populateResourcesDictionary(rc,procset, _usedFonts);
			// The ProcSet is added to the resources here and again inside
			// populateResourcesDictionary; both calls add the same key.
			if (procset.size() > 0)
			{
				_resourcesDictionary.addEntry(Names.PROCSET,procset);
			}		
	
			// A page with no resources leaves the /Resources key out entirely.
			if (!_resourcesDictionary.isEmpty())
			{
				addEntry(Names.RESOURCES,_resourcesDictionary);
			}
           
            if (_extendedGraphicsState != null)
            {
                objs.Add(new RenderedObject(rc, _extendedGraphicsState));
            }
			objs.Add(new RenderedObject(rc,pageContent));
			
			makePDFObjectsForAnnotations(rc, objs);
			writeUnwrittenFontsToObjectList(rc,_usedFonts);

            // The media box starts at 0,0; its upper-right corner is the page size in points, e.g.
            // 595000 millipoints gives 595.0.
            float[] mediaBoxPts = new float[4];
			mediaBoxPts[PageConstants.UPPER_RIGHT_X] = _logical.nonrotateablearea.width/1000.0f;
			mediaBoxPts[PageConstants.UPPER_RIGHT_Y] = _logical.nonrotateablearea.height/1000.0f;
			 
			addEntry(Names.MEDIABOX,new PrimitiveArrayOfFloats(mediaBoxPts));

            // For PDF/X output the bleed box is the media box moved inward by four page offsets,
            // and the trim box is the bleed box moved inward again.
            if (rc.creatingPDFXFile())
            {
                // bleed box
                float[] ba = (float[]) mediaBoxPts.Clone();
                
                int left = _logical.get(293).getMps(_logical);
                int right = _logical.get(295).getMps(_logical);
                int top = _logical.get(292).getMps(_logical);
                int bottom = _logical.get(294).getMps(_logical);

                if (left != 0)
                {
                    float pts = left/1000.0f;
                    ba[PageConstants.LOWER_LEFT_X] += pts;       	
                }
                if (right != 0)
                {
                    float pts = right/1000.0f;
                    ba[PageConstants.UPPER_RIGHT_X] -= pts;		
                }
                if (top != 0)
                {
                    float pts = top/1000.0f;
                    // Top and right insets lower the upper-right corner, and left and bottom
                    // insets raise the lower-left corner; e.g. a 10000 millipoint top inset on an
                    // 842pt page gives an upper-right y of 832.
                    ba[PageConstants.UPPER_RIGHT_Y] = ba[PageConstants.UPPER_RIGHT_Y] - pts;        	
                }
                if (bottom != 0)
                {
                    float pts = bottom/1000.0f;
                    ba[PageConstants.LOWER_LEFT_Y] += pts;        	
                }

                addEntry(Names.BLEED_BOX,new PrimitiveArrayOfFloats(ba));

              
                // trim box
                float[] ta = (float[]) ba.Clone();
                
                left = _logical.get(298).getMps(_logical);
                right = _logical.get(300).getMps(_logical);
                top = _logical.get(297).getMps(_logical);
                bottom = _logical.get(299).getMps(_logical);

                if (left != 0)
                {
                    float pts = left/1000.0f;
                    ta[PageConstants.LOWER_LEFT_X] += pts;       	
                }
                if (right != 0)
                {
                    float pts = right/1000.0f;
                    ta[PageConstants.UPPER_RIGHT_X] -= pts;		
                }
                if (top != 0)
                {
                    float pts = top/1000.0f;
                    ta[PageConstants.UPPER_RIGHT_Y] -= pts;        	
                }
                if (bottom != 0)
                {
                    float pts = bottom/1000.0f;
                    ta[PageConstants.LOWER_LEFT_Y] += pts;        	
                }
                
                addEntry(Names.TRIM_BOX,new PrimitiveArrayOfFloats(ta));

            }
			// /Contents and /Parent are added only after annotations and boxes, before the page
			// itself is queued into objs.
			addEntry(Names.CONTENTS,new IndirectReference(pageContent));
			addEntry(Names.PARENT, new IndirectReference(parent));
            objs.Add(new RenderedObject(rc, this));
			_usedFonts.writeUnwrittenFontsToObjectList(rc);
		}

        /// <summary>
        /// Helper to build the Resources dictionary for a page.
        /// </summary>
        /// <param name="rc">Rendering Context</param>
        /// <param name="procset">Which PDFBuiltIn Procset to use.</param>
        /// <param name="usedFonts">List of encountered fonts on this page.</param>
		public void populateResourcesDictionary(RenderingContext rc, PrimitiveArrayExpandable procset, UsedFontCollection usedFonts)
		{
            if (rc.creatingPDFXFile())
            {
                _extendedGraphicsState = new ExtendedGraphicsState();
                _extendedGraphicsState.setNumber(rc.getNext());

                if (pdfxOverprintStroking())
                    _extendedGraphicsState.addEntry(Names.OVERPRINT_STROKING, PrimitiveBoolean.True);
                else
                    _extendedGraphicsState.addEntry(Names.OVERPRINT_STROKING, PrimitiveBoolean.False);

                if (pdfxOverprintNonStroking())
                    _extendedGraphicsState.addEntry(Names.OVERPRINT_NON_STROKING, PrimitiveBoolean.True);
                else
                    _extendedGraphicsState.addEntry(Names.OVERPRINT_NON_STROKING, PrimitiveBoolean.False);

                _gstateDictionary.addEntry(Names.GS_PDFX, new IndirectReference(_extendedGraphicsState));
                _resourcesDictionary.addEntry(Names.EXTGSTATE, _gstateDictionary);
            }

			// Fonts are gathered from both the writeables and the text objects, so a font used
			// only by text still appears in the /Font dictionary.
			usedFonts.addFontsUsedByObjects(rc, _writeables);
			for (int i = 0; i < _textObjectCount; i++)
			{
				usedFonts.addFontsUsedByObject(rc, _textObjects[i]);
			}
			
			addImageReferencesToXObjectDictionary(rc,procset);
			
			if (!usedFonts.isEmpty())
			{
				_resourcesDictionary.addEntry(Names.FONT,usedFonts.makeDictionary(rc));
			}


			
			// Each sub-dictionary is added only when it has entries, so empty /XObject, /Pattern
			// or /Shading keys are never written.
			if (!_xobjectDictionary.isEmpty())
			{
				_resourcesDictionary.addEntry(Names.NAME_XOBJECT,_xobjectDictionary);
			}
		
			if (!_patternResources.isEmpty())
			{
				_resourcesDictionary.addEntry(Names.PATTERN,_patternResources);
			}
		
			if (!_shadingDictionary.isEmpty())
			{
				_resourcesDictionary.addEntry(Names.SHADING,_shadingDictionary);
			}
		
			if (!procset.isEmpty())
			{
				_resourcesDictionary.addEntry(Names.PROCSET,procset);
			}          
		}

        /// <summary>
        /// This method helps populate the content stream for the page.
        /// </summary>
        /// <param name="rc">Rendering Context</param>
        /// <param name="procset">Which PDFBuiltIn Procset to use.</param>
        /// <returns>A PDFDictionaryWithStream object with the page contect in the stream.</returns>
		public PDFDictionaryWithStream makePageContent(RenderingContext rc, ProcSet procset)
		{
			PDFDictionaryWithStream contentDictionary = new PDFDictionaryWithStream(rc.getNext());
			PDFDocumentBase document = rc.getDocument();
			 
			eDocumentColorSpace documentColorSpace = document.getDocumentColorSpace();
			writePageContentOntoStream(rc,contentDictionary,procset,documentColorSpace,false);
			return contentDictionary ;
		}

        /// <summary>
        /// Helper to make PDF objects for any Annotations (like form fields) on this page.
        /// </summary>
        /// <param name="rc">Rendering Context</param>
        /// <param name="objs">A List that will hold the Collable PDF objects.</param>
		public void makePDFObjectsForAnnotations(RenderingContext rc, 
			GenericList objs )
		{
            GenericMap annotations = _logical.getAnnotations();
			bool hasAnnotations = (annotations != null && annotations.Count > 0);
			bool containsDigitalSignature = _logical.isDigitalSignatureEnabled();
			
			// If there are no annotations and no signature, no /Annots array is made and no object
			// number is used.
			if (!containsDigitalSignature && !hasAnnotations)
			{
				return ;
			}

			PDFArrayExpandable anList = new PDFArrayExpandable();
			anList.setNumber(rc.getNext());
			
			if (hasAnnotations)
			{
                foreach (System.Collections.DictionaryEntry entry in annotations)
				{
					Annotation an = (Annotation) entry.Value;
					an.setNumberIfZero( rc );
					Catalog catalog = rc.getCatalog();
					if (catalog != null)
					{
						// Annotations are queued on the catalog and written after deferred lines,
						// while the page refers to them only by indirect reference.
						catalog.addAnnotationForWritingAfterDeferredLines(an);
					}
					anList.add(new IndirectReference(an));
				}
			}
			
			if (containsDigitalSignature)
			{
				addFields(anList);
			}						
			 
			objs.Add(new RenderedObject(rc,anList));
			addEntry(Names.ANNOTS,new IndirectReference(anList));
		}

		/// <summary>
		/// The signature widget points back to this page with /P and is listed by its object
		/// number, which must already be set.
		/// </summary>
		void addFields(PDFArrayExpandable anList)
		{         
            PDFSignatureField widget= _rc.getDigitalSignatureField();
            widget.addEntry(Names.P,new IndirectReference(this));
            anList.add(new NonZeroIndirectReference(widget.getNumber()));	
		}

        /// <summary>
        /// Helper to render any fonts that have not been written out yet.
        /// </summary>
        /// <param name="rc">Rendering Context.</param>
        /// <param name="_usedFonts">List of used fonts.</param>
		public  void writeUnwrittenFontsToObjectList(RenderingContext rc, UsedFontCollection _usedFonts )
		{
            _usedFonts.writeUnwrittenFontsToObjectList(rc);
		}


        /// <summary>
        /// The PDF resources XObject dictionary to add images to.
        /// </summary>
        /// <returns>The XObject dictionary as a primitive dictionary.</returns>
		public PrimitiveDictionary getXObjectDictionary()
		{
			return _xobjectDictionary;
		}

		/// <summary>
        /// Helper to iterate through a List of objects and add any image references to the XObject dictionary.
		/// </summary>
        /// <param name="rc">Rendering Context.</param>
        /// <param name="procset">Which PDFBuiltIn Procset to use.</param>
		void addImageReferencesToXObjectDictionary(RenderingContext rc,PrimitiveArrayExpandable procset)
		{
            bool hasAddedImagec = false;
            bool hasAddedImageb = false;
            bool hasAddedImagei = false;
           
          	for (int i=0;i<_writeables.Count;i++)
			{
				Object pt = _writeables[i];
                if (pt is IContainsImageXObject)
				{
					IContainsImageXObject ici = (IContainsImageXObject) pt;
					ImageXObject ixo = ici.getImageXObject();
					if (ixo != null)
					{
                        if (!hasAddedImagec)
                        {
                            hasAddedImagec = true;
                            procset.add(Names.IMAGEC);
                        }
                        if (!hasAddedImageb)
                        {
                            hasAddedImageb = true;
                            procset.add(Names.IMAGEB);
                        }
                        if (!hasAddedImagei)
                        {
                            hasAddedImagei = true;
                            procset.add(Names.IMAGEI);
                        }
						_xobjectDictionary.addEntry(ixo.getName(),
							new IndirectReference(ixo));
					}
				}
				else if (pt is IContainsImageFormXObject)
				{					
					IContainsImageFormXObject ici= (IContainsImageFormXObject) pt;
					FormXObject ixo = ici.getImageFormXObject();
					if (ixo != null)
					{
                        if (!hasAddedImagec)
                        {
                            hasAddedImagec = true;
                            procset.add(Names.IMAGEC);
                        }
                        if (!hasAddedImageb)
                        {
                            hasAddedImageb = true;
                            procset.add(Names.IMAGEB);
                        }
                        if (!hasAddedImagei)
                        {
                            hasAddedImagei = true;
                            procset.add(Names.IMAGEI);
                        }
						_xobjectDictionary.addEntry(ixo.getName(),
							new IndirectReference(ixo));

						GenericList patternDicts = ixo.getPatternPDFObjects();
						if (patternDicts != null && patternDicts.size() > 0)
						{
							foreach (PatternDictionary prim in patternDicts)
							{
								if (prim.getNumber() == 0)
								{
									prim.setNumberIfZero(rc);
								}
								_patternResources.addEntry(prim.getName(), 
									new IndirectReference(prim));
							}							
						}

						{
						GenericList shadingDicts = ixo.getShadingPDFObjects();
						if (shadingDicts != null && shadingDicts.size() > 0)
						{
							foreach (ShadingDictionary prim in shadingDicts)
							{
								if (prim.getNumber() == 0)
								{
									prim.setNumberIfZero(rc);
								}
								_shadingDictionary.addEntry(prim.getName(), 
									new IndirectReference(prim));
							}							
						}
						}
					}

				}
			}
		}


        
        /// <summary>
        /// A Primitive method that writes the page content out to a Stream object.
        /// </summary>
        /// <param name="rcContainer">Rendering Context.</param>
        /// <param name="stream">Stream onto which the content will be written.</param>
        /// <param name="procset">Which PDFBuiltIn Procset to use.</param>
        /// <param name="colorSpace">Colour Space</param>
        /// <param name="writingADeferredObject">Whether this is content is for a deferreding context, like a Floaet.</param>
		public void writePageContentOntoStream(
			RenderingContext rcContainer,
			PDFDictionaryWithStream stream,
			ProcSet procset,
			eDocumentColorSpace colorSpace,
            bool writingADeferredObject)
		{
			// Text objects are merged into _writeables and sorted by priority, so content is
			// painted in z-order; with nothing to write the stream stays empty.
			RenderingContext rc = rcContainer.getInitialisedIntermediate(stream.getContent());
			
			for (int i=0;i<_textObjectCount;i++)
			{
				_writeables.Add(_textObjects[i]);
			}


			if (_writeables.Count < 1)
				return;

            _writeables.Sort( new PriorityComparer());

			TextState textState = TextStateFactory.make(colorSpace);
			// Deferred content forces the first colour out and wraps itself in a saved graphics
			// state, so it does not take over or leak the page's colour state.
			if (writingADeferredObject)
			{
				textState.forceWritingOfFirstColor();
                textState.pushGraphicsState(rc);
			}
			GenericList list = new GenericList();
			Catalog c = rc.getCatalog();

            // Under PDF/X the overprint graphics state is selected before any content, but only
            // when an overprint flag is set.
            if (rc.creatingPDFXFile())
            {
                if (pdfxOverprintNonStroking() || pdfxOverprintStroking())
                    rc.write(" /GSOP gs\n");
            }
            
			// Consecutive text objects are batched and flushed together whenever non-text content
			// comes up, so text keeps its place in the priority order.
			foreach (Object pt in _writeables)
			{
                bool isText = pt is TextObject;
                if (isText)
                {
                    list.Add(pt);
                    continue;
                }
						
				if (list.size() > 0)
					flushPendingText(rc, textState, list);
            
                textState.endTextIfRequired(rc);
                // if it's content that can write itself
                if (pt is IWriteable2)
                {
                    ((IWriteable2)pt).writeAsPDF(rc,textState);
                }
	
                // if it's content that can write itself and doesnt need a TextState thing.
                if (pt is IWriteable)
                {
                    ((IWriteable)pt).writeAsPDF(rc);
                }
			}
			if (list.size() > 0)
				flushPendingText(rc, textState, list);
			textState.endTextIfRequired(rc);
			if (writingADeferredObject)
			{
				textState.popGraphicsState(rc);
			}
        }

        private bool pdfxOverprintStroking()
        {
            String s = _logical.get(302).getString(_logical);
            // Only the exact string "true" turns overprint on; any other value or a missing one
            // means off.
            return "true".Equals(s) ;
        }

        private bool pdfxOverprintNonStroking()
        {
            String s = _logical.get(303).getString(_logical);
            return "true".Equals(s) ;
        }

        /// <summary>
        /// Helper to flush waiting Objects to the output stream.
        /// </summary>
        private void flushPendingList(RenderingContext rc, TextState pageTextState, GenericList texts, int startOfPendingList, int sizeOfPendingList)
        {
			// draw rect first ....
			for (int i = startOfPendingList; i < startOfPendingList + sizeOfPendingList; i++)
			{
				TextObject txtObj = (TextObject) texts[i] ;
                    
        		pageTextState.setLastObjectXY(0,0);
          		txtObj.writeUnderlinesAndStrikeThrough(rc,pageTextState);
			}
			TextObject prev = null;
			for (int i = startOfPendingList; i < startOfPendingList  + sizeOfPendingList; i++)
			{
				
				bool isFirstInList = (i == startOfPendingList);
				bool isLastInList = (i == startOfPendingList + sizeOfPendingList - 1);
				TextObject txtObj = (TextObject) texts[i] ;
				pageTextState.setLastObjectXY(0,0);
                bool result = txtObj.writeAsPDF(rc,pageTextState,isFirstInList,isLastInList,prev);

                ObjectWithAttributes obj = ((IHasSource)txtObj).getSource();
        		// A source with an id property records a named destination at the position the
        		// text object was just written to.
        		if (obj != null && obj.hasProperty(221))
				{
					String id = obj.get(221).getString(obj);
					if (id != null && id.Length > 0)
					{
						Catalog c = rc.getCatalog();
						c.addNamedDestination(id,this,pageTextState.getLastObjectX(),pageTextState.getLastObjectY());
					}
				}
				// prev moves forward only when a write succeeds, so the next object is placed
				// relative to the last one actually written.
				if (result)
				{
					prev = txtObj;
				}
			}
        }

        /// <summary>
        /// Helper to output Text Objects
        /// </summary>
        private void flushPendingText(RenderingContext rc, 
            TextState pageTextState, 
            GenericList texts)
        {
            
			pageTextState.beginTextIfRequired(rc);
            
            
            // Texts are sorted, then split into runs that share font, size and y with zero
            // rotation; each run is written as one batch.
            texts.Sort(new TextSequenceComparer());

     		int startOfPendingList = 0;
     		int sizeOfPendingList = 0;
			
			TextObject currentObject = null;
			
			// Start off by remembering start of our list
			// Atomically record all subsequent items with same font/font size/y/rotation
			// When something changes, flush that list to the stream with calls to flushpendinglist
			// Then we can use same technique to flush the remaining atomic list of items.

			int index = 0;
			foreach (TextObject txtObj in texts)
			{
				if (sizeOfPendingList == 0)
				{
					currentObject = txtObj;
					startOfPendingList = index;
					sizeOfPendingList = 1;
				}
				else
				{
					if (currentObject.hasSameFontandFontSizeandYAndHasZeroRotation(txtObj))
						sizeOfPendingList++;
					else
					{
						flushPendingList(rc,pageTextState,texts,startOfPendingList,sizeOfPendingList);
						currentObject = txtObj;
						startOfPendingList = index;
						sizeOfPendingList = 1;
					}
				}
				index++;
			}

			
			if (sizeOfPendingList > 0)
			{
				flushPendingList(rc,pageTextState,texts,startOfPendingList,sizeOfPendingList);
            }
            // The list is emptied so the caller can reuse it for the next batch of text.
            texts.Clear();
			
        }

        /// <summary>
        /// Adds a Primitive object to the List of Objects to write to PDF when the page is processed.
        /// </summary>
        /// <param name="obj">The writeable object to add.</param>
		public void addObject(Object obj)
		{
            // Objects that cannot be written are logged and dropped, never stored.
            if (obj is IWriteable || obj is IWriteable2 || obj is IWriteableText)
            {
                _writeables.Add(obj);
            }
            else
            {
                Logger.getLogger().warning("Attempted to add non-writable object to page");
            }
		}

        /// <summary>
        /// Get the LogicalPage this PDF Page was formatted from.
        /// </summary>
		public LogicalPage getLogical()
		{
			return _logical;
		}

        /// <summary>
        /// Returns true if an empty TextObject with the given ID already exists.
        /// </summary>
        /// <param name="id">The TextObject ID tom match.</param>
        /// <returns>True if an empty TextObject with the given ID already exists, otherwise false.</returns>
		public bool emptyTextObjectExistsForId(string id)
		{
			return _emptyTextObjectsById != null && _emptyTextObjectsById.ContainsKey(id);
		}

        /// <summary>
        /// Add a text object.
        /// <para>TextObjects are a high performannce Primitive that is built up to write batches of text quickly
        /// to the ouput in the page's steam.</para>
        /// </summary>
        /// <param name="textObject">The TextObject to add to the page now.</param>
		public void addObject(TextObject textObject)
		{
			// The array starts at 512 slots and doubles when full, e.g. 512 then 1024.
			if (_textObjectCount == 0)
			{
				_textObjects = new TextObject[512];
			}
			else if (_textObjectCount == _textObjects.Length)
			{				
				TextObject[] newTextObjects = _textObjects;
				_textObjects = new TextObject[_textObjectCount * 2];
				System.Array.Copy(newTextObjects,0,_textObjects,0, _textObjectCount);
			}
			_textObjects[_textObjectCount++] = textObject;
		}

		public void addEmptyTextObject(string id, TextObject textObject)
		{
			if (_emptyTextObjectsById == null)
			{
				_emptyTextObjectsById = new GenericMap();
			}
			// Adding an id twice goes through the map's Add, so a duplicate id is not added
			// silently.
			_emptyTextObjectsById.Add(id,id);
			addObject(textObject);
		}
	}
}
