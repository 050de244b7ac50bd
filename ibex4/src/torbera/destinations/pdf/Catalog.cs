/*
 * Builds the PDF document catalog and gathers the objects that make up the output file. The
 * constructor numbers the catalog and page tree and links the page tree and outline tree. While
 * layout runs, addPage queues pages and flushes them through the rendering context. Named
 * destinations, fonts, deferred lines, annotations and gradient or alpha objects are collected as
 * they are added. makePDFObjects then appends the remaining pages, the page mode, the base URI,
 * deferred lines, hyperlinks, the name tree, the catalog itself, the outlines and the fonts to
 * _unwrittenObjects, in that order. Graphics-state and shading objects are kept in a separate list
 * that getMathObjects returns.
 */
using System;
using System.Collections;

using torbera;
using torbera.logging;
using torbera.constants;
using torbera.destinations.pdf.maths;
using torbera.destinations.pdf.maths.functions;
using torbera.destinations.pdf.maths.patterns;
using torbera.destinations.pdf.maths.shading;
using torbera.destinations.pdf.primitives;
using torbera.destinations.pdf.writers;
using torbera.destinations.pdf.fonts;
using torbera.interfaces;

using xslfo;
using xslfo.collections;
using xslfo.color;
using xslfo.renderer;
using xslfo.fonts;
using xslfo.logical;
using xslfo.objects;
using xslfo.areatree;
using xslfo.utils;
using xslfo.utils.helpers;

namespace torbera.destinations.pdf
{
	/// <summary>
	/// Summary description for Catalog.
	/// </summary>
	internal class Catalog : PDFDictionary
	{
		/// <summary>
		/// Created on first use; generateDeferredHyperlinks writes these annotations only after the
		/// deferred lines have been generated.
		/// </summary>
		private GenericList		_annotationsForWritingAfterDeferredLines;
		/// <summary>
		/// Created by the first named destination; while it is null, makePDFObjects adds no /Names
		/// entry.
		/// </summary>
		private PDFNameTree		_destsDictionary	= null;
		/// <summary>
		/// Names whose destination had both x and y non-zero. This is filled only when
		/// LinkToFirstPageOfIDBlockNotLast is set.
		/// </summary>
		private GenericMap		_existingDestinations   = null;
		/// <summary>
		/// Keyed by the font instance itself, so adding the same instance twice stores it once.
		/// </summary>
		private GenericMap		_fontsInDocument;
		private PageTree		_pageTree		= null;
		private OutlineTree		_outlineTree		= null;
		private RenderingContext	_rc			= null;
		/// <summary>
		/// Maps a logical page number to the PDF object number of that page, which named
		/// destinations need.
		/// </summary>
		private GenericMap 		_logicalPageToObjectMap = new GenericMap();
		/// <summary>
		/// Alpha graphics states, functions, shadings and patterns, each numbered when it is added.
		/// </summary>
		private GenericList		_mathObjects 		= new GenericList();
		private GenericList		_pdfDeferredLines 	= new GenericList();
		/// <summary>
		/// RenderedObjects waiting to be written; addPage flushes them through the rendering
		/// context.
		/// </summary>
		private GenericList		_unwrittenObjects 	= new GenericList();
		/// <summary>
		/// This class never adds to this list; it is only handed out by getWrittenObjects.
		/// </summary>
		private GenericList		_writtenObjects 	= new GenericList();

		/// <summary>
		/// The catalog takes its object number before the page tree does, so the page tree always
		/// gets the next number after it.
		/// </summary>
		public Catalog(RenderingContext rc)
		{
			this._rc 	= rc;

			this.setNumber(rc.getNext());

			_pageTree = new PageTree(_rc.getNext());

			_outlineTree = new OutlineTree(_rc);
		
			addEntry(Names.TYPE, Names.CATALOG);
			addEntry(Names.NAME_PAGES, new IndirectReference(_pageTree));
			addEntry(Names.OUTLINES, new IndirectReference(_outlineTree));
		}

		/// <summary>
		/// Composite fonts are subset first, then every font's rendered objects are queued. The
		/// unique-name map only detects clashes.
		/// </summary>
		private void writeFonts(RenderingContext rc)
		{
			if (_fontsInDocument == null)
			{
				return;
			}
			GenericMap uniqueFonts = new GenericMap();
			foreach (DictionaryEntry de in _fontsInDocument)
			{
				IFont			font = (IFont)de.Value;
				if (font is CompositeFont)
				{
					CompositeFont	cf = (CompositeFont)font;
					cf.subset(rc.getObjectNumberer());
				}
				object			objNum = uniqueFonts[font.getUniqueName()];
				// A second font with the same unique name only logs a warning with both object
				// numbers. It is still rendered below, so both objects are written.
				if (objNum != null)
				{
					int		existingNum = IntHelper.intFromObject(objNum);
					Logger.getLogger().warning("font " + font.getUniqueName() + " is duplicated, with object numbers " + font.getNumber() + " and " + existingNum);
				}
				else
				{
					uniqueFonts[font.getUniqueName()] = font.getNumber();
				}
				this._unwrittenObjects.AddRange(font.render(rc));
			} 
		}

		public void addDeferredLine(PDFDeferredLine e)
		{
			_pdfDeferredLines.Add(e);
		}

		public bool hasOutlines()
		{
			return (!_outlineTree.isEmpty());
		}
		
		public void changeToTOCMode()
		{
			_pageTree.changeToTOCMode(_rc);
		}
		
		/// <summary>
		/// Numbers the page, records its logical-to-object mapping and adds it to the page tree,
		/// then flushes pending objects so pages stream out as they are laid out.
		/// </summary>
		public void addPage(RenderingContext rc, LogicalPage logical)
		{
			PDFPage	page = new PDFPage(logical, rc);
			
			page.setNumberIfZero(rc);
			
			_logicalPageToObjectMap[logical.getLogicalPageNumber()] = page.getNumber();
 
			_pageTree.addPage(rc, page);
			
			rc.writeUnwrittenObjects();
		}
		
		public GenericList getUnwrittenObjects()
		{
			return _unwrittenObjects;
		}
		
		public GenericList getWrittenObjects()
		{
			return _writtenObjects;
		}

		/// <summary>
		/// Moves the pages the page tree has not yet rendered into the unwritten list; the page
		/// tree clears them so they are not queued twice.
		/// </summary>
		public void makeSomePDFObjects(RenderingContext rc)
		{
			GenericList gl = _pageTree.getAndClearUnrenderedPages();
			
			this._unwrittenObjects.AddRange(gl);
		}
		
		public void makePDFObjects(RenderingContext rc)
		{
			this._unwrittenObjects.AddRange(_pageTree.makePDFObjects(rc));
			// Bookmarks are turned into outline entries before the page-mode switch, so
			// hasOutlines in the default case sees them.
			generateFOOutlineEntries();

			//we generate the pdf mode from the logical document
			
			switch (rc.getDocument().getPageMode())
			{
				case ePageMode.fullscreen:
				{
					addEntry(Names.PAGE_MODE, Names.FULLSCREEN);
					break;
				}
				case ePageMode.outlines:
				{
					addEntry(Names.PAGE_MODE, Names.USEOUTLINES);
					break;
				}
				case ePageMode.thumbs:
				{
					addEntry(Names.PAGE_MODE, Names.USETHUMBS);
					break;
				}
				// With no explicit mode, or an unrecognised one, the viewer opens with outlines
				// shown whenever bookmarks exist.
				case ePageMode.none:
				default:
				{
					if (this.hasOutlines())
					{
						addEntry(Names.PAGE_MODE, Names.USEOUTLINES);
					}
					else
					{
						addEntry(Names.PAGE_MODE, Names.USENONE);
					}
					break;
				}
			}

			String		baseURI	= _rc.getDocument().getPDFBaseURL();
			// A base URI is written only when it is non-empty, as its own numbered dictionary that
			// the /URI entry references.
			if (baseURI != null && baseURI.Length > 0)
			{
				PDFDictionary	d = new PDFDictionary();
				d.setNumberIfZero(rc);
				d.addEntry(Names.BASE, new PrimitiveString(d, baseURI));
				addEntry(Names.URI, new IndirectReference(d));
				this._unwrittenObjects.Add(new RenderedObject(rc, d));
			}

			// Deferred lines come before deferred hyperlinks, because those annotations wait for
			// the deferred lines.
			generateDeferredObjects(rc);
			generateDeferredHyperlinks(rc);

			// The Names dictionary and its Dests name tree exist only if at least one named
			// destination was added.
			if (_destsDictionary != null)
			{
				PDFDictionary	namedDestinations  = new PDFDictionary();
				
				namedDestinations .setNumberIfZero(rc.getObjectNumberer());

				_destsDictionary.setNumberIfZero(rc.getObjectNumberer());

				addEntry(Names.NAMES, new IndirectReference(namedDestinations));
				namedDestinations.addEntry(Names.DESTS, new IndirectReference(_destsDictionary));
				_destsDictionary.makePDFObjects(rc, this._unwrittenObjects);
				this._unwrittenObjects.Add(new RenderedObject(rc, namedDestinations));
			}

			// The catalog is queued after all of its entries (PageMode, URI, Names) have been
			// added.
			this._unwrittenObjects.Add(new RenderedObject(rc, this));

			_outlineTree.makePDFObjects(rc, _unwrittenObjects, this);

			ListHelper.addAll(_unwrittenObjects,generateFontsForXObjects(rc));
			writeFonts(rc);
		}

		public PageTree getPageTree()
		{
			return _pageTree;
		}

		public GenericList generateFontsForXObjects(RenderingContext rc)
		{
			GenericList fontsForXObjects = new GenericList();
			return fontsForXObjects;
		}

		/// <summary>
		/// Sets the render-deferred-lines flag first, then writes each deferred line with a new
		/// writer. Every writer gets the highest logical page number among all lines; for example,
		/// lines on pages 2 and 5 are both written with 5.
		/// </summary>
		public void generateDeferredObjects(RenderingContext rc)
		{
			rc.setRenderDeferredLines(true);

			if (_pdfDeferredLines == null)
			{
				return;
			}

			int maxLogicalPageNo = -1;

			foreach(PDFDeferredLine pdl in _pdfDeferredLines)
			{
				maxLogicalPageNo = Math.Max(maxLogicalPageNo, pdl.getLogicalPageNumber());
			}

			foreach(PDFDeferredLine pdl in _pdfDeferredLines)
			{
				DeferredLineXObjectWriter	dlp = new DeferredLineXObjectWriter();
				int				maxPageNo = maxLogicalPageNo;
				dlp.write(rc, maxPageNo, pdl);
			}
		}

		/// <summary>
		/// The map is created lazily, and re-adding the same font instance just overwrites its own
		/// entry.
		/// </summary>
		public void addFont(IFont font)
		{
			if (_fontsInDocument == null)
			{
				_fontsInDocument = new GenericMap();
			}
			_fontsInDocument[font] = font;
		}

		// NAMED DESTINATION needs to take into account what the PDF object number for the page we're talking about is.
		public void	addNamedDestination(string name, PDFPage page, float x, float y)
		{
			addNamedDestination(name, page.getNumber(), x, y);
		}

		/// <summary>
		/// An unknown page number logs a severe message and returns 0 instead of throwing.
		/// </summary>
		public int getPDFObjectNumberForLogicalPage(int pageNumber)
		{
			if (!_logicalPageToObjectMap.Contains(pageNumber))
			{
				Logger.getLogger().severe("no page object found for logical page number " + pageNumber);
				return 0;
			}
			
			int		i = _logicalPageToObjectMap.getInt(pageNumber);
			return i;
		}

		/// <summary>
		/// The call is silently ignored when the logical page has not yet been added through
		/// addPage.
		/// </summary>
		public void	addNamedDestinationToSpecifiedPage(string name, int pageNumber, float x, float y)
		{
			if (_logicalPageToObjectMap.Contains(pageNumber))
			{
				int		i = _logicalPageToObjectMap.getInt(pageNumber);
				addNamedDestination(name, i, x, y);
			}
		}

		/// <summary>
		/// A null name is ignored. When UserAgentDefaults.LinkToFirstPageOfIDBlockNotLast is set, the first
		/// destination with a non-zero location wins and later ones for the same name are skipped.
		/// </summary>
		public void	addNamedDestination(string name, int pageObjectNumber, float x, float y)
		{
			if (name == null)
			{
				return;
			}
			if (_destsDictionary == null)
			{
				_destsDictionary = new PDFNameTree(_rc.getDocument());
			}

			if (UserAgentDefaults.LinkToFirstPageOfIDBlockNotLast && entryExistsForNameAndHasNonZeroLocation(name))
			{
				return;
			}

			// Builds the explicit destination array [pageRef /XYZ x y+50 null]. In PDF, a null
			// zoom leaves the viewer's zoom unchanged.
			PrimitiveArrayExpandable pae = new PrimitiveArrayExpandable();
			
			pae.add(new NonZeroIndirectReference(pageObjectNumber));
			pae.add(Names.XYZ);
			pae.add(new PrimitiveInteger(x));
			pae.add(new PrimitiveInteger(y + 50 )); // hack to fix different places in renderers.
			pae.add(PrimitiveNull.Instance);
			
			_destsDictionary.addEntry(name, pae);

			// Only positions with both x and y non-zero block later entries, so a destination
			// recorded at x or y equal to 0 can still be replaced by a later one for the same
			// name.
			if (UserAgentDefaults.LinkToFirstPageOfIDBlockNotLast && x != 0 && y != 0)
			{
				if (_existingDestinations == null)
				{
					_existingDestinations = new GenericMap();
				}
				_existingDestinations.Add(name, name);
			}
		}

		public bool entryExistsForNameAndHasNonZeroLocation(string name)
		{
			if (_existingDestinations == null)
			{
				return false;
			}
			return _existingDestinations.Contains(name);
		}

		public PDFDocumentBase getDocument()
		{
			return _rc.getDocument();
		}

		public void setTOCLocation()
		{
			_pageTree.setTOCLocation(_rc);
		}

		/// <summary>
		/// Returns without doing anything when there is no document or the bookmark list is empty.
		/// </summary>
		private void generateFOOutlineEntries()
		{
			InternalFODocument 	doc = (InternalFODocument)_rc.getDocument();
			if (doc == null)
			{
				return;
			}
			GenericList 		bookmarks = doc.getBookmarks();
			
			if (bookmarks == null || bookmarks.size() == 0)
			{
				return;
			}
			
			GenericList		bookmarkStack = new GenericList();

			addBookmarks(bookmarkStack, bookmarks);
		}
		/// <summary>
		/// Walks the bookmarks depth-first. The stack holds the 1-based index path to the current
		/// bookmark; for example, the second child of the third top-level bookmark is added with
		/// stack [3, 2]. Each index is pushed before the entry and its children are handled, and
		/// popped afterwards. Defaults are black, not bold, not italic, and closed.
		/// </summary>
		private void addBookmarks(GenericList stack, GenericList bookmarks)
		{
			int		idx = 1;
			
			foreach(Bookmark b in bookmarks)
			{
				stack.Add(idx);

				string	text 	= b.get(Property.CAPTION).getString(b);
                string  dest    = b.get(Property.DESTINATION).getString(b);

                bool  bold = false;
				bool  italic = false;
				string color = "black";
				bool open = false;

				if(b.hasProperty(Property.COLOR))
				{
					color = b.get(Property.COLOR).getString(b);
				}

				if(b.hasProperty(Property.FONT_WEIGHT))
				{
					string s = b.get(Property.FONT_WEIGHT).getString(b);
					if ("bold".Equals(s))
					{
						bold = true;
					}
				}
				
				if(b.hasProperty(Property.FONT_STYLE))
				{
					string s = b.get(Property.FONT_STYLE).getString(b);
					if ("italic".Equals(s))
					{
						italic = true;
					}
				}

				// The open flag comes from the boolean value of the EXTERNAL_DESTINATION property.
				if(b.hasProperty(Property.EXTERNAL_DESTINATION) && b.get(Property.EXTERNAL_DESTINATION).getBool())
				{
					open = true;
				}

				_outlineTree.addOutlineEntry(stack, dest, text, open, color, bold, italic); 
								
				addBookmarks(stack, b.getChildren());
				
				stack.RemoveAt(stack.Count - 1);
				
				idx++;
			}
		}

		/// <summary>
		/// Takes a fresh object number, builds the alpha state with it and queues the state in the
		/// math objects.
		/// </summary>
		public NamedGState	createNewGState(RenderingContext rc, ResourceUsage resources, int alphaValue, bool stroking)
		{
			int			objnum = rc.getNext();

			GStateForSettingAlpha	gs = new GStateForSettingAlpha(objnum, alphaValue, stroking);
			gs.setNumber(objnum);
			addObjectForLaterRendering(gs);
			return gs;
		}

		/// <summary>
		/// Builds one linear exponential interpolation function (exponent 1) for each pair of
		/// neighbouring colours, stitches them using bounds, and wraps the result in a shading and
		/// a pattern. Both are registered in resources. For example, 3 colours give 2 functions.
		/// With fewer than two colours the stitching function gets an empty list.
		/// </summary>
		public ComplexPattern createNewGradient(ResourceUsage resources, bool radial, GenericList colors, GenericList bounds, GenericList coords)
		{
			AbstractShadingPattern	shader;
			AbstractFunction		function;
			AbstractFunction		last;
			GenericList				rend;
			GenericList				next;
			double					exp = 1.0;

			int					i;
			int					max = colors.size() - 1;

			GenericList			funcs = new GenericList();

			for(i = 0; i < max; i++)
			{
				FOColour	rendColor 	= (FOColour)colors.getAt(i);
				FOColour	nextColor 	= (FOColour)colors.getAt(i + 1);

				rend 	= PDFColorFactory.getColorVector(_rc, rendColor);
				next 	= PDFColorFactory.getColorVector(_rc, nextColor);

				last = new ExponentialInterpolationFunction(null, null, rend, next, exp);
				
				addObjectForLaterRendering(last);

				funcs.Add(last);
			}

			function = new StitchingFunction(null, null, funcs, bounds, null);
			addObjectForLaterRendering(function);

			if (radial)
			{
				if (coords.size() == 6)
				{
					shader = new RadialShadingPattern(null, null, false, coords, null, function, null);
				}
				else
				{
					// With other than six coordinates, the first three are read as x, y and r,
					// giving [x y r x y 0]: the outer circle and then a zero-radius circle at the
					// same centre.
					GenericList	rendCoords = new GenericList();

					//PDF radial shaders need coords that go from one focus to the next
					//NOTE: we only support the simplest version of focal points - the center 
					//of the emanation circle is always 0.  This may change in the future, 
					//but the extra 0 isn't there now.
					rendCoords.push_back(coords.getAt(0));
					rendCoords.push_back(coords.getAt(1));
					rendCoords.push_back(coords.getAt(2));
					rendCoords.push_back(coords.getAt(0));
					rendCoords.push_back(coords.getAt(1));
					rendCoords.push_back(0f);
					shader = new RadialShadingPattern(null, null, false, rendCoords, null, function, null);
				}
			}
			else
			{
				//we don't need to add the function here, because shaders automatically add their own functions for rendering
				shader = new AxialShadingPattern(null, null, false, coords, null, function, null);
				if (shader != null)
				{
					// Only the axial shading gets the document colour space here.
					shader.setColorSpace(_rc.getDocumentColorSpace());
				}
			}

			this.addObjectForLaterRendering(shader);
			resources.add("Shading", shader);

			ComplexPattern	p = new SmoothShadingPattern(shader, null, null, null);
			resources.add("Pattern", p);
			this.addObjectForLaterRendering(p);
			return p;
		}

		/// <summary>
		/// Null is ignored; otherwise the object is numbered if it has no number yet, then kept for
		/// later writing.
		/// </summary>
		private void addObjectForLaterRendering(PDFObject obj)
		{
			if (obj != null)
			{
				obj.setNumberIfZero(_rc);
				_mathObjects.Add(obj);
			}
		}

		public GenericList getMathObjects()
		{
			return _mathObjects;
		}

		/// <summary>
		/// The annotation's source words are disconnected from their parent pages before it is
		/// queued.
		/// </summary>
		public void addAnnotationForWritingAfterDeferredLines(Annotation a)
		{
			if (_annotationsForWritingAfterDeferredLines == null)
			{
				_annotationsForWritingAfterDeferredLines = new GenericList();
			}

			a.disconnectSourceWordsFromParentPages();

			_annotationsForWritingAfterDeferredLines.push_back(a);
		}


		/// <summary>
		/// Each queued annotation appends its own PDF objects to the unwritten list.
		/// </summary>
		private void generateDeferredHyperlinks(RenderingContext rc)
		{
			if (_annotationsForWritingAfterDeferredLines == null)
			{
				return;
			}

			foreach(Annotation a in _annotationsForWritingAfterDeferredLines)
			{
				a.makePDFObjects(rc, _unwrittenObjects);
			}
		}


	}
}
