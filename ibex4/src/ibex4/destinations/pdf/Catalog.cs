/*
 * Builds and writes the PDF document catalog and the objects hanging off it: the page tree,
 * outlines, names tree, viewer preferences, open action, PDF/A metadata, embedded files, fonts and
 * the default ICC colour space. Pages are registered through addPage, which maps logical and
 * physical page numbers to PDF object numbers and flushes finished objects as the layout runs.
 * Content whose final text is known only at the end arrives through addDeferredLine; past a fixed
 * count it is spilled to a swap file and read back in the same order. makePDFObjects runs once at
 * the end, queuing every remaining object on _unwrittenObjects, and writeUnwrittenObjects emits
 * queued objects and records their byte offsets.
 */
namespace ibex4.destinations.pdf
{
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.utils.metadata;
using ibex4.config;
using ibex4.constants;
using ibex4.color;
using ibex4.imageloaders;
using ibex4.logical;
using ibex4.io;
using ibex4.renderer;
using ibex4.destinations.pdf.fonts;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.maths.patterns;
using ibex4.destinations.pdf.maths.shading;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.writers;
using ibex4.xml;
class Catalog : PDFDictionary
{
  /// <summary>
  /// Property maps shared by CacheHelper when lines are written to and read back from the swap
  /// file; the same list must be used for both directions.
  /// </summary>
  private GenericList _saved_property_maps = new GenericList();
  /// <summary>
  /// Keyed by logical page number, holds the object number of that page's PDF page object; filled
  /// by addPage and read when a destination targets a page number.
  /// </summary>
  private GenericMap _logical_page_number_to_object_number_map = new GenericMap();
  private GenericMap _physicalPageNumberToLogical = new GenericMap();
  /// <summary>
  /// Once this many deferred lines are held in memory, the next addDeferredLine opens the swap
  /// file, unless custom numbers are in use.
  /// </summary>
  private const int MAX_DEFERRED_LINES_IN_MEMORY = 110;
  private PDFDictionary _viewer_preferences_dict;
  /// <summary>
  /// Names whose destination was stored with a non-zero location or from a root source; only kept
  /// when UserAgentDefaults.LinkToFirstPageOfIDBlockNotLast is set, and used to ignore later
  /// destinations with the same name.
  /// </summary>
  private GenericMap _existingDestinations;
  private GenericList _mathObjects = new GenericList();
  private GenericList _deferred_lines = new GenericList();
  /// <summary>
  /// Annotations that must be turned into objects only after the deferred lines have been written;
  /// created on first use, so null means none were added.
  /// </summary>
  private GenericList _annotations_for_writing_after_deferred_lines;
  private String _deferredFileName;
  private bool _deferred_lines_swap_file_in_use;
  private CachingStream _deferred_lines_swap_file = new CachingStream();
  /// <summary>
  /// Cleared after a failure to create the swap file, so later calls do not try again and keep
  /// every line in memory.
  /// </summary>
  private bool _deferredFileAccessible = true;
  private PDFNameTree _named_destinations_dictionary;
  private PDFDictionary _embedded_file_dictionary;
  /// <summary>
  /// Objects waiting to be written to the output; makePDFObjects and the generate methods append to
  /// it, writeUnwrittenObjects drains it at end of file.
  /// </summary>
  private GenericList _unwrittenObjects = new GenericList();
  private GenericList _written_objects = new GenericList();
  /// <summary>
  /// Keyed and valued by the font object itself; null until the first addFont call.
  /// </summary>
  private GenericMap _fontsInDocument;
  private PageTree _pageTree;
  private OutlineTree _outlineTree;
  private Metadata _metadata;
  private PDFDictionary _markinfo;
  private RenderingContext _rc;
  private PDFArrayExpandable _default_icc_colorspace;
  private PDFICCProfileStream _default_icc_profile_stream;

  /// <summary>
  /// Takes the catalog's own object number first and the page tree's number next from the rendering
  /// context, then numbers the default ICC array and profile stream so their numbers exist before
  /// setupDefaultICCColorSpace fills them.
  /// </summary>
  public Catalog(RenderingContext rc)
  {
    _rc = rc;
    setNumber(rc.getNext());
    _pageTree = new PageTree(_rc.getNext());
    _outlineTree = new OutlineTree(_rc);
    addEntry(Names.TYPE, Names.CATALOG);
    addEntry(Names.NAME_PAGES, new IndirectReference(_pageTree));
    addEntry(Names.OUTLINES, new IndirectReference(_outlineTree));
    _default_icc_colorspace = new PDFArrayExpandable();
    _default_icc_colorspace.setNumberIfZero(rc);
    _default_icc_profile_stream = new PDFICCProfileStream();
    _default_icc_profile_stream.setNumberIfZero(rc);
  }

  public PDFObject getDefaultICCColorSpace()
  {
    return _default_icc_colorspace;
  }

  public PDFObject getDefaultColorSpaceStream()
  {
    return _default_icc_profile_stream;
  }

  /// <summary>
  /// Prepares each registered font for output and queues its rendered objects: composite fonts are
  /// subset using the context's object numberer and Type1 fonts are marked as not subset. Fonts
  /// sharing a unique name are detected with a name to object number map; the first number seen is
  /// kept and a warning names both numbers, but every font is still rendered and queued.
  /// </summary>
  private void writeFonts(RenderingContext rc)
  {
    if (_fontsInDocument == null)
      {
	return;
      }
    GenericMap hm = new GenericMap();
    foreach (DictionaryEntry hme in _fontsInDocument)
      {
	IPhysicalFont font = (IPhysicalFont) hme.Value;
	if (font is CompositeFont)
	  {
	    CompositeFont cf = (CompositeFont) font;
	    cf.subset(rc.getObjectNumberer());
	  }
	else
	  {
	    if (font is Type1Font)
	      {
		Type1Font f1 = (Type1Font) font;
		f1.nosubset();
	      }
	  }
	Object o = hm[font.getUniqueName()];
	if (o != null)
	  {
	    int num = IntHelper.intFromObject(o);
	    Logger.getLogger().warning("font " + font.getUniqueName()
	      + " is duplicated, with object numbers " + font.getNumber()
	      + " and " + num);
	  }
	else
	  {
	    hm[font.getUniqueName()] = font.getNumber();
	  }
	_unwrittenObjects.add_range(font.render(rc));
      }
  }

  /// <summary>
  /// True when at least one outline entry was added; makePDFObjects uses this to choose the default
  /// page mode.
  /// </summary>
  public bool getHasOutlines()
  {
    return !_outlineTree.isEmpty();
  }

  public void changeToTOCMode()
  {
    _pageTree.changeToTOCMode(_rc);
  }

  /// <summary>
  /// Creates the PDF page for a laid-out logical page, records both page-number maps, adds the page
  /// to the tree and then asks the context to flush whatever objects are now ready. For example, a
  /// page with logical number 3 and object number 42 makes getPDFObjectNumberForLogicalPage(3)
  /// return 42.
  /// </summary>
  public void addPage(RenderingContext rc, LogicalPage logical_page)
  {
    PDFPage page = new PDFPage(logical_page, rc);
    page.setNumberIfZero(rc);
    _logical_page_number_to_object_number_map[logical_page.
      getPageNumberLogical()] = page.getNumber();
    _physicalPageNumberToLogical[logical_page.getPageNumberPhysical()] =
      logical_page.getPageNumberLogical();
    _pageTree.addPage(rc, page);
    rc.writeUnwrittenObjects();
  }

  public GenericList getUnwrittenObjects()
  {
    return _unwrittenObjects;
  }

  public GenericList getWrittenObjects()
  {
     return _written_objects;
  }

  /// <summary>
  /// Moves pages the page tree has not yet rendered onto the unwritten list, so they are written by
  /// the next flush without finishing the document.
  /// </summary>
  public void makeSomePDFObjects(RenderingContext rc)
  {
    GenericList unrendered = _pageTree.getAndClearUnrenderedPages();
    _unwrittenObjects.add_range(unrendered);
  }

  /// <summary>
  /// Final assembly, called once after layout. The order matters: deferred lines are written before
  /// deferred hyperlinks, the names dictionary is built after both destinations and embedded files
  /// exist, the catalog itself is queued after all of its entries are added, and fonts are prepared
  /// and queued last. generateEmbeddedFiles must already have run for an EmbeddedFiles entry to
  /// appear.
  /// </summary>
  public void makePDFObjects(RenderingContext rc)
  {
    _unwrittenObjects.add_range(_pageTree.makePDFObjects(rc));
    generateFOOutlineEntries(rc);
    switch (rc.getDocument().getPageMode())
      {
      case ePageMode.fullscreen:
        addEntry(Names.PAGE_MODE, Names.FULLSCREEN);
        break;
      case ePageMode.outlines:
        addEntry(Names.PAGE_MODE, Names.USEOUTLINES);
        break;
      case ePageMode.thumbs:
        addEntry(Names.PAGE_MODE, Names.USETHUMBS);
        break;
      case ePageMode.none:
      // With no page mode chosen, the outline panel is opened only if the document actually has
      // outline entries.
      default:
        if (getHasOutlines())
          {
            addEntry(Names.PAGE_MODE, Names.USEOUTLINES);
          }
        else
          {
            addEntry(Names.PAGE_MODE, Names.USENONE);
          }
	break;
      }
    String base_url = _rc.getDocument().getPDFBaseURL();
    // A base URL produces a separate URI dictionary holding Base, referenced indirectly from the
    // catalog; an empty string is treated the same as null.
    if (base_url != null && base_url.Length > 0)
      {
	PDFDictionary url_dict = new PDFDictionary();
	url_dict.setNumberIfZero(rc);
	url_dict.addEntry(Names.BASE, new PrimitiveString(url_dict,
	  base_url));
	addEntry(Names.URI, new IndirectReference(url_dict));
	_unwrittenObjects.push_back(new RenderedObject(rc, url_dict));
      }
    _viewer_preferences_dict = new PDFDictionary();
    _viewer_preferences_dict.setNumberIfZero(rc);
    ViewerPreferencesNode viewer_preferences_node = rc.
      getViewerPreferencesNode();
    // Each viewer preference property whose specified value is exactly the string "true" adds the
    // matching flag; any other value, including "True", leaves the entry out, so the dictionary
    // may be empty but is always referenced and written.
    if (viewer_preferences_node != null)
      {
	if ("true".Equals(viewer_preferences_node.
	  get(324).getSpecifiedWithUnits()))
	  {
	    _viewer_preferences_dict.addEntry(Names.HIDE_TOOLBAR,
	      PrimitiveBoolean.True);
	  }
	if ("true".Equals(viewer_preferences_node.
	  get(325).getSpecifiedWithUnits()))
	  {
	    _viewer_preferences_dict.addEntry(Names.HIDE_MENUBAR,
	      PrimitiveBoolean.True);
	  }
	if ("true".Equals(viewer_preferences_node.
	    get(326).getSpecifiedWithUnits()))
	    {
	    _viewer_preferences_dict.addEntry(Names.HIDE_WINDOW_UI,
	      PrimitiveBoolean.True);
	  }
	if ("true".Equals(viewer_preferences_node.
         get(327).getSpecifiedWithUnits()))
	    {
	    _viewer_preferences_dict.addEntry(Names.FIT_WINDOW, 
	      PrimitiveBoolean.True);
	  }
	if ("true".Equals(viewer_preferences_node.
          get(328).getSpecifiedWithUnits()))
	    {
	    _viewer_preferences_dict.addEntry(Names.CENTER_WINDOW,
	      PrimitiveBoolean.True);
	  }
	if ("true".Equals(viewer_preferences_node.
	  get(329).getSpecifiedWithUnits()))
	  {
	    _viewer_preferences_dict.addEntry(Names.DISPLAY_DOC_TITLE,
	      PrimitiveBoolean.True);
	  }
      }
    addEntry(Names.VIEWER_PREFERENCES,
      new IndirectReference(_viewer_preferences_dict));
    _unwrittenObjects.push_back(new RenderedObject(rc, _viewer_preferences_dict));
    generateDeferredObjects(rc);
    generateDeferredHyperlinks(rc);
    PDFDictionary names_dict = null;
    // The Names dictionary is created only when there are named destinations or embedded files;
    // its Dests entry also makes the name tree queue its own objects.
    if (_named_destinations_dictionary != null
      || _embedded_file_dictionary != null)
      {
	names_dict = new PDFDictionary();
	names_dict.setNumberIfZero(rc.getObjectNumberer());
	addEntry(Names.NAMES, new IndirectReference(names_dict));
      }
    if (names_dict != null)
      {
	if (_named_destinations_dictionary != null)
	  {
	    names_dict.addEntry(Names.DESTS, new IndirectReference(
	      _named_destinations_dictionary));
	    _named_destinations_dictionary.makePDFObjects(rc,
	      _unwrittenObjects);
	  }
	if (_embedded_file_dictionary != null)
	  {
	    names_dict.addEntry(Names.EMBEDDEDFILES, new IndirectReference(
	      _embedded_file_dictionary));
	  }
	_unwrittenObjects.push_back(new RenderedObject(rc, names_dict));
      }
    generateOpenActionObject(rc);
    DocumentBase doc = rc.getDocument();
    // In PDF/A mode the catalog gains Metadata, MarkInfo and a StructTreeRoot; MarkInfo is added
    // only when metadata exists, and generateMetadata creates both.
    if (rc.getCreatingPDFAFile() == true)
      {
	generateMetadata();
	if (_metadata != null)
	  {
	    _metadata.makePDFObjects(rc, _unwrittenObjects);
	    addEntry(Names.METADATA, new IndirectReference(_metadata));
	    if (_markinfo != null)
	      {
		_unwrittenObjects.add_range(_markinfo.getRenderedObjects(rc));
		addEntry(Names.MARKINFO, new IndirectReference(_markinfo));
	      }
	  }
        StructTreeRoot structtreeroot = new StructTreeRoot(rc.getNext(), 
	  false);
	structtreeroot.addEntry(Names.TYPE, Names.STRUCTREEROOT);
	addEntry(Names.STRUCTREEROOT, new IndirectReference(structtreeroot));
	structtreeroot.makePDFObjects(rc, _unwrittenObjects);
      }
    // The catalog is queued only here, after every entry above has been added to it.
    _unwrittenObjects.push_back(new RenderedObject(rc, this));
    _unwrittenObjects.push_back(new RenderedObject(rc, _default_icc_colorspace));
    _unwrittenObjects.push_back(new RenderedObject(rc, _default_icc_profile_stream));
    if (_outlineTree != null)
    {
      _outlineTree.makePDFObjects(rc, _unwrittenObjects);
    }
    ListHelper.addAll(_unwrittenObjects, generateFontsForXObjects(rc));
    writeFonts(rc);
  }

  public PageTree getPageTree()
  {
    return _pageTree;
  }

  public GenericList generateFontsForXObjects(RenderingContext rc)
  {
    GenericList creator_array = new GenericList();
    return creator_array;
  }

  /// <summary>
  /// Writes every deferred line as an XObject now that final values are known. If the swap file was
  /// used, its output side is closed and reopened for reading, and each line whose FOLine was
  /// cleared is read back in list order, relying on lines having been cached in the same order they
  /// were added. Lines that could not be cached still hold their FOLine and are not read. Each
  /// line's transform is pushed around its write and its FOLine is released afterwards.
  /// </summary>
  public void generateDeferredObjects(RenderingContext rc)
  {
    if (GenericList.empty(_deferred_lines))
      {
	return;
      }
    rc.setRenderDeferredLines(true);
    if (_deferred_lines_swap_file_in_use)
      {
	_deferred_lines_swap_file.CloseOutputStream();
	_deferred_lines_swap_file.OpenInputStream();
      }
    AreaStack area_stack = new AreaStack();
    TransformationStack ctmstack = new TransformationStack();
    ctmstack.pushIdentity(null);
    DeferredLineXObjectWriter deferred_line_xobject_writer = new 
      DeferredLineXObjectWriter();
    PDFDeferredLine deferred_line;
    // When custom numbers are in use, addDeferredLine never opens the swap file, so the else
    // branch below expects every line still in memory.
    if ((_deferred_lines_swap_file_in_use) || 
      (rc.getCustomNumbersUsed() == false))
    {
      foreach (PDFDeferredLine foreach_deferred_line in _deferred_lines)
        {
	  deferred_line = foreach_deferred_line;
	  if (_deferred_lines_swap_file_in_use
	    && deferred_line.getLine() == null)
	    {
	      // The zero transform is only a holder; readFOLine fills it with the stored transform,
	      // which then travels with the line.
	      Transform scratch_transform = new Transform(0f, 0f, 0f, 0f,
		0f, 0f);
	      FOLine folinestored = CacheHelper.readFOLine(rc,
		_deferred_lines_swap_file, _saved_property_maps,
		scratch_transform);
	      scratch_transform.transformed_object = folinestored;
	      deferred_line.setLine(folinestored).setTransform(
		scratch_transform);
	    }
	  ctmstack.push(deferred_line.getTransform());
	  bool getLineFromDeferredLine = true;
	  deferred_line_xobject_writer.write(rc, area_stack, ctmstack, 
	    deferred_line, getLineFromDeferredLine);
	  ctmstack.pop();
	  deferred_line.clearLine();
	}
    }
  else
    {
      // Every current-value citation across all lines is updated before any max-value citation,
      // and all updates finish before any line is written, so a line never shows a value computed
      // from partly updated content.
      foreach (PDFDeferredLine deferred_line2 in _deferred_lines)
      {
	FOLine fol0 = deferred_line2.getLine();
	foreach (InlineLevelNode iln in fol0)
	  {
	    if (iln is FOCustomPageNumberCitation_InsertCurrentValue)
	      {
		iln.setParent(fol0);
		FOCustomPageNumberCitation_InsertCurrentValue iln1 =
		  (FOCustomPageNumberCitation_InsertCurrentValue)iln;
		iln1.setHasDynamicContent(true);
		iln1.updateDynamicContent(rc);
	      }
	  }
      }
      foreach (PDFDeferredLine deferred_line2 in _deferred_lines)
	{
	  FOLine fol2 = deferred_line2.getLine();
	  foreach (InlineLevelNode iln2 in fol2)
	    {
	      if (iln2 is FOCustomPageNumberCitation_InsertMaxValue)
		{
		  FOCustomPageNumberCitation_InsertMaxValue fcpn2 =
		    (FOCustomPageNumberCitation_InsertMaxValue)iln2;
		  iln2.setParent(fol2);
		  fcpn2.setHasDynamicContent(true);
		  fcpn2.updateDynamicContent(rc);
		}
	    }
	}
      foreach (PDFDeferredLine deferred_line2 in _deferred_lines)
	{
	  ctmstack.push(deferred_line2.getTransform());
	  bool getLineFromDeferredLine = true;
	  deferred_line_xobject_writer.write(rc,area_stack, ctmstack,
	    deferred_line2, getLineFromDeferredLine);
	  ctmstack.pop();
	  deferred_line2.clearLine();
	}
    }
  }

  /// <summary>
  /// Registers a font once per object; two distinct objects with the same unique name are both kept
  /// here and reported later by writeFonts.
  /// </summary>
  public void addFont(IPhysicalFont font)
  {
    if (_fontsInDocument == null)
      {
	_fontsInDocument = new GenericMap();
      }
    if (!_fontsInDocument.ContainsKey(font))
      {
	_fontsInDocument[font] = font;
      }
  }

  public void addNamedDestination(String name, PDFPage page, float x, float y,
    bool source_is_root)
  {
    addNamedDestination(name, page.getNumber(), x, y, source_is_root);
  }

  /// <summary>
  /// Returns 0 and logs a severe message when the logical page has not been added yet, so callers
  /// must treat 0 as missing.
  /// </summary>
  public int getPDFObjectNumberForLogicalPage(int pageNumber)
  {
    if (!_logical_page_number_to_object_number_map.Contains(pageNumber))
      {
         Logger.getLogger().severe("no page object found for logical page number "
		+ pageNumber);
	 return 0;
      }
    int return_object_number = 0;
    return_object_number = _logical_page_number_to_object_number_map.
      getInt(pageNumber);
    return return_object_number;
  }

  /// <summary>
  /// Silently does nothing when the page number has no page object, unlike
  /// getPDFObjectNumberForLogicalPage which logs.
  /// </summary>
  public void addNamedDestinationToSpecifiedPage(String name,
    int pageNumber, float x, float y)
  {
    if (_logical_page_number_to_object_number_map.Contains(pageNumber))
      {
	int objectNumber = _logical_page_number_to_object_number_map.
	  getInt(pageNumber);
	addNamedDestination(name, objectNumber, x, y, false);
      }
  }

  /// <summary>
  /// Adds an XYZ destination to the named destination tree, which is created on first use; a null
  /// name is ignored. The array is [page reference, XYZ, x, y + 50, null], so x = 72 and y = 700
  /// gives top 750, and the null zoom keeps the viewer's current zoom.
  /// </summary>
  public void addNamedDestination(String name, int pageObjectNumber, float x, 
    float y, bool source_is_root)
  {
    if (name == null)
      {
	return;
      }
    if (_named_destinations_dictionary == null)
      {
	_named_destinations_dictionary = new PDFNameTree(_rc.getDocument());
      }
    // With the first-page option on, a name already recorded with a real location keeps its first
    // destination; this early return also keeps the Add below from seeing a name twice.
    if (UserAgentDefaults.LinkToFirstPageOfIDBlockNotLast
      && entryExistsForNameAndHasNonZeroLocation(name))
    {
      // we don't want this one
      return;
    }
    PrimitiveArrayExpandable destination = new PrimitiveArrayExpandable();
    destination.add(new NonZeroIndirectReference(pageObjectNumber));
    destination.add(Names.XYZ);
    destination.add(new PrimitiveInteger(x));
    destination.add(new PrimitiveInteger(y + 50f));
    destination.add(PrimitiveNull.Instance);
    _named_destinations_dictionary.addEntry(name, destination);
    if (UserAgentDefaults.LinkToFirstPageOfIDBlockNotLast)
    {
      // Parsed as (x and y both non-zero) or source_is_root: a destination at x = 0 or y = 0 is
      // not recorded unless it comes from the root, so a later one with the same name still
      // replaces it.
      if (x != 0f && y != 0f || source_is_root)
	{
	  if (_existingDestinations == null)
	    {
	      _existingDestinations = new GenericMap();
	    }
	  _existingDestinations.Add(name, name);
	}
    }
  }

  public bool entryExistsForNameAndHasNonZeroLocation(String name)
  {
    if (_existingDestinations == null)
      {
	return false;
      }
    return _existingDestinations.Contains(name);
  }

  public DocumentBase getDocument()
  {
    return _rc.getDocument();
  }

  public void setTOCLocation()
  {
    _pageTree.setTOCLocation(_rc);
  }

  /// <summary>
  /// Builds outline entries from the bookmark tree, returning early when the document, bookmark
  /// tree or bookmark list is missing or empty.
  /// </summary>
  private void generateFOOutlineEntries(RenderingContext rc)
  {
    FODocument_Implementation fo_doc = (FODocument_Implementation) _rc.
      getDocument();
    if (fo_doc == null)
      {
        return;
      }
    FOBookmarkTree folevel = rc.getBookmarkTree();
    if (folevel == null)
      {
        return;
      }
    GenericList bookmarks = folevel.getBookmarks();
    if (GenericList.empty(bookmarks))
      {
        return;
      }
    GenericList stack = new GenericList();
    addBookmarks(stack, bookmarks);
  }

  /// <summary>
  /// Walks bookmarks depth first, using stack as the ordinal path of the current entry: the second
  /// child of the third top-level bookmark is added with stack [3, 2]. Bookmarks with no internal
  /// destination are only logged, including those with just an external one, and those with no
  /// title are also skipped. Colour defaults to black, and only the exact values "bold", "italic"
  /// and "show" change weight, style and initial open state.
  /// </summary>
  private void addBookmarks(GenericList stack, GenericList bookmarks)
  {
    int ord = 1;
    foreach (object o in bookmarks)
      {
	FOBookmark fo_bm = (FOBookmark) o;

	String dest_id = fo_bm.get(154).getString(fo_bm);
	String destURI = fo_bm.get(153).getString(fo_bm);
        if (StringHelper.empty(dest_id) && StringHelper.empty(destURI))
	  {
	    Logger.getLogger().warning("bookmark at "
	      + fo_bm.getXMLLocationLine() + ","
	      + fo_bm.getXMLLocationPos()
	      + " has no internal-destination attribute");
	  }
	else
	  {
	    if (StringHelper.empty(dest_id) && !StringHelper.empty(destURI))
	      {
		Logger.getLogger().warning("bookmark at "
		  + fo_bm.getXMLLocationLine() + ","
		  + fo_bm.getXMLLocationPos()
		  + " - external-destination is not currently supported");
	      }
	    else
	      {
		bool bold = false;
		bool ital = false;
		String colour = "black";
		bool show_initial_state = false;
		FOBookmarkTitle fobt = fo_bm.getTitle();
		if (fobt == null)
		  {
		    Logger.getLogger().info(
		      "bookmark is missing bookmark-title element");
		  }
		else
		{
		  String title_content = fobt.extractTextFromChildElements();
		  if (fo_bm.getHasProperty(125))
		    {
		      colour = fo_bm.get(125).getString(fo_bm);
		    }
		  if (fo_bm.getHasProperty(71))
		    {
		      String fw = fo_bm.get(71).
			getString(fo_bm);
		      if ("bold".Equals(fw))
			{
			  bold = true;
			}
		    }
		  if (fo_bm.getHasProperty(69))
		    {
		      String fs = fo_bm.get(69).getString(fo_bm);
		      if ("italic".Equals(fs))
			{
			  ital = true;
			}
		    }
		  String state = fo_bm.get(157).
		    getSpecifiedWithUnits();
		  if ("show".Equals(state))
		    {
		      show_initial_state = true;
		    }
		  // Only a bookmark that is written pushes its position and advances ord, so a skipped one
		  // leaves its siblings at the same depth.
		  stack.push_back(ord);
		  _outlineTree.addOutlineEntry(stack, dest_id, title_content,
		   show_initial_state, colour, bold, ital);
		  addBookmarks(stack, fo_bm.getBookmarks());
		  stack.remove_at(stack.Count - 1);
		  ord++;
		}
	      }
	  }
      }
  }

  /// <summary>
  /// The number from the context is passed to the constructor and also set explicitly, so
  /// addObjectForLaterRendering keeps it rather than assigning another.
  /// </summary>
  public NamedExtendedGraphicsState createNewGState(RenderingContext rc,
    int alphaValue, bool stroking)
  {
    int number = rc.getNext();
    GStateForSettingAlpha obj = new GStateForSettingAlpha(number, alphaValue,
      stroking);
    obj.setNumber(number);
    addObjectForLaterRendering(obj);
    return obj;
  }
  /// <summary>
  /// Builds a radial gradient: n colours give n - 1 linear interpolation functions (exponent 1)
  /// between neighbouring colours, joined by one stitching function using bounds. For 3 colours
  /// that means 2 functions, and a stitching function over 2 functions expects 1 bound. The shading
  /// and the pattern wrapping it are added to resources, and each object is numbered and kept for
  /// later rendering. A non-zero opacity_gstate_number adds an ExtGState reference to the pattern.
  /// </summary>
  public ComplexPattern createNewRadialGradient(ResourceUsage resources,
    GenericList colors, GenericList bounds, RadialCoordinates coords,
    GenericList positions, int opacity_gstate_number)
  {
    float[] from_array = null;
    float[] to_array = null;
    double exponent = 1.0d;
    int i;
    int array_size = colors.size() - 1;
    GenericList functions = new GenericList();
    for (i = 0; i < array_size; i++)
    {
      FOColour from_colour = (FOColour) colors.getAt(i);
      FOColour to_colour = (FOColour) colors.getAt(i + 1);
      from_array = PDFColorFactory.getColorVector(_rc, from_colour);
      to_array = PDFColorFactory.getColorVector(_rc, to_colour);
      AbstractFunction fn = new ExponentialInterpolationFunction(null,
        null, from_array, to_array, exponent);
      addObjectForLaterRendering(fn);
      functions.push_back(fn);
    }
    AbstractFunction function = new StitchingFunction(null, null, functions,
      bounds, null);
    addObjectForLaterRendering(function);
    AbstractShadingPattern shading = new RadialShadingPattern(null, null,
      false, coords, null, function, null);
    addObjectForLaterRendering(shading);
    resources.add("Shading", shading);
    ComplexPattern pattern = new SmoothShadingPattern(shading, null, null,
      null);
    if (opacity_gstate_number != 0)
      {
	pattern.addEntry(Names.EXTGSTATE, new IndirectReferenceStub(
	  opacity_gstate_number));
      }
    resources.add("Pattern", pattern);
    addObjectForLaterRendering(pattern);
    return pattern;
  }

  /// <summary>
  /// Same function chain as the radial gradient, but with an axial shading that also takes the
  /// document colour space.
  /// </summary>
  public ComplexPattern createNewLinearGradient(ResourceUsage resources,
    GenericList colors, GenericList bounds, AxialCoordinates coords,
    GenericList positions, int opacity_gstate_number)
  {
    float[] from_array = null;
    float[] to_array = null;
    double exponent = 1.0d;
    int i;
    int array_size = colors.size() - 1;
    GenericList functions = new GenericList();
    for (i = 0; i < array_size; i++)
    {
      FOColour from_colour = (FOColour) colors.getAt(i);
      FOColour to_colour = (FOColour) colors.getAt(i + 1);
      from_array = PDFColorFactory.getColorVector(_rc, from_colour);
      to_array = PDFColorFactory.getColorVector(_rc, to_colour);
      AbstractFunction fn = new ExponentialInterpolationFunction(null,
        null, from_array, to_array, exponent);
      addObjectForLaterRendering(fn);
      functions.push_back(fn);
    }
    AbstractFunction function = new StitchingFunction(null, null, functions,
      bounds, null);
    addObjectForLaterRendering(function);
    float start_percentage = 0f;
    float end_percentage = 0f;
    if (!GenericList.empty(positions))
      {
	if (GenericList.size(positions) > 0)
	  {
	    start_percentage = positions.getFloat(0);
	  }
	if (GenericList.size(positions) > 1)
	  {
	    end_percentage = 1f - positions.getFloat(1);
	  }
      }
    start_percentage = 0f;
    end_percentage = 0f;
    float distance = coords.x2;
    if (Math.Abs(start_percentage) > 0.001f)
      {
        coords.x1 = coords.x1 + (distance * start_percentage);
      }
      if (Math.Abs(end_percentage) > 0.001f)
      {
        coords.x2 = coords.x2 - (distance * end_percentage);
      }
    AbstractShadingPattern shading = new AxialShadingPattern(null, null,
      false, coords, null, function, null);
    shading.setColorSpace(_rc.getDocumentColorSpace());
    addObjectForLaterRendering(shading);
    resources.add("Shading", shading);
    ComplexPattern pattern = new SmoothShadingPattern(shading, null, null,
      null);
    if (opacity_gstate_number != 0)
      {
	pattern.addEntry(Names.EXTGSTATE, new IndirectReferenceStub(
	  opacity_gstate_number));
      }
    resources.add("Pattern", pattern);
    addObjectForLaterRendering(pattern);
    return pattern;
  }

  /// <summary>
  /// Gives the object a number if it has none and keeps it on _mathObjects, which is exposed
  /// through getMathObjects rather than added to _unwrittenObjects; null is ignored.
  /// </summary>
  private void addObjectForLaterRendering(PDFObject obj)
  {
    if (obj != null)
      {
	obj.setNumberIfZero(_rc);
	_mathObjects.push_back(obj);
      }
  }

  public GenericList getMathObjects()
  {
    return _mathObjects;
  }

  public void addAnnotationForWritingAfterDeferredLines(
    Annotation annotation)
  {
    if (_annotations_for_writing_after_deferred_lines == null)
      {
	_annotations_for_writing_after_deferred_lines = new GenericList();
      }
    _annotations_for_writing_after_deferred_lines.push_back(annotation);
  }

  /// <summary>
  /// Queues the objects of annotations registered for writing after the deferred lines;
  /// makePDFObjects calls this right after generateDeferredObjects.
  /// </summary>
  private void generateDeferredHyperlinks(RenderingContext rc)
  {
    if (_annotations_for_writing_after_deferred_lines == null)
    {
      return;
    }
    foreach (Annotation annotation in _annotations_for_writing_after_deferred_lines)
    {
      annotation.makePDFObjects(rc, _unwrittenObjects);
    }
  }

  /// <summary>
  /// When the context has non-empty JavaScript, adds an OpenAction dictionary with S set to
  /// JavaScript and the code as the JS string, and queues it.
  /// </summary>
  private void generateOpenActionObject(RenderingContext rc)
  {
    JavascriptCodeBlock jscb = rc.getJavascriptCodeBlock();
    if (jscb == null || jscb.code == null || jscb.code.Length < 1)
      {
	return;
      }
    PDFDictionary open_action_dictionary = new PDFDictionary();
    open_action_dictionary.setNumberIfZero(rc.getObjectNumberer());
    addEntry(Names.OPENACTION, new IndirectReference(open_action_dictionary));
    open_action_dictionary.addEntry(Names.S, Names.JAVASCRIPT);
    StringBuilder sb = new StringBuilder();
    for (int i = 0; i < jscb.code.Length; i++)
      {
        char ch = jscb.code[i];
	if (ch == '(')
	  {
	    sb.Append("(");
	  }
	else if (ch == ')')
	  {
	    sb.Append(")");
	  }
	else
	  {
	    sb.Append(ch);
	  }
      }
    open_action_dictionary.addEntry(Names.JS, new PrimitiveString(
      open_action_dictionary, sb.ToString()));
    _unwrittenObjects.push_back(new RenderedObject(rc, open_action_dictionary));
  }

  /// <summary>
  /// Queues a deferred line, spilling to a temporary swap file once MAX_DEFERRED_LINES_IN_MEMORY
  /// lines are held. With 110 lines already queued, adding the 111th opens the file, writes and
  /// clears every cacheable line already in the list, then writes and clears the new one; later
  /// lines are written as they arrive. A failure to open the file is logged and disables spilling
  /// for the rest of the run. Lines are written in list order, which generateDeferredObjects
  /// depends on when reading them back.
  /// </summary>
  public void addDeferredLine(PDFDeferredLine deferred_line)
  {
    if (!_deferred_lines_swap_file_in_use
      && _deferredFileAccessible == true
      && _deferred_lines.size() >= MAX_DEFERRED_LINES_IN_MEMORY
      && !_rc.getCustomNumbersUsed())
      {
        _deferredFileName = _rc.getTemporaryFileManager().getFileName();
	try
	{
	  _deferred_lines_swap_file.OpenForWritingAndAssignName(
            _deferredFileName);
	  _deferred_lines_swap_file_in_use = true;
	}
	catch(Exception e)
	  {
	    _deferredFileAccessible = false;
	    Logger.getLogger().info("exception trying to create temporary file "
	      + _deferredFileName);
	    Logger.getLogger().info(e.Message);
	  }
	if (_deferred_lines_swap_file_in_use)
	  {
	    foreach (PDFDeferredLine deferred_line2 in _deferred_lines)
	      {
		FOLine fol = deferred_line2.getLine();
		if (CacheHelper.getCanBeCached(fol))
		  {
		    Transform t = deferred_line2.getTransform();
		    CacheHelper.writeFOLine(_deferred_lines_swap_file,
		      fol, t, _saved_property_maps);
		    deferred_line2.clearLine();
		  }
	      }
	  }
      }
    // The line is added to the list even when its FOLine is about to be cleared; the list entry
    // keeps its place so the line read back later matches it.
    _deferred_lines.Add(deferred_line);
    if (_deferred_lines_swap_file_in_use)
      {
	FOLine fol = deferred_line.getLine();
	if (CacheHelper.getCanBeCached(fol))
	  {
	    CacheHelper.writeFOLine(_deferred_lines_swap_file, fol,
	      deferred_line.getTransform(), _saved_property_maps);
	    deferred_line.clearLine();
	  }
      }
  }

  /// <summary>
  /// At end of file, takes a copy of every queued object and empties the queue; otherwise writes
  /// only what the page tree reports as flushable. Written objects are remembered once each,
  /// checked by a linear contains.
  /// </summary>
  public void writeUnwrittenObjects(bool endOfFile)
  {
    GenericList candidates = null;
    if (endOfFile == true)
      {
	candidates = new GenericList(_unwrittenObjects);
	_unwrittenObjects.clear();
      }
    else
      {
	candidates = _pageTree.getFlushableRenderedObjects();
      }
    if (GenericList.empty(candidates) == false)
      {
	write_rendered_objects(candidates);
	foreach (Object o in candidates)
	  {
	    if (!_written_objects.contains(o))
	      {
	        _written_objects.push_back(o);
	      }
	  }
      }
  }

  /// <summary>
  /// Unlike writeUnwrittenObjects, appends every candidate to the written list without checking for
  /// duplicates.
  /// </summary>
  public void write_rendered_objects_and_remember_them(GenericList candidates)
  {
    if (candidates == null)
      {
	return;
      }
    write_rendered_objects(candidates);
    foreach (RenderedObject ro in candidates)
      {
	_written_objects.push_back(ro);
      }
  }

  /// <summary>
  /// Records the current output offset on each object before writing it, then frees the object's
  /// content once written; an object with null or empty content gets an offset but writes no bytes.
  /// </summary>
  private void write_rendered_objects(GenericList candidates)
  {
    if (candidates == null)
      {
	return;
      }
    byte[] ba;
    foreach (RenderedObject ro in candidates)
      {
	ro.setOffset(_rc.getOffset()); // offset of start of object number
	ba = ro.getContent();
	if (ba != null && ba.Length > 0)
	  {
	    _rc.write(ba);
	    ro.free();
	  }
      }
  }

  /// <summary>
  /// Only acts if the swap file was used: all streams are closed before the file is deleted, and
  /// any exception from either step is discarded so cleanup never raises.
  /// </summary>
  public void deleteDeferredFile()
  {
    if (_deferred_lines_swap_file_in_use)
      {
        try
          {
            if (_deferred_lines_swap_file != null)
              {
	        _deferred_lines_swap_file.CloseAllStreams();
                Logger.getLogger().info("deleting temp file " + _deferredFileName);
                IOHelper.deleteFile(_deferredFileName);
	      }
          }
        catch (Exception)
          {
          }
      } 
  }

  /// <summary>
  /// Returns 0 when the physical page number was never added through addPage.
  /// </summary>
  public int getLogicalPageNumberFromPhysical(int physical_pn)
  {
    if (_physicalPageNumberToLogical.ContainsKey(physical_pn))
      {
	return _physicalPageNumberToLogical.getInt(physical_pn);
      }
    return 0;
  }

  public NamedExtendedGraphicsState createGStateToWrapImage(
    RenderingContext rc, ResourceUsage resources, int alphaValue,
    bool stroking)
  {
    int number = rc.getNext();
    GStateForSettingAlpha obj = new GStateForSettingAlpha(number, alphaValue,
      stroking);
    obj.setNumber(number);
    addObjectForLaterRendering(obj);
    return obj;
  }

  /// <summary>
  /// Fills the objects numbered in the constructor: the array becomes [ICCBased, reference to
  /// stream] and the stream gets N = 3 with the sRGB profile bytes read from an embedded resource,
  /// tried first with a namespace prefix and then without. The resource is copied in 10 KiB chunks.
  /// If neither name is found, a severe message is logged and the context's colour space numbers
  /// are not set.
  /// </summary>
  public void setupDefaultICCColorSpace(RenderingContext rc)
  {
    _default_icc_colorspace.add(Names.ICCBASED);
    _default_icc_colorspace.add(new IndirectReference(
      _default_icc_profile_stream));
    _default_icc_profile_stream.addEntry(Names.N, new PrimitiveInteger(3));
    MemoryStream baos = new MemoryStream();
    byte[] dataRead = new byte[1024 * 10];
    Assembly assembly = this.GetType().Assembly;
    Stream instream = assembly.GetManifestResourceStream(
      "xslfo.sRGB_Color_Space_Profile.icm");
    if (instream == null)
      {
	instream = assembly.GetManifestResourceStream(
	  "sRGB_Color_Space_Profile.icm");
      }
    if (instream == null)
      {
        Logger.getLogger().severe("cannot load resource sRGB_Color_Space_Profile.icm");
	return;
      }
    int numread = 0;
    while ((numread = instream.Read(dataRead, 0, dataRead.Length)) > 0)
      {
	baos.Write(dataRead, 0, numread);
      }
    instream.Close();
    byte[] profile_stream = baos.ToArray();
    if (profile_stream != null && rc.Settings.Verbose)
      {
	Logger.getLogger().info("uncompressed size of color profile file is "
	  + profile_stream.Length);
      }
    _default_icc_profile_stream.append(profile_stream);
    _rc.setColorSpaceMainObjectNumber(_default_icc_colorspace.getNumber()).
      setColorSpaceStreamObjectNumber(_default_icc_profile_stream.getNumber());
  }

  /// <summary>
  /// Builds the XMP metadata stream and the MarkInfo dictionary. User XML from the PDF/A node is
  /// loaded and, unless the matching property is the exact string "false", its creation date,
  /// modification date and producer are updated. Title, author and subject found in the XML are
  /// reported to the context. Without user XML the packet holds only the header, padding and
  /// trailer.
  /// </summary>
  private void generateMetadata()
  {
    _metadata = new Metadata(_rc.getNext(), true);
    _metadata.addEntry(Names.SUBTYPE, Names.XML);
    StringBuilder sb = new StringBuilder();
    sb.Append("<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>");
    PDFANode pcn = _rc.getPDFANode();
    if (pcn != null)
      {
	String xml_content = pcn.getMetadata();
	if (!StringHelper.empty(xml_content))
	  {
	    MetadataHelper mdoc = new MetadataHelper(_rc);
	    mdoc.setContent(xml_content);
	    mdoc.initialiseDOM();
	    bool do_creation_date = true;
	    if (pcn.getHasProperty(321) == true)
	      {
		String val = pcn.get(321).
		  getSpecifiedWithUnits();
		if ("false".Equals(val))
		  {
		    do_creation_date = false;
		  }
	      }
            if (do_creation_date)
	      {
		mdoc.updateCreationDate();
	      }
	    bool do_modification_date = true;
	    if (pcn.getHasProperty(322)
	      == true)
	      {
		String val = pcn.get(322).
		  getSpecifiedWithUnits();
		if ("false".Equals(val))
		  {
		    do_modification_date = false;
		  }
	      }
            if (do_modification_date)
	      {
		mdoc.updateModificationDate();
	      }
	    bool do_producer = true;
	    if (pcn.getHasProperty(323) == true)
	      {
		String val = pcn.get(323).
		  getSpecifiedWithUnits();
		if ("false".Equals(val))
		  {
		    do_producer = false;
		  }
	      }
            if (do_producer)
	      {
		mdoc.updateProducer();
	      }
	    if (mdoc.getTitleIsInXML())
	      {
		_rc.setTitleLoadedFromMetadata(true);
	      }
	    if (mdoc.getIsAuthorInXML())
	      {
		_rc.setAuthorLoadedFromMetadata(true);
	      }
	    if (mdoc.getSubjectIsInXML())
	      {
		_rc.setSubjectLoadedFromMetadata(true);
	      }
	    String updated_content = mdoc.getContent();
	    sb.Append(updated_content);
	  }
      }
    // Appends 40 lines of 100 spaces, 4,040 characters including newlines, as padding inside the
    // packet, which the trailing end="w" marks as writable.
    for (int i = 0; i < 40; i++)
      {
	for (int j = 0; j < 100; j++)
	  {
	    sb.Append(' ');
	  }
        sb.Append('\n');
      }
    sb.Append("<?xpacket end=\"w\"?>");
    byte[] ba = ByteHelper.getBytesUTF8(sb.ToString());
    _metadata.append(ba);
    // now the mark information dictionary
    _markinfo = new PDFDictionary(_rc.getNext());
    _markinfo.addEntry(Names.MARKED, PrimitiveBoolean.True);
  }

  /// <summary>
  /// Creates an embedded file stream and a Filespec for each attach element with a readable,
  /// non-empty source, then builds the EmbeddedFiles name tree from them. Sources without a src
  /// property, or whose data is null, empty or raises an exception while loading, are skipped. Must
  /// run before makePDFObjects so the Names dictionary can reference the result.
  /// </summary>
  public void generateEmbeddedFiles()
  {
    GenericList embedded_files = _rc.getEmbeddedFiles();
    if (GenericList.empty(embedded_files))
      {
	return;
      }
    IbexSortedList name_to_filespecs = new IbexSortedList();
    foreach (EmbeddedFileNode efn in embedded_files)
      {
	if (!efn.getHasProperty(221))
	  {
	    Logger.getLogger().severe("ibex:attach element has no src attribute");
	    continue;
	  }
	String susi = efn.get(221).getSpecifiedWithUnits();
	byte[] arr = null;
	try
	  {
	    DataLoader il = new DataLoader();
	    arr = il.getAnyDataFromURL(_rc, susi);
	    if (arr == null)
	      {
	        continue;
	      }
	  }
	catch(Exception e)
	  {
	    Logger.getLogger().severe("ibex:attach element: exception opening file \""
	      + susi + "\"" + e.Message);
	  }
	if (arr == null || arr.Length < 1)
	  {
	    continue;
	  }
	PDFDictionaryWithStream file_dict = new PDFDictionaryWithStream(
	  _rc.getNext(), true);
	bool compress = true;
	int l = arr.Length;
	// Data is always Flate-compressed; DL and Params Size keep the original length while Length is
	// the compressed one. A 5,000-byte file compressing to 1,200 bytes gives DL 5000, Length 1200
	// and Size 5000.
	if (compress)
	  {
	    arr = Flate.compress(arr);
	    file_dict.addEntry(Names.FILTER, Names.FLATEDECODE);
	  }
	if (efn.getHasProperty(270))
	  {
	    String ext = efn.get(270).
	      getSpecifiedWithUnits();
	    file_dict.addEntry(Names.SUBTYPE, new Name(ext));
	  }
	file_dict.append(arr);
	file_dict.addEntry(Names.DL, new PrimitiveInteger(l));
	file_dict.addEntry(Names.LENGTH, new PrimitiveInteger(arr.Length));
	PrimitiveDictionary params_dict = new PrimitiveDictionary();
	params_dict.addEntry(Names.SIZE, new PrimitiveInteger(l));
	file_dict.addEntry(Names.PARAMS, params_dict);
	_unwrittenObjects.push_back(new RenderedObject(_rc, file_dict));
	
	// now the Filespec dictionary
	PDFDictionary filespec_dict = new PDFDictionary(_rc.getNext());
	filespec_dict.addEntry(Names.TYPE, Names.FILESPEC);
	PrimitiveDictionary ef_dict = new PrimitiveDictionary();
	ef_dict.addEntry(Names.F, new IndirectReference(file_dict));
	filespec_dict.addEntry(Names.EF, ef_dict);
	// The display name defaults to the source path and is used for F and UF and as the sort key in
	// the name tree; Desc is empty unless its property is set.
	String tip = susi;
	if (efn.getHasProperty(332))
	  {
	    tip = efn.get(332).
	      getSpecifiedWithUnits();
	  }
	PrimitiveString efn_PS = PrimitiveFactory.makeString(tip, 
	  _rc.getDocument(), this);
	filespec_dict.addEntry(Names.F, efn_PS);
	filespec_dict.addEntry(Names.UF, efn_PS);
	String desc = susi;
	if (!efn.getHasProperty(269))
	  {
	    desc = "";
	  }
	else
	  {
            desc = efn.get(269).
              getSpecifiedWithUnits();
	  }
	filespec_dict.addEntry(Names.DESC, PrimitiveFactory.makeString(desc,
	  _rc.getDocument(), this));
	_unwrittenObjects.push_back(new RenderedObject(_rc, filespec_dict));
	IndirectReference ir = new IndirectReference(filespec_dict);
	name_to_filespecs.Add(tip, ir);

	if (efn.getHasProperty(216))
	  {
	    String id = efn.getId();
	    _rc.storeEmbeddedFileId(id, filespec_dict);
	  }
      }
    // The names array alternates key string and Filespec reference in the order of the sorted
    // list, as a PDF name tree requires keys in sorted order.
    _embedded_file_dictionary = new PDFDictionary(_rc.getNext());

    {
      PrimitiveArrayExpandable pa = new PrimitiveArrayExpandable();
      foreach (DictionaryEntry hme in name_to_filespecs)
	{
	  String name = (String) hme.Key;
	  PrimitiveString tip = PrimitiveFactory.makeStringUnicode(name,
	    _rc.getDocument(), this);
	  IndirectReference ir = (IndirectReference) hme.Value;
	  pa.add(tip);
	  pa.add(ir);
	}
      _embedded_file_dictionary.addEntry(Names.NAMES, pa);
      _unwrittenObjects.push_back(new RenderedObject(_rc, _embedded_file_dictionary));
    }
  }
}
}
