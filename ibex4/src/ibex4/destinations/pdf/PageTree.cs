/*
 * Builds a PDF page tree with two levels. The root Pages dictionary has intermediate Pages nodes
 * as kids, and each node holds up to PAGES_PER_NODE_IN_PAGE_TREE page references. There can also
 * be one node for table-of-contents pages. addPage fills the open node and closes it into _objects
 * when it is full, then queues any image XObjects that have not been written yet. setTOCLocation
 * reserves the place of the TOC node among the root's kids, changeToTOCMode sends later pages into
 * that node, and makePDFObjects closes the open nodes and appends the root last.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf {
	internal class PageTree : PDFDictionary {
		/// <summary>
		/// The most page references one intermediate node takes: with 33, the 34th page starts a
		/// fresh node.
		/// </summary>
		private static int PAGES_PER_NODE_IN_PAGE_TREE = 33;
		/// <summary>
		/// Only changeToTOCMode sets this, and nothing here clears it, so every later page goes to
		/// _tocSubnode.
		/// </summary>
		private bool _tocMode;
		/// <summary>
		/// The open intermediate node. It is null after renderSubNode has closed it, until the next
		/// page creates a new one.
		/// </summary>
		private PageTree _subnode;
		private PageTree _tocSubnode;
		private int _pageCount;
		/// <summary>
		/// Holds the rendered objects waiting to be handed out: page objects, closed nodes and
		/// finally the root.
		/// </summary>
		private GenericList _objects = new GenericList();
		/// <summary>
		/// The root's kids are the closed nodes and the TOC node, in the order they were added;
		/// this order gives the page order.
		/// </summary>
		private ListOfIndirectReferences _kids = new ListOfIndirectReferences();

		public PageTree(int anumber) : base(anumber) {
			addEntry(Names.TYPE, Names.NAME_PAGES);
		}

		public void addPage(RenderingContext rc, PDFPage page) {
			if (!_tocMode) {
				if (_subnode == null) {
					_subnode = new PageTree(rc.getNext());
				}
				// Example: when the node already has 33 kids, it is closed and nulled, so the null
				// check below creates a fresh node for this page.
				if (_subnode._kids.size() >= PAGES_PER_NODE_IN_PAGE_TREE) {
					renderSubNode(rc);
				}

				if (_subnode == null) {
					_subnode = new PageTree(rc.getNext());
				}
				_subnode._kids.add(new IndirectReferenceStub(page));
				page.makePDFObjects(rc, _objects, _subnode);
			} else {
				// setTOCLocation must have run first, because _tocSubnode is used here without a
				// null check.
				_tocSubnode._kids.add(new IndirectReferenceStub(page));
				page.makePDFObjects(rc, _objects, _tocSubnode);
			}

			// TOC pages are counted too, so the root's Count covers every page.
			_pageCount++;

			RenderingContext new_rc = rc;
			GenericMap images = new_rc.getImageToXObjectMap();
			if (!GenericMap.empty(images)) {
				GenericList unwrittenObjects = rc.getCatalog().getUnwrittenObjects();
				XObject xobject;
				foreach (System.Collections.DictionaryEntry images_entry in images) {
					xobject = (XObject)images_entry.Value;
					// The flag is checked here and again in the helper, so each XObject is queued
					// at most once over all pages; its dependent object may be null.
					if (xobject != null && !xobject.getHasBeenWrittenToFile()) {
						writeUnwrittenImageOrTransparencyGroup(rc, unwrittenObjects, xobject);
						writeUnwrittenImageOrTransparencyGroup(rc, unwrittenObjects, xobject.getDependendentObject());
					}
				}
			}
		}

		/// <summary>
		/// Adds the object's rendered output to the catalog's unwritten list. It is a no-op for
		/// null or for an object that was already written.
		/// </summary>
		public static void writeUnwrittenImageOrTransparencyGroup(RenderingContext rc, GenericList unwrittenObjects, XObject xobject) {
			if (xobject == null || xobject.getHasBeenWrittenToFile()) {
				return;
			}
			unwrittenObjects.add_range(xobject.getRenderedObjects(rc));

			xobject.setWrittenToFile(true);
			xobject.freeSpace();
		}

		/// <summary>
		/// Hands over the current list and starts an empty one, so the caller owns what it gets
		/// back.
		/// </summary>
		public GenericList getAndClearUnrenderedPages() {
			GenericList unrendered_pages = _objects;
			_objects = new GenericList();
			return unrendered_pages;
		}

		/// <summary>
		/// Call this last. It returns the live _objects list, with the root dictionary as the final
		/// entry.
		/// </summary>
		public GenericList makePDFObjects(RenderingContext rc) {
			renderSubNode(rc);
			renderTOCSubNode(rc);
			addEntry(Names.NAME_COUNT, new PrimitiveInteger(_pageCount));

			addEntry(Names.KIDS, _kids);
			_objects.push_back(new RenderedObject(rc, this));
			return _objects;
		}

		public int getPageCount() {
			return _pageCount;
		}

		public int getHighestPageNumber() {
			return getPageCount() + 1;
		}

		private void renderSubNode(RenderingContext rc) {
			if (_subnode == null) {
				return;
			}
			_subnode.addEntry(Names.NAME_COUNT, new PrimitiveInteger(_subnode._kids.size()));
			_subnode.addEntry(Names.KIDS, _subnode._kids);
			_subnode.addEntry(Names.PARENT, new IndirectReference(this));

			_objects.push_back(new RenderedObject(rc, _subnode));
			_kids.add(new IndirectReferenceStub(_subnode));
			_subnode = null;
		}

		/// <summary>
		/// The node is not added to _kids here, because setTOCLocation already did that when it
		/// created the node.
		/// </summary>
		private void renderTOCSubNode(RenderingContext rc) {
			if (_tocSubnode == null) {
				return;
			}
			_tocSubnode.addEntry(Names.NAME_COUNT, new PrimitiveInteger(_tocSubnode._kids.size()));
			_tocSubnode.addEntry(Names.KIDS, _tocSubnode._kids);
			_tocSubnode.addEntry(Names.PARENT, new IndirectReference(this));

			_objects.push_back(new RenderedObject(rc, _tocSubnode));
		}

		public void changeToTOCMode(RenderingContext rc) {
			_tocMode = true;
			renderSubNode(rc);
		}

		/// <summary>
		/// Closing the open node first places the TOC node after every page added so far. Repeated
		/// calls add no second TOC node.
		/// </summary>
		public void setTOCLocation(RenderingContext rc) {
			renderSubNode(rc);
			if (_tocSubnode == null) {
				_tocSubnode = new PageTree(rc.getNext());
				_kids.add(new IndirectReferenceStub(_tocSubnode));
			}
		}

		/// <summary>
		/// Returns null when nothing is pending. Otherwise it returns the objects that can be
		/// written early and keeps the rest in _objects, in their original order.
		/// </summary>
		public GenericList getFlushableRenderedObjects() {
			GenericList or = new GenericList(_objects);
			if (or == null || or.empty()) {
				return null;
			}
			_objects.clear();
			GenericList flushables = new GenericList();
			foreach (RenderedObject ro in or) {
				if (ro.getCanBeWrittenToFileBeforeEndOfJob()) {
					flushables.push_back(ro);
				} else {
					_objects.push_back(ro);
				}
			}
			return flushables;
		}
	}
}
