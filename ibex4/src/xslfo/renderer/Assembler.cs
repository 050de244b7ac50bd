/*
 * Places block-level formatting objects onto pages and turns pages over. initialiseNewPage builds
 * a LogicalPage from the current simple page master, applies the sequence's initial-page-number
 * once, and moves queued footnotes and blocks onto it; saveCurrentPage lays out the body region,
 * reorders floats, commits markers, builds static content and queues the page for writing. The two
 * share _pendingBlocks and _pendingFootnotes: layout receives them and the next page drains them.
 * endOfPageSequence keeps creating pages until nothing is pending and may add one blank page.
 * setSAXImpl must come before the first page, and setCurrentPageSequence before any block arrives.
 */
using System;
using System.Collections;
using System.Xml;
using torbera.destinations.pdf;
using torbera.exceptions;
using torbera.interfaces;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logical;
using xslfo.masters;
using xslfo.regions;
using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.visitors;
using xslfo.xml;

namespace xslfo.renderer
{
	internal class Assembler : IAssembler
	{
		/// <summary>
		/// Cleared by initialiseIfFirstBlock when it creates the document's first page, so later
		/// calls there do nothing.
		/// </summary>
		private bool _atStartOfDocument = true;
		/// <summary>
		/// True only inside forceBlankPage; initialiseNewPage then leaves _pendingBlocks queued so
		/// the blank page stays free of them, though pending footnotes are still placed.
		/// </summary>
		private bool _forcingBlankPage;

		private XMLContext    _xmlContext;

		/// <summary>
		/// Logical number of the last page saveCurrentPage finished; endOfPageSequence takes its
		/// parity to decide on blank pages.
		/// </summary>
		int              _numberOfLastCompletedPage;

		/// <summary>
		/// Blocks waiting for the next page: PageLayoutManager.layoutBodyRegion receives this list,
		/// and initialiseNewPage removes and adds them in order.
		/// </summary>
		private GenericList _pendingBlocks = new GenericList();
		/// <summary>
		/// Footnotes waiting for the next page; initialiseNewPage moves them to the new body
		/// region's footnote region.
		/// </summary>
		private GenericList _pendingFootnotes = new GenericList();

		/// <summary>
		/// Number the next created page will carry, not the open one; initialiseNewPage sets it to
		/// one past the page it just built.
		/// </summary>
		private int _logicalPageNumber = 1;
		/// <summary>
		/// Counts every created page from 1 and ignores initial-page-number, unlike the logical
		/// number.
		/// </summary>
		private int _physicalPageNumber = 1;
		/// <summary>
		/// Both limits get the same value in initialiseNewPage: page block-progression dimension
		/// minus before and after padding, e.g. 800000 - 20000 - 20000 = 760000.
		/// </summary>
		int              _unadjustedPageMaxAvailableMps;
		int              _pageMaxAvailableMps;
		/// <summary>
		/// Null before the first page and between saveCurrentPage and the next initialiseNewPage.
		/// </summary>
		LogicalPage _currentPage;
		bool _alreadyInCheckWeHaveANewPage;

		/** Time the current page was started */
		DateTime _lastPageStartTime = DateTime.Now;

		/// <summary>
		/// the name of the region we are (notionally) working on at the moment
		/// </summary>
		string _currentRegionName;

		/// <summary>
		/// The page sequence we are currently working with
		/// </summary>
		PageSequence _currentPageSequence;

		/// <summary>
		/// to prevent recursion into startNextPage
		/// </summary>
		bool _startingNewPage = false;

		/// <summary>
		/// Supplies the page master that initialiseNewPage asks for the next simple page master
		/// name.
		/// </summary>
		SAXLoaderImplFO _saximpl;

		private RenderingContext _rc;

		public void initialise(RenderingContext rc)
		{
			_rc = rc;
			return;
		}

		/// <summary>
		/// Saves any page still open with a null context, so saveCurrentPage uses its default 50
		/// percent float limit, then queues images when a catalog exists.
		/// </summary>
		public void terminate(RenderingContext rc)
		{
			_rc = rc;
			saveCurrentPage(null);
			Catalog catalog = _rc.getCatalog();
			if (catalog != null)
			{
				// Make sure that images etc are only written once and therefore queue them here.
				addImages();
			}
			return;
		}

		private LogicalPage getCurrentPage()
		{
			return _currentPage;
		}

		private void setLogicalPageNumber(int i)
		{
			_logicalPageNumber = i;
		}

		private int getLogicalPageNumber()
		{
			return _logicalPageNumber;
		}

		private int getPhysicalPageNumber()
		{
			return _physicalPageNumber;
		}

		private void setPhysicalPageNumber(int i)
		{
			_physicalPageNumber = i;
		}

		private void setUnadjustedPageMaxAvailableMps(int i)
		{
			_unadjustedPageMaxAvailableMps = i;
		}

		private void setPageMaxAvailableMps(int i)
		{
			_pageMaxAvailableMps = i;
		}

		private int getPageMaxAvailableMps()
		{
			return _pageMaxAvailableMps;
		}

		public XMLContext getXMLContext()
		{
			return _xmlContext;
		}

		/// <summary>
		/// Builds and registers the next page. The simple page master is chosen with the logical
		/// number read here, before the initial-page-number rules below can change it.
		/// </summary>
		public void initialiseNewPage(XMLContext context, object nextPageNumberOrNull)
		{
			RenderingContext rc = getRC();
			_xmlContext = context;
			int lpn = getLogicalPageNumber();
			int ppn = getPhysicalPageNumber();

			InternalFODocument _ = (InternalFODocument)rc.getDocument();
			AbstractPageMaster ap = _saximpl.getCurrentPageMaster();
			String masterReference = ap.getCurrentSimplePageMasterName(lpn);

			InternalFODocument doc = (InternalFODocument)getRC().getDocument();
			GenericMap map = doc.getPageMasters();

			// A missing name, a name absent from the document's page masters, and a name resolving
			// to anything other than a SimplePageMaster each raise TORBERAException.
			if (masterReference == null)
			{
				throw new TORBERAException(ap.getXMLLocation()
					+ " a fo:page-sequence uses " + Ids.names[(int)IDK.masterreference] + " '" + masterReference
					+ "' which was not found"
					);
			}

			Object o = map[masterReference];
			if (o == null)
			{
				throw new TORBERAException(ap.getXMLLocation()
					+ " a fo:page-sequence uses " + (short)IDK.masterreference + " '" + masterReference
					+ "' which was not found"
					);
			}
			if (!(o is SimplePageMaster))
			{
				throw new TORBERAException(ap.getXMLLocation() + " the master-reference '" + masterReference + "' should refer to a simple page master but refers to a complex one");
			}
			SimplePageMaster spm = (SimplePageMaster)o;

			// check if fo:page-sequence has initial-page-number attr
			// if so, we need to start counting at given page number
			if (!_currentPageSequence.hasInitialPageNumberBeenAssigned())
			{
				String initialPageNumber = _currentPageSequence.get((short)IDK.initialpagenumber).getString(_currentPageSequence);
				if (initialPageNumber != null && !initialPageNumber.Equals("auto"))
				{
					if (initialPageNumber.Equals("auto-odd"))
					{
						if (getLogicalPageNumber() % 2 == 0)
						{
							// was even therefore want odd, so add 1 to force odd
							setLogicalPageNumber(getLogicalPageNumber() + 1);
						}
					}
					else if (initialPageNumber.Equals("auto-even"))
					{
						if (getLogicalPageNumber() % 2 != 0)
						{
							// was odd therefore want even, so add 1 to force even
							setLogicalPageNumber(getLogicalPageNumber() + 1);
						}
					}
					else
					{
						lpn = Convert.ToInt32(initialPageNumber);
						setLogicalPageNumber(lpn);
					}
				}
				_currentPageSequence.setInitialPageNumberAssigned(true);
			}
			// lpn is read again after the auto-odd and auto-even adjustments, so this page carries
			// the adjusted number.
			lpn = getLogicalPageNumber();
			// The page gets the adjusted logical number and the physical number, which
			// initial-page-number never changes.
			_currentPage = new LogicalPage(rc, lpn, ppn);
			if (_currentPageSequence != null)
			{
				// Counts every page created in this sequence, blank ones included;
				// endOfPageSequence reads it for force-page-count even and odd.
				_currentPageSequence.incPageCountInSequence();
			}

			rc.setCurrentPage(_currentPage);

			if (UserAgentDefaults.SecurityEnableDigitalSigning)
			{
				_currentPage.enableDigitalSignature();
			}
			_currentPage.appendAttributes(spm);
			// Need to tell rendering context the number format so can deal with "last" and various
			// types of conditional - note this does not deal with the case of being in the middle of
			// a page-number-citation evaluation
			String numberFormat = _currentPageSequence.get((short)IDK.format).getString(_currentPageSequence);
			rc.recordNumberFormatForPageSequence(_currentPageSequence.getObjectNumber(), numberFormat);
			// to allow computation of CSS values
			_currentPage.setParent(doc);
			if (_currentPageSequence != null)
			{
				_currentPageSequence.setParent(_currentPage);
				_currentPageSequence.setCreatingPageMaster(ap);
			}
			// now Create regions and set traits for regions
			_currentPage.createRegions(spm);
			_currentPage.calculateRegionTraits();
			_currentPage.initialiseOffset();

			setUnadjustedPageMaxAvailableMps(_currentPage.area_blockProgressionDimension 
											- _currentPage.traits.padding_before 
											- _currentPage.traits.padding_after);
			setPageMaxAvailableMps(_currentPage.area_blockProgressionDimension
											- _currentPage.traits.padding_before
											- _currentPage.traits.padding_after);

			rc.getDocument().addCreatedPage();

			// Add any pending blocks and footnotes to this page's regions
			FORegion bodyRegion = _currentPage.getBodyRegion();
			// Without a body region nothing pending is moved, and both lists stay queued for a
			// later page.
			if (bodyRegion != null)
			{
				if (_pendingFootnotes != null && _pendingFootnotes.size() > 0)
				{
					// Each footnote goes to the body region's footnote region; with no footnote
					// region it is skipped, and the Clear below removes it from the queue as well.
					foreach (FOFootnote footnote in _pendingFootnotes)
					{
						FootnoteRegion fnr = bodyRegion.getFootnoteRegion();
						if (fnr != null)
						{
							fnr.add(footnote);
						}
					}
					_pendingFootnotes.Clear();
				}

				// dont put the normally pending blocks onto the 'blank' pages inserted to force an
				// odd or even ending
				if (!_forcingBlankPage)
				{
					// Each block is removed before addBlock runs; addBlock's checkWeHaveAPage
					// finds _currentPage already set, so no further page is created.
					while (_pendingBlocks.Count > 0)
					{
						addBlock(context, (FOBlock)_pendingBlocks.RemoveFirst(), true);
					}
					_pendingBlocks.Clear();
				}
			}
			// Advance after building: a page numbered 5 leaves 6 as the next logical number.
			setLogicalPageNumber(lpn + 1);
			setPhysicalPageNumber(ppn + 1);
		}

		/// <summary>
		/// Appends each image's rendered PDF objects to the catalog's unwritten-object list; null
		/// entries are skipped. An image implementing IWriteOnce is skipped once marked written and
		/// is marked after being queued, so repeated calls add it once. The rendering context is
		/// cast to PDFRenderingContext.
		/// </summary>
		private void addImages()
		{
			PDFRenderingContext rc = (PDFRenderingContext)_rc;
			GenericMap abbreviatedImageMap = rc.getImages();

			GenericList wip = _rc.getCatalog().getUnwrittenObjects();
			foreach (DictionaryEntry e in abbreviatedImageMap)
			{
				PDFDictionaryWithStream image = (PDFDictionaryWithStream)e.Value;
				if (image != null)
				{
					IWriteOnce flag = null;
					if (image is IWriteOnce)
					{
						flag = (IWriteOnce)image;
						if (flag.hasBeenWrittenToFile())
						{
							continue;
						}
					}
					wip.AddRange(image.getRenderedObjects(_rc));
					if (flag != null)
					{
						flag.setWrittenToFile(true);
					}
				}
			}
		}

		public void setRenderingContext(RenderingContext rc)
		{
			_rc = rc;
		}

		/// <summary>
		/// Finishes the open page and sends it to the writer; with no page it returns at once.
		/// Afterwards _currentPage is null, so the next addBlock creates a page through
		/// checkWeHaveAPage.
		/// </summary>
		public void saveCurrentPage(XMLContext context)
		{

			if (_currentPage == null)
			{
				return;
			}
			_currentPage.setPageSequence(_currentPageSequence);
			// support for special case of just one FLOW in the page sequence - in this case
			// we rearrange all blocks and ensure that floats are ahead of the other blocks
			PageLayoutManager plm = new PageLayoutManager();
			FORegion bodyRegion = _currentPage.getBodyRegion();
			bool specialOneLevelCase = false;
			int nStaticsOnlyIfFloats = 0;
			// Highest share of the body region, in percent, that leading floats may fill; 50
			// unless the context's user agent supplies a value, and zero or less turns float
			// reordering off.
			float maxpct = 50;
			if (context != null && context.rc != null)
			{
				DocumentUserAgent xslfoui = context.rc.getUserAgent();
				maxpct = xslfoui.MaxPercentageOfPageUsedByFloats;
			}
			if (bodyRegion != null && maxpct > 0)
			{
				GenericList floats = bodyRegion.getTopLevelBlocks();
				if (floats != null)
				{
					// Reordering happens only if at least one top-level block is an FOFloat.
					foreach (FOBlock block in floats)
					{
						if (block is FOFloat)
						{
							specialOneLevelCase = true;
							break;
						}
					}
					if (specialOneLevelCase)
					{
						GenericList floatsOnly = new GenericList();
						GenericList nonfloats = new GenericList();
						// Blocks up to the cutoff are positioned at the region's width so their
						// depth is known. A float stays in front while (estimated depths of floats
						// already kept + this float's depth) * 100 / region depth is within the
						// limit. Example: region 1000, limit 50, a float of 300 gives 30 and is
						// kept; a next float of 250 gives 55, so it and every later block go to
						// the rest.
						int totl = bodyRegion.area_blockProgressionDimension;
						int runningTotal = 0;
						int divertpoint = 0;
						bool inRest = false;
						foreach (FOBlock item in floats)
						{
							if (inRest)
							{
								nonfloats.Add(item);
							}
							else
							{
								item.area_content_inlineProgressionDimension = bodyRegion.area_content_inlineProgressionDimension;
								item.area_inlineProgressionDimension = bodyRegion.area_inlineProgressionDimension;
								PositioningContext pc = new PositioningContext(_rc);
								item.positionChildBlocks(pc, bodyRegion, new Spacing());
								if (item is FOFloat)
								{
									// With a zero region depth no percentage is taken and every
									// float before the cutoff is kept.
									if (totl != 0)
									{
										int ntot = divertpoint + item.area_blockProgressionDimension;
										int ipct = ntot * 100 / totl;
										if (ipct > maxpct)
										{
											nonfloats.Add(item);
											inRest = true;
											continue;
										}
									}
									floatsOnly.Add(item);
									divertpoint += item.getEstimatedDepth();
								}
								else
								{
									nonfloats.Add(item);
								}
								// Once the summed depth of processed blocks exceeds the region
								// depth, all remaining blocks go to the rest without positioning.
								runningTotal += (int)item.area_blockProgressionDimension;
								if (runningTotal > totl)
								{
									inRest = true;
								}
							}
						}
						nStaticsOnlyIfFloats = floatsOnly.size();
						if (floatsOnly.size() > 0)
						{
							// Blocks of the before-float separator static content are appended
							// after the kept floats.
							getStaticContentForBeforeFloats(floatsOnly, context, _currentPageSequence);
						}
						// The region's own list is rewritten in place: kept floats and separator
						// first, then all other blocks in original order.
						floats.Clear();
						floats.AddRange(floatsOnly);
						floats.AddRange(nonfloats);
					}
				}
			}
			plm.layoutBodyRegion(context, _currentPage, _pendingBlocks, _pendingFootnotes);
			// Only when nothing is left pending after layout is the page sequence asked for a
			// last-page region name; isFirst is true for logical page 1.
			if (_pendingBlocks == null || _pendingBlocks.size() == 0)
			{
				bool isFirst = false;
				if (_currentPage != null && _currentPage.getLogicalPageNumber() == 1)
				{
					isFirst = true;
				}
				String newRegionName = _currentPageSequence.NameOfPagePositionLastLayout(isFirst);
				// A non-null name rebuilds the page's regions. Blocks move to the new body region
				// only if its name equals the old one; each is reparented to the flow of the first
				// block that reports one, its traits are recalculated for the new orientation, and
				// the body is laid out again.
				if (newRegionName != null)
				{
					FORegion origRegion = _currentPage.getBodyRegion();
					GenericList keptBlocks = origRegion.getTopLevelBlocks();
					ObjectWithAttributes a = origRegion.getParent();
					_currentPage.recreateRegions(newRegionName);
					FORegion newRegion = _currentPage.getBodyRegion();
					newRegion.setParent(a);
					String nrout = newRegion.getName();
					if (nrout != null && nrout.Equals(origRegion.getName()))
					{
						newRegion.addTopLevelBlocks(keptBlocks);
						bool bDoOnce = true;
						FOFlow flow = null;
						foreach (FOBlock block in keptBlocks)
						{
							if (bDoOnce)
							{
								flow = block.getContainingFlow();
								if (flow != null)
								{
									bDoOnce = false;
								}
							}
							block.setParent(flow);
							block.calculateTraitsRecursively(_rc, newRegion.traits_orientation);
						}
					}
					plm.layoutBodyRegion(context, _currentPage, _pendingBlocks, _pendingFootnotes);
				}
			}
			if (_currentPage != null)
			{
				// Markers are committed for this page number: XSL 1.1 mode visits the whole page,
				// otherwise only the body region, and the flow of the first top-level block is
				// visited too.
				IVisitor visitor = new MarkerCommitVistor(_currentPage.getLogicalPageNumber());
				bodyRegion = _currentPage.getBodyRegion();
				if (UserAgentDefaults.UseXSL1_1)
				{
					_currentPage.accept(visitor);
				}
				else if (bodyRegion != null)
				{
					bodyRegion.accept(visitor);
				}
				if (bodyRegion != null)
				{
					GenericList flows = bodyRegion.getTopLevelBlocks();
					if (flows.size() > 0)
					{
						FOBlock b = (FOBlock)flows.first();
						FOFlow flow = b.getContainingFlow();
						if (flow != null)
						{
							flow.accept(visitor);
						}
					}
				}
			}

			// At this point we add the static content to ensure correct leader handling
			writeStaticContent(context, _currentPageSequence);

			// Static regions are laid out only after writeStaticContent has filled them for this
			// page.
			plm.layoutStaticRegions(_currentPage);

			{
				RenderingContext rc = getRC();

				// Evaluation builds add a banner block before the final commit, so it is written
				// with the page.
				if (XVersion.GetEvaluation())
				{
					angPage(rc, _currentPage);
				}

				_currentPage.accept(new FinalCommitVisitor());

				// Write the page out
				rc.queuePageForWriting(_currentPage);
				// The page is flushed right away, then both _currentPage and the context's current
				// page are cleared.
				rc.flushWriterQueue();

				if (_currentPage != null)
				{
					_numberOfLastCompletedPage = _currentPage.getLogicalPageNumber();
				}
				_currentPage = null;
				rc.setCurrentPage(null);
			}
		}

		/// <summary>
		/// Adds a fixed-text banner block to the body region: 10pt, blue background, centred,
		/// rotated ninety degrees at x 5000, and positioned in a temporary region sized to the
		/// page's nonrotateable area, whose height becomes the banner's inline length. Returns
		/// unchanged if the page, rendering context, catalog or document is missing, or there is no
		/// body region.
		/// </summary>
		private void angPage(RenderingContext rc, LogicalPage subject)
		{
			if (subject == null || _rc == null || _rc.getCatalog() == null 
							|| _rc.getDocument() == null)
				return;
			string ang = "created with an evaluation copy of Ibex PDF Creator from http://www.pdfvendor.example/ibex.html";

			FOCompositeBlock fob = new FOCompositeBlock(_rc);
			FORegion fr = subject.getBodyRegion();

			if (fr != null)
			{
				FOInline fin = new FOInline(rc, ang);
				fob.addText(fin, fob);
				fob.flushUnformattedLines();
				fob.setAttribute((short)IDK.font_family, "Helvetica");
				fob.setAttribute((short)IDK.font_size, "10pt");
				fob.setAttribute((short)IDK.background_color, "blue");
				fob.setAttribute((short)IDK.text_align, "center");
				fob.setAttribute((short)IDK.line_height, "14pt");
				fob.setAttribute((short)IDK.start_indent, "1cm");
				fob.setAttribute((short)IDK.end_indent, "1cm");
				fob.calcTraits(eReferenceOrientation.zero);
				fob.setParent(fr);

				fr.addBlock(fob);
				fob.area_content_x = fob.area_x = 5000;
				fob.area_content_y = fob.area_y = 0;
				fob.traits_orientation = eReferenceOrientation.ninety;

				FORegion snr = new FORegion(_rc, _currentPage, "dummy", eRegionType.body);
				snr.area_x = snr.area_content_x = 0;
				snr.area_y = snr.area_content_y = _currentPage.nonrotateablearea.height;
				snr.area_blockProgressionDimension = snr.area_content_blockProgressionDimension = _currentPage.nonrotateablearea.height;
				snr.area_inlineProgressionDimension = snr.area_content_inlineProgressionDimension = _currentPage.nonrotateablearea.width;

				fob.area_y = fob.area_content_y = snr.area_content_y;
				fob.area_inlineProgressionDimension = fob.area_content_inlineProgressionDimension = snr.area_content_blockProgressionDimension;

				PositioningContext theResult = new PositioningContext(rc);
				fob.positionChildBlocks(theResult, snr, int.MaxValue, false, new Spacing());
			}
			return;
		}

		public RenderingContext getRC()
		{
			return _rc;
		}

		/// <summary>
		/// Puts a block into the region named by _currentRegionName, creating the first page if
		/// needed; if the page has no such region the block is dropped without error. An incomplete
		/// block already in the region is removed first, so re-adding it leaves one copy.
		/// </summary>
		public void addBlock(XMLContext context, FOBlock block, bool addingPendingBlocks)
		{
			checkWeHaveAPage(context, block);

			FORegion gotRegion = _currentPage.getRegion(_currentRegionName, false);

			if (gotRegion == null)
			{
				return;
			}
			gotRegion.setParent(_currentPageSequence);
			FORegion fr = _currentPage.getRegion(_currentRegionName);
			fr.setParent(_currentPageSequence);

			if (block.isIncomplete() && fr.alreadyHas(block))
			{
				fr.remove(block);
			}

			FlowOrStaticContent foc = block.getContainingFlowOrStaticContent();
			block.setParent(foc);
			Boolean spanningOK = false;
			// A span of "all" keeps the block's flow on the whole region; otherwise a
			// MultiColumnRegion supplies a sub-region through getFormattingSubRegion to hold it.
			String strSpanPar = block.get((short)IDK.span).getString(block);
			// See if the block has column-count=all which implies spanning
			if ("all".Equals(strSpanPar))
			{
				spanningOK = true;
			}
			if (fr is MultiColumnRegion && !spanningOK)
			{
				MultiColumnRegion mcr = (MultiColumnRegion)fr;
				FORegion fr1 = mcr.getFormattingSubRegion(_rc, fr);
				foc.setParent(fr1);
			}
			else
			{
				foc.setParent(fr);
			}
			// == setting orientation means columns can be vertical
			ObjectWithAttributes oa = foc.getParent();
			if (oa != null)
			{
				foc.traits_orientation = oa.traits_orientation;
			}
			// Traits are calculated after parenting, using the region's orientation, and the block
			// is added last.
			block.calculateTraitsRecursively(_rc, fr.traits_orientation);
			fr.addBlock(block);
		}

		/// <summary>
		/// Returns true and turns the page when the current region reports isProbablyFull. A
		/// missing region gives false without touching the rendering context; otherwise the
		/// region's estimated depth is always recorded there.
		/// </summary>
		public Boolean renderIfPageIsFull(XMLContext context)
		{
			FORegion gotRegion = _currentPage.getRegion(_currentRegionName, false);

			if (gotRegion == null)
			{
				return false;
			}
			gotRegion.setParent(_currentPageSequence);
			Boolean done = false;
			Boolean isFull = gotRegion.isProbablyFull();
			if (isFull)
			{
				done = true;
				startNextPage(context);
			}
			_rc.setEstimatedDepthInBodyRegion(gotRegion.setEstimatedDepthInBodyRegion());
			return done;
		}

		/// <summary>
		/// Makes one page free of pending blocks and saves it at once; startNextPage first saves
		/// the open page, and pending footnotes still land on the blank page.
		/// </summary>
		private void forceBlankPage(XMLContext context)
		{
			// Dont want to implement spanning of content accross page via this hack
			_forcingBlankPage = true;
			startNextPage(context);
			saveCurrentPage(context);
			_forcingBlankPage = false;
		}

		/// <summary>
		/// Saves the open page, may add a blank page for lastPageBreak, emits pages until both
		/// pending lists are empty, then adds at most one blank page for force-page-count rules.
		/// The loops end only once the lists are empty.
		/// </summary>
		public void endOfPageSequence(XMLContext context, String forcePageCount, String initialPageNumberOfNextPageSequence)
		{
			// Output the current page plus 0 or more pages for whatever is still pending
			context.lastPageBreak = ePageBreak.auto;
			saveCurrentPage(context);
			int nextPageNumber = _numberOfLastCompletedPage;
			bool oddOrEven = nextPageNumber % 2 == 1;
			bool needBlankPage = false;

			// even_page asks for a blank page after an even last page and odd_page after an odd
			// one, reading lastPageBreak as it stands after saveCurrentPage.
			if (context.lastPageBreak == ePageBreak.even_page)
			{
				if (!oddOrEven)
				{
					needBlankPage = true;
				}
			}
			else if (context.lastPageBreak == ePageBreak.odd_page)
			{
				if (oddOrEven)
				{
					needBlankPage = true;
				}
			}
			if (needBlankPage)
			{
				forceBlankPage(context);
			}
			while (_pendingBlocks != null && _pendingBlocks.Count > 0)
			{
				initialiseNewPage(context, null);
				saveCurrentPage(context);
			}
			while (_pendingFootnotes != null && _pendingFootnotes.Count > 0)
			{
				// are there any pending footnotes which need their own page
				initialiseNewPage(context, null);
				saveCurrentPage(context);
			}

			// Now we can check to see if we should output an extra page to force odd or even endings
			nextPageNumber = _numberOfLastCompletedPage;
			oddOrEven = odd(nextPageNumber);
			needBlankPage = false;
			// end-on-even adds a page after an odd last page and end-on-odd after an even one;
			// even and odd look at the sequence's own page count instead, e.g. even with 5 pages
			// adds one.
			if ("end-on-even".Equals(forcePageCount))
			{
				if (oddOrEven)
				{
					needBlankPage = true;
				}
			}
			else if ("end-on-odd".Equals(forcePageCount))
			{
				if (!oddOrEven)
				{
					needBlankPage = true;
				}
			}
			else if ("even".Equals(forcePageCount))
			{
				if (_currentPageSequence != null)
				{
					int nOnPageSeqCount = _currentPageSequence.getPageCountInSequence();
					if (odd(nOnPageSeqCount))
					{
						needBlankPage = true;
					}
				}
			}
			else if ("odd".Equals(forcePageCount))
			{
				if (_currentPageSequence != null)
				{
					int nOnPageSeqCount = _currentPageSequence.getPageCountInSequence();
					if (!odd(nOnPageSeqCount))
					{
						needBlankPage = true;
					}
				}
			}
			// Support of use of even and odd force page counts relies on page initial-page-number attribute
			// If the next page will have an even or odd number then we must add a blank page to complete the
			// number of pages just done.
			if (!("no-force".Equals(forcePageCount)))
			{
				// we end a page sequence and it therefore needs to be balanced either even or odd, so we just look at the 
				// start of the following one... either the initial number or auto increment
				if (initialPageNumberOfNextPageSequence != null && !(initialPageNumberOfNextPageSequence.StartsWith("auto")))
				{
					// A numeric next start of the same parity as the last page needs a gap page:
					// last page 3 and next start 5 adds page 4. Values IntHelper rejects are left
					// alone, as are null and auto values.
					try
					{
						if (IntHelper.isInt(initialPageNumberOfNextPageSequence))
						{
							int iNextStart = IntHelper.intFromString(initialPageNumberOfNextPageSequence);
							if (odd(iNextStart))
							{
								// if pseq A finished on odd we need a blank to make it even
								if (oddOrEven && !needBlankPage)
								{
									needBlankPage = true;
								}
							}
							else
							{   // pseq A finished on even, and next one will need to start on even too - so we need a blank
								if (!oddOrEven && !needBlankPage)
								{
									needBlankPage = true;
								}
							}
						}
						//else we cannot assess the start even/odd status of the next pseq - so we ignore and assume all OK
					}
					catch (Exception)
					{   // This should not happen as we pre-check for string conversion errors
					}
				}
				// else potentially automatic initial page number (next pagenum = last pagenum + 1)
				// in this case no need to add a blank page because if pseq A finishes on and odd/even we start the next one on the opposite
			}
			// here a blank page is added to force odd or even
			if (needBlankPage)
			{
				// Only one blank page is added, however many rules asked for it.
				forceBlankPage(context);
			}
		}

		/// <summary>
		/// Parity by remainder: 3 gives true, 4 gives false.
		/// </summary>
		private bool odd(int value)
		{
			return value % 2 == 1;
		}

		/** Writes the content of a static content area
		 */
		private void writeStaticContent(XMLContext context, PageSequence pageSequence)
		{
			if (pageSequence.hasStaticContent())
			{
				String currentStaticRegionName = _currentRegionName;
				GenericList pscs = pageSequence.getStaticContents();
				foreach (FOStaticContent sc in pscs)
				{
					if (sc.hasChildren())
					{
						_currentRegionName = sc.get((short)IDK.flowname).getString(sc);
						FORegion sceregion = _currentPage.getRegion(_currentRegionName, false);
						if (sceregion != null && (sceregion as LimitedRegion) != null)
						{
							sc.getChildren().Clear();
							String startTagString = sc.getOuterXML();
							SAXLoaderFO l = context.overallLoader;
							if (startTagString != null && l != null)
							{
								Boolean pushed = false;
								try
								{
									context.pushReaderForElement(startTagString);
									pushed = true;
									ObjectWithAttributes owa = context.peek();
									if (owa != null)
									{
										owa = owa.getContainingPageSequence();
									}
									sc.setParent(owa);
									context.push(sc);
									// When noSkipOnNextLoop is set, the current node is handled
									// once without calling Read first. Whitespace, comments, the
									// declaration and the static-content start tag are skipped; at
									// the static-content end tag the parsed children are added to
									// the region.
									while (context.noSkipOnNextLoop || context.reader.Read())
									{
										if (context.noSkipOnNextLoop)
										{
											context.noSkipOnNextLoop = false;
										}
										if (context.reader.NodeType != XmlNodeType.Whitespace && context.reader.NodeType != XmlNodeType.Comment && context.reader.NodeType != XmlNodeType.XmlDeclaration)
										{
											if (context.reader.NodeType != XmlNodeType.Element || !"static-content".Equals(context.reader.LocalName))
											{
												if (context.reader.NodeType == XmlNodeType.EndElement && "static-content".Equals(context.reader.LocalName))
												{
													foreach (FOBlock b in sc.getChildren())
													{
														addBlock(context, b, false);
													}
													continue;
												}
												l.processNode(context, context.saxloaderimpl);
											}
										}
									}
								}
								catch (Exception exc)
								{
									// Errors are logged as warnings and that static content is
									// skipped; the finally block still pops the pushed reader and,
									// if still on top, the static content.
									Logger.getLogger().warning("Exception creating static content from fo:static-content at "
										+ sc.getXMLLocation()
										, exc
										);
								}
								finally
								{
									if (pushed)
									{
										context.popReader();
									}
									if (context.peek() is FOStaticContent)
									{
										context.pop();
									}
								}
							}
						}
					}
				}
				_currentRegionName = currentStaticRegionName;
			}
		}

		/// <summary>
		/// Works like writeStaticContent for the before-float separator only: it is parsed whatever
		/// its region type, parented to the top of the context stack, and its blocks go to
		/// floatBlocks through addFloatBlock instead of onto the page.
		/// </summary>
		private void getStaticContentForBeforeFloats(GenericList floatBlocks, XMLContext context, PageSequence pageSequence)
		{
			if (pageSequence.hasStaticContent())
			{
				String currentStaticRegionName = _currentRegionName;
				FOStaticContent bfsc = (FOStaticContent)pageSequence.getStaticContent(RegionNames.XSL_BEFORE_FLOAT_SEPARATOR);
				if (bfsc != null)
				{
					if (bfsc.hasChildren())
					{
						bfsc.getChildren().Clear();
						String startTagString = bfsc.getOuterXML();
						SAXLoaderFO l = context.overallLoader;
						if (startTagString != null && l != null)
						{
							Boolean pushed = false;
							try
							{
								context.pushReaderForElement(startTagString);
								pushed = true;
								ObjectWithAttributes owa = context.peek();
								bfsc.setParent(owa);
								context.push(bfsc);
								while (context.noSkipOnNextLoop || context.reader.Read())
								{
									if (context.noSkipOnNextLoop)
									{
										context.noSkipOnNextLoop = false;
									}
									if (context.reader.NodeType != XmlNodeType.Whitespace && context.reader.NodeType != XmlNodeType.Comment && context.reader.NodeType != XmlNodeType.XmlDeclaration)
									{
										if (context.reader.NodeType != XmlNodeType.Element || !"static-content".Equals(context.reader.LocalName))
										{
											if (context.reader.NodeType == XmlNodeType.EndElement && "static-content".Equals(context.reader.LocalName))
											{
												foreach (FOBlock b in bfsc.getChildren())
												{
													addFloatBlock(floatBlocks, context, b);
												}
												continue;
											}
											l.processNode(context, context.saxloaderimpl);
										}
									}
								}
							}
							catch (Exception exc)
							{
								Logger.getLogger().warning("Exception creating static content from fo:static-content at "
										+ bfsc.getXMLLocation()
										, exc
										);
							}
							finally
							{
								if (pushed)
								{
									context.popReader();
								}
								if (context.peek() is FOStaticContent)
								{
									context.pop();
								}
							}
						}
					}
				}
				_currentRegionName = currentStaticRegionName;
			}
		}

		/// <summary>
		/// Creates the document's first page once; does nothing while startNextPage is running.
		/// </summary>
		public void initialiseIfFirstBlock(XMLContext context, FOBlock block)
		{
			if (_startingNewPage) // don't recurse
			{
				return;
			}
			if (_atStartOfDocument)
			{
				_atStartOfDocument = false;
				initialiseNewPage(context, null);
			}
		}

		/// <summary>
		/// Throws TORBERAException with the block's location when no page sequence is set, and
		/// creates a page when none is open. The flag makes nested calls return at once and is
		/// cleared in finally even when throwing.
		/// </summary>
		private void checkWeHaveAPage(XMLContext context, FOBlock block)
		{
			if (_alreadyInCheckWeHaveANewPage)
			{
				return;
			}
			try
			{
				_alreadyInCheckWeHaveANewPage = true;
				if (_currentPageSequence == null)
				{
					throw new TORBERAException(block.getXMLLocation() + " found a block level element not in a fo:page-sequence");
				}
				if (_currentPage == null)
				{
					initialiseNewPage(context, null);
				}
			}
			finally
			{
				_alreadyInCheckWeHaveANewPage = false;
			}
		}

		public void setSAXImpl(SAXLoaderImplFO fo)
		{
			_saximpl = fo;
		}

		public void setCurrentPageSequence(PageSequence ps)
		{
			_currentPageSequence = ps;
		}

		public void setCurrentRegionName(String regionName)
		{
			_currentRegionName = regionName;
		}

		public void outputStaticsOnPageWithNoFlows(XMLContext context)
		{
			startNextPage(context);
		}

		/// <summary>
		/// Saves the open page, then initialises the next; a nested call while this runs returns at
		/// once. Failures are rethrown as System.Exception carrying only the original message.
		/// </summary>
		private void startNextPage(XMLContext context)
		{
			if (_startingNewPage)
			{
				return;
			}
			try
			{
				_startingNewPage = true;
				saveCurrentPage(context);
				initialiseNewPage(context, null);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				_startingNewPage = false;
			}
		}

		/// <summary>
		/// Returns the number the next page will get: while page 3 is open this gives 4.
		/// </summary>
		public int getCurrentPageNumber()
		{
			return _logicalPageNumber;
		}

		public PageSequence getCurrentPageSequence()
		{
			return _currentPageSequence;
		}

		/// <summary>
		/// Parents a float or separator block as addBlock does, but always against the body region
		/// and without adding it there; it records the body region's name as nearestspecifiedregion
		/// and appends the block to floatBlocks. A page must be open.
		/// </summary>
		public void addFloatBlock(GenericList floatBlocks, XMLContext context, FOBlock block)
		{
			FORegion fr = _currentPage.getBodyRegion();

			FlowOrStaticContent foc = block.getContainingFlowOrStaticContent();
			block.setParent(foc);
			Boolean spanningOK = false;
			String strSpanPar = block.get((short)IDK.span).getString(block);
			// See if the block has column-count=all which implies spanning
			if ("all".Equals(strSpanPar))
			{
				spanningOK = true;
			}
			if (fr is MultiColumnRegion && !spanningOK)
			{
				MultiColumnRegion mcr = (MultiColumnRegion)fr;
				FORegion fr1 = mcr.getFormattingSubRegion(_rc, fr);
				foc.setParent(fr1);
			}
			else
			{
				foc.setParent(fr);
			}
			// == setting orientation means columns can be vertical
			ObjectWithAttributes oa = foc.getParent();
			if (oa != null)
			{
				foc.traits_orientation = oa.traits_orientation;
			}
			block.calculateTraitsRecursively(_rc, fr.traits_orientation);
			block.setAttribute((short)IDK.nearestspecifiedregion, fr.getName());
			floatBlocks.Add(block);
			return;
		}
	}
}
