using System;
using ibex4;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.masters;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.destinations.pdf;

namespace ibex4.logical {
	/// <summary>
	/// One laid-out page: the page master's size and margins, a page reference area inset by those
	/// margins, and the five regions placed inside it. Logical and physical page numbers are kept
	/// separately; the logical one can be changed later, the physical one cannot.
	/// </summary>
	class LogicalPage : FixedOrientationArea, IDisposable, IVisitable {
		/// <summary>
		/// Shared by every page, because the field is static; getCompressed reports it.
		/// </summary>
		private static readonly bool _compressed = true;
		private int _marginLeft;
		private int _marginRight;
		private int _marginTop;
		private int _marginBottom;

		/// <summary>
		/// Extents of the before, after, start and end regions, in the same units as the page size.
		/// createRegions sets each one only when the master defines that region, so a value left
		/// from an earlier master can remain.
		/// </summary>
		private int _extentBefore;
		private int _extentAfter;
		private int _extentStart;
		private int _extentEnd;
		private bool _digitalSignatureEnabled = false;

		private FOPageSequence _containingPageSequence;
		private bool _anyAreasPlaced = false;


		private PageViewportArea _pageViewportArea;
		private PageReferenceArea _pageReferenceArea;

		private FORegion _regionStart;
		private FORegion _regionEnd;
		private FORegion _regionBefore;
		private FORegion _regionAfter;
		private FORegion _regionBody;
		/// <summary>
		/// All body regions of the master, in document order; _regionBody is the first.
		/// </summary>
		private GenericList _bodyRegions = new GenericList();
		private bool _regionsDisposed = false;

		private string _singlePageMasterName;

		private int _logicalPageNumber;
		private int _physicalPageNumber;

		/// <summary>
		/// The regions the current master actually defines, filled in placement order (before,
		/// after, start, end, body). Trait recalculation, content rectangles, dumps and visitors
		/// all walk this list.
		/// </summary>
		private GenericList _usedRegions = new GenericList();

		/// <summary>
		/// Measured down from the top of the block-progression dimension; it equals that dimension
		/// only while nothing has been placed on the page.
		/// </summary>
		private int _currentOffsetY;

		/// <summary>
		/// When true, the before or after region spans the full width and the side regions are
		/// shortened to fit. When false, the side extents are taken off it instead. Both are reset
		/// to true on every createRegions call.
		/// </summary>
		private bool _beforeRegionHasPrecedence = true;
		private bool _afterRegionHasPrecedence = true;

		/// <summary>
		/// Keyed by the caller's string. A hyperlink and a cross-reference share this map, so the
		/// same key used for both kinds fails the cast in the second getter.
		/// </summary>
		private GenericMap _annotations = new GenericMap();

		public LogicalPage(RenderingContext rc, int logicalPageNumber, int physicalPageNumber) :
			base(rc) {
			_pageViewportArea = new PageViewportArea(rc);
			_pageReferenceArea = new PageReferenceArea(rc);

			_logicalPageNumber = logicalPageNumber;
			_physicalPageNumber = physicalPageNumber;
		}

		/// <summary>
		/// Must run after the block-progression dimension is known, or atTopOfPage compares against
		/// a stale value.
		/// </summary>
		public void initialiseOffset() {
			_currentOffsetY = this.allocation_block_progression_dimension;
		}

		public static bool getCompressed() {
			return _compressed;
		}

		public bool atTopOfPage() {
			return _currentOffsetY == allocation_block_progression_dimension;
		}


		public int getPageNumberLogical() {
			return _logicalPageNumber;
		}

		public void setLogicalPageNumber(int i) {
			this._logicalPageNumber = i;
		}

		public int getPageNumberPhysical() {
			return _physicalPageNumber;
		}

		public DocumentBase getDocument() {
			return _rc.getDocument();
		}

		/// <summary>
		/// Drops the rendering context. After this, getDocument and getOrCreateCrossReference fail
		/// until a new context is set.
		/// </summary>
		public void clear() {
			this._rc = null;
		}

		/// <summary>
		/// Returns the existing annotation for the key, or creates and stores one. Repeated calls
		/// with the same key therefore share a single object.
		/// </summary>
		public HyperlinkObject getOrCreateHyperlink(string key) {

			HyperlinkObject ret = (HyperlinkObject)_annotations[key];
			if (ret == null) {
				ret = new HyperlinkObject(0);
				_annotations[key] = ret;
			}

			return ret;
		}

		public CrossReferenceAnnotation getOrCreateCrossReference(RenderingContext rc, string key) {
			CrossReferenceAnnotation ret = (CrossReferenceAnnotation)_annotations[key];
			if (ret == null) {
				ret = new CrossReferenceAnnotation(0);
				_annotations[key] = ret;
			}
			return ret;
		}

		public GenericList getUsedRegions() {
			return _usedRegions;
		}

		public GenericMap getAnnotations() {
			return _annotations;
		}

		/// <summary>
		/// Odd means a logical page number not divisible by two, e.g. 1 is odd. isEvenPage is defined
		/// as the negation, so the two always disagree.
		/// </summary>
		public bool isOddPage() {
			return getPageNumberLogical() % 2 != 0;
		}

		public bool isEvenPage() {
			return !isOddPage();
		}

		public void setAreasPlacedFlag(bool b) {
			_anyAreasPlaced = b;
		}
		public bool anyAreasPlaced() {
			return _anyAreasPlaced;
		}

		public ObjectWithAttributes getReferenceArea() {
			return _pageReferenceArea;
		}

		/// <summary>
		/// Start, end, before and after regions are limited regions and never get columns. The body
		/// becomes a multi-column region only when the master gives a column count other than 1.
		/// With no master the count stays 1; the master is needed only to read column-gap.
		/// </summary>
		private FORegion createRegion(bool limited, string name, RegionTemplateInPageMaster master, eRegionType type) {
			int regionColumnCount = 1;
			int regionColumnGap;


			if (master != null) {
				regionColumnCount = master.get(Ids.COLUMN_COUNT).getInteger(master);
			}


			FORegion region = null;

			if (limited) {
				region = new LimitedRegion(_rc, name, type);
			}
			else // body
			{
				region = new FORegionBody(_rc, name, type, regionColumnCount);
				if (regionColumnCount != 1) // the region splits its width into the columns
				{
					regionColumnGap = master.get(Ids.COLUMN_GAP).getMps(this);
					region.setGap(regionColumnGap);
				}
			}
			region.setParent(this);
			return region;
		}

		/**
		 * Size the page viewport area and the page reference area from the page master.
		 */
		public LogicalPage setupViewportReferenceAreas(FOPageSequence ps, FOSimplePageMaster master) {

			// clear array that remembers all the regions used so that we can
			// traverse them for determining escapement etc.
			_usedRegions.Clear();
			_bodyRegions.Clear();
			_containingPageSequence = ps;

			// Resetting and re-reading every value from the master makes this safe to call again
			// when a page switches masters; see recreateRegions.
			_singlePageMasterName = master.get(Ids.MASTER_NAME).getString(master);

			int pageHeightInMPS = master.get(Ids.PAGE_HEIGHT).getMps(this);
			int pageWidthInMPS = master.get(Ids.PAGE_WIDTH).getMps(this);

			nonrotateablearea.height = pageHeightInMPS;
			nonrotateablearea.width = pageWidthInMPS;

			// Zero and negative sizes are both rejected, and they are logged before the exception
			// so the failure shows in the log as well.
			if (nonrotateablearea.height <= 0) {
				Logger.getLogger().severe("page height is zero");
				throw new IbexException("page height is zero");
			}
			if (nonrotateablearea.width <= 0) {
				Logger.getLogger().severe("page width is zero");
				throw new IbexException("page width is zero");
			}

			//---------------------------------------------------------------
			// compute the total page area
			//---------------------------------------------------------------
			_pageViewportArea.nonrotateablearea.width = nonrotateablearea.width;
			_pageViewportArea.nonrotateablearea.height = nonrotateablearea.height;



			_pageViewportArea.x = 0;
			// Coordinates grow upward from the bottom of the page, so the viewport origin is its
			// top-left corner at y = page height.
			_pageViewportArea.y = nonrotateablearea.height;




			_marginLeft = master.get(Ids.MARGIN_LEFT).getMps(this);
			_marginRight = master.get(Ids.MARGIN_RIGHT).getMps(this);
			_marginTop = master.get(Ids.MARGIN_TOP).getMps(this);
			_marginBottom = master.get(Ids.MARGIN_BOTTOM).getMps(this);



			_pageReferenceArea.appendAttributesFrom(master);
			// The page reference area's orientation is calculated relative to an unrotated parent,
			// and every region below inherits it.
			_pageReferenceArea.calcTraits(eReferenceOrientation.zero);
			
            // Margins are inset in page terms. For ninety degrees the top and right margins move
            // the origin. For example, with marginTop = 20, marginRight = 30 and a 800-high page,
            // x = 20 and y = 770.
            switch (_pageReferenceArea.traits_orientation)
            {
                case ibex4.constants.eReferenceOrientation.zero:
                case ibex4.constants.eReferenceOrientation.one_eighty:
                default:
                        _pageReferenceArea.x = _pageViewportArea.x + _marginLeft;
                        _pageReferenceArea.y = _pageViewportArea.y - _marginTop;
                        break;
                case  ibex4.constants.eReferenceOrientation.ninety:
                        _pageReferenceArea.x = _pageViewportArea.x + _marginTop;
                        _pageReferenceArea.y = _pageViewportArea.y - _marginRight;
                        break;
            }




			if (OrientationHelper.isHorizontal(_pageReferenceArea.traits_orientation)) {

				// A 600 x 800 page with 50 margins all round gives an inline dimension of 500 and
				// a block dimension of 700. A vertical orientation swaps which page side feeds
				// each dimension.
				_pageReferenceArea.allocation_inline_progression_dimension = _pageViewportArea.nonrotateablearea.width - _marginLeft - _marginRight;
				_pageReferenceArea.allocation_block_progression_dimension = _pageViewportArea.nonrotateablearea.height - _marginTop - _marginBottom;
			}
			else {
				_pageReferenceArea.allocation_inline_progression_dimension = _pageViewportArea.nonrotateablearea.height - _marginLeft - _marginRight;
				_pageReferenceArea.allocation_block_progression_dimension = _pageViewportArea.nonrotateablearea.width - _marginTop - _marginBottom;
			}

			// The areas are laid out by offsets: the viewport covers the page, and the reference
			// area sits inside it at the margins. Neither has borders or padding, so content and
			// allocation rectangles are the same.
			_pageViewportArea.allocation_inline_progression_dimension = _pageViewportArea.content_inline_progression_dimension = nonrotateablearea.width;
			_pageViewportArea.allocation_block_progression_dimension = _pageViewportArea.content_block_progression_dimension = nonrotateablearea.height;
			_pageViewportArea.allocation_offset_top_edge = this.y - _pageViewportArea.y;
			_pageReferenceArea.allocation_offset_left_edge = _pageReferenceArea.x - _pageViewportArea.x;
			_pageReferenceArea.allocation_offset_top_edge = _pageViewportArea.y - _pageReferenceArea.y;
			_pageReferenceArea.content_inline_progression_dimension = _pageReferenceArea.allocation_inline_progression_dimension;
			_pageReferenceArea.content_block_progression_dimension = _pageReferenceArea.allocation_block_progression_dimension;
			_pageViewportArea.setParent(this);
			_pageReferenceArea.setParent(_pageViewportArea);
			this.allocation_inline_progression_dimension = nonrotateablearea.width;
			this.allocation_block_progression_dimension = nonrotateablearea.height;
			return this;
		}

		/**
		 * Create the before, after, start and end regions of the page master and place them in
		 * the page reference area.
		 */
		public LogicalPage createStaticRegions(RenderingContext rc, FOSimplePageMaster master) {





			// The slot order is fixed: before, after, start, end, body. A null slot means the
			// master has no such region, but its region object is still created with exists()
			// false.
			RegionTemplateInPageMaster[] regions = master.getStaticRegions();

			RegionTemplateInPageMaster before = regions[0];
			RegionTemplateInPageMaster after = regions[1];
			RegionTemplateInPageMaster start = regions[2];
			RegionTemplateInPageMaster end = regions[3];

			_regionStart = createRegion(true, RegionNames.XSL_REGION_START, start, eRegionType.start);
			_regionEnd = createRegion(true, RegionNames.XSL_REGION_END, end, eRegionType.end);
			_regionBefore = createRegion(true, RegionNames.XSL_REGION_BEFORE, before, eRegionType.before);
			_regionAfter = createRegion(true, RegionNames.XSL_REGION_AFTER, after, eRegionType.after);

			// Must run before any extent or placement step, because placeRegion reads these flags.
			_beforeRegionHasPrecedence = true;
			_afterRegionHasPrecedence = true;


			if ((before != null) && !"true".Equals(before.get(Ids.PRECEDENCE).getString(before))) {
				_beforeRegionHasPrecedence = false;
			}

			if ((after != null) && !"true".Equals(after.get(Ids.PRECEDENCE).getString(after))) {
				_afterRegionHasPrecedence = false;
			}


			// Percentages for before and after extents resolve against the page height, and those
			// for start and end against the page width, regardless of rotation (see getExtent).

			// if the total document is rotated, extents should be interpreteted in document terms
			// so for example - the before and after regions use their width to determine the extent

			if (before != null) {
				_extentBefore = getExtent(before, ePercentRefersTo.nonrotatable_height);


				// exists() gates both lookups and the mutual extent subtraction during placement,
				// so it has to be set for all four regions before any of them is placed.
				_regionBefore.setExists(true);
			}

			if (after != null) {
				_extentAfter = getExtent(after, ePercentRefersTo.nonrotatable_height);

				_regionAfter.setExists(true);
			}

			if (start != null) {
				_extentStart = getExtent(start, ePercentRefersTo.nonrotatable_width);

				_regionStart.setExists(true);
			}

			if (end != null) {
				_extentEnd = getExtent(end, ePercentRefersTo.nonrotatable_width);
				_regionEnd.setExists(true);
			}


			//--------------------------------------------------------------
			// Place Regions
			//--------------------------------------------------------------

			if (before != null) {
				_regionBefore.appendAttributesFrom(before);
				_regionBefore.calcTraits(_pageReferenceArea.traits_orientation);
				_regionBefore.setName(before.get(Ids.REGION_NAME).getString(before));
				_usedRegions.Add(_regionBefore);
				placeRegion(_regionBefore);
			}

			if (after != null) {
				_regionAfter.appendAttributesFrom(after);
				_regionAfter.calcTraits(_pageReferenceArea.traits_orientation);
				_usedRegions.Add(_regionAfter);
				// The result held in s is not used.
				String s = after.get(Ids.REGION_NAME).getString(after);
				_regionAfter.setName(after.get(Ids.REGION_NAME).getString(after));
				placeRegion(_regionAfter);
			}

			if (start != null) {
				_regionStart.appendAttributesFrom(start);
				_regionStart.calcTraits(_pageReferenceArea.traits_orientation);
				_usedRegions.Add(_regionStart);
				_regionStart.setName(start.get(Ids.REGION_NAME).getString(start));
				placeRegion(_regionStart);
			}

			if (end != null) {
				_regionEnd.appendAttributesFrom(end);
				_regionEnd.calcTraits(_pageReferenceArea.traits_orientation);
				_usedRegions.Add(_regionEnd);
				_regionEnd.setName(end.get(Ids.REGION_NAME).getString(end));
				placeRegion(_regionEnd);
			}

			return this;
		}

		/**
		 * Create the body regions of the page master and place them in the page reference area.
		 */
		public LogicalPage createBodyRegions(RenderingContext rc, FOSimplePageMaster master) {
			foreach (RegionTemplateInPageMaster body in master.getBodyRegionTemplates()) {
				FORegion region = createRegion(false, RegionNames.XSL_REGION_BODY, body, eRegionType.body);
				placeBodyRegion(region, body);
				region.setExtensionRegionStart((FOExtensionRegionStart)placeExtensionRegion(new FOExtensionRegionStart(_rc, ElementNames.EXTENSION_REGION_START, eRegionType.extension_start), body.getExtensionRegionTemplateStart(), region, true));
				region.setExtensionRegionEnd((FOExtensionRegionEnd)placeExtensionRegion(new FOExtensionRegionEnd(_rc, ElementNames.EXTENSION_REGION_END, eRegionType.extension_end), body.getExtensionRegionTemplateEnd(), region, false));
				_bodyRegions.push_back(region);
				if (_regionBody == null) {
					_regionBody = region;
				}
			}
			return this;
		}

		private void placeBodyRegion(FORegion region, RegionTemplateInPageMaster body) {
			// Body margins are applied in the body's own orientation. For ninety degrees the right
			// margin shifts y and the top margin shifts x, and so on around the turn.
			if (body != null) {
				int bodyMarginLeft = body.get(Ids.MARGIN_LEFT).getMps(this);
				int bodyMarginRight = body.get(Ids.MARGIN_RIGHT).getMps(this);
				int bodyMarginTop = body.get(Ids.MARGIN_TOP).getMps(this);
				int bodyMarginBottom = body.get(Ids.MARGIN_BOTTOM).getMps(this);

                region.setExists(true);
                region.appendAttributesFrom(body);
                region.calcTraits(this._pageReferenceArea.traits_orientation);
                this._usedRegions.Add(region);
                region.setName(body.get(Ids.REGION_NAME).getString(body));

                // place the body region
                switch (region.traits_orientation) {
                    case ibex4.constants.eReferenceOrientation.zero:
                    default:
                        region.y = this._pageReferenceArea.y - bodyMarginTop;
                        region.x = this._pageReferenceArea.x + bodyMarginLeft;
                        break;
                    case ibex4.constants.eReferenceOrientation.ninety:
                        region.y = this._pageReferenceArea.y - bodyMarginRight;
                        region.x = this._pageReferenceArea.x + bodyMarginTop;
                        break;
                    case ibex4.constants.eReferenceOrientation.one_eighty:
                        region.y = this._pageReferenceArea.y - bodyMarginBottom;
                        region.x = this._pageReferenceArea.x + bodyMarginRight;
                        break;
                    case ibex4.constants.eReferenceOrientation.two_seventy:
                        region.y = this._pageReferenceArea.y - bodyMarginLeft;
                        region.x = this._pageReferenceArea.x + bodyMarginBottom;
                        break;
                }



				// if the body region is oriented differently to the reference area,
				// we need to play with the width and height parameters of the
				// body region
				// first, we'll assume that it IS parallel, and then change this in
				// necessary below
				if (OrientationHelper.areParallel(_pageReferenceArea.traits_orientation, region.traits_orientation))
				{
					region.allocation_block_progression_dimension = _pageReferenceArea.allocation_block_progression_dimension - bodyMarginTop - bodyMarginBottom;
					region.allocation_inline_progression_dimension = _pageReferenceArea.allocation_inline_progression_dimension - bodyMarginLeft - bodyMarginRight;
				} 
                else
				{
					region.allocation_inline_progression_dimension = _pageReferenceArea.allocation_block_progression_dimension - bodyMarginTop - bodyMarginBottom;
					region.allocation_block_progression_dimension = _pageReferenceArea.allocation_inline_progression_dimension - bodyMarginLeft - bodyMarginRight;
				}
			}

			setOffsetsFromPosition(region);
		}

		/// <summary>
		/// The extent of a region, with percentages referring to refers_to; the property's own
		/// refers-to is restored afterwards so the shared property is not left changed, and a
		/// read-only property is read as it is.
		/// </summary>
		private int getExtent(RegionTemplateInPageMaster region, ePercentRefersTo refers_to) {
			Property p = region.get(Ids.EXTENT);
			if (p.getIsReadOnly()) {
				return p.getMps(this);
			}
			ePercentRefersTo previous = p.setRefersTo(refers_to);
			int extent = p.getMps(this);
			p.setRefersTo(previous);
			return extent;
		}

		/// <summary>
		/// An extension region is as wide as its extent, like the side regions, and stands beside
		/// the body (before it for start, after it for end) at the body's height. The body writes
		/// it, so it is not one of the used regions.
		/// </summary>
		private FORegion placeExtensionRegion(FORegion x, RegionTemplateInPageMaster template, FORegion body, bool start) {
			if (template == null) {
				return null;
			}
			int extent = getExtent(template, ePercentRefersTo.nonrotatable_width);
			x.setExists(true);
			x.appendAttributesFrom(template);
			x.calcTraits(_pageReferenceArea.traits_orientation);
			x.setParent(this);
			x.x = start ? body.x - extent : body.x + body.allocation_inline_progression_dimension;
			x.y = body.y;
			x.allocation_inline_progression_dimension = extent;
			x.allocation_block_progression_dimension = body.allocation_block_progression_dimension;
			setOffsetsFromPosition(x);
			x.constructChildAreas(_rc);
			x.calculateContentRectangle();
			return x;
		}

		/// <summary>
		/// Regions are placed by position on the page (x from the left, y from the bottom, at the
		/// top edge); the layout reads their offsets inside the page reference area.
		/// </summary>
		private void setOffsetsFromPosition(FORegion region) {
			region.allocation_offset_left_edge = region.x - _pageReferenceArea.x;
			region.allocation_offset_top_edge = _pageReferenceArea.y - region.y;
		}

		/**
		 * Work out the content rectangles of the regions (and of their main, footnote and
		 * before-float areas), once every region has its dimensions.
		 */
		public LogicalPage calculateRegionContentRectangles() {
			// This waits until every region has its dimensions, because content rectangles depend
			// on them.
			foreach (FORegion region in _usedRegions) {
				region.constructChildAreas(_rc);
				region.calculateContentRectangle();
			}

            // A body with no master slot still has zero dimensions and fails here, so every master
            // must yield a positive body content area.
            if (_regionBody == null) {
                String s = "page master '" + _singlePageMasterName + "' has no region-body";
                Logger.getLogger().severe(s);
                throw new IbexException(s);
            }
            if (_regionBody.content_block_progression_dimension <= 0) {
                String s = "body region has block progression dimension <= 0";
                Logger.getLogger().severe(s);
                throw new IbexException(s);
            }
            if (_regionBody.content_inline_progression_dimension <= 0) {
                String s = "body region has inline progression dimension <= 0";
                Logger.getLogger().severe(s);
                throw new IbexException(s);
            }
			return this;
		}

		public LogicalPage calculateRegionTraits() {
			foreach(FORegion region in _usedRegions) {
				region.calcTraits(_pageReferenceArea.traits_orientation);
			}
			return this;
		}

		public FORegion getRegion(string name) {
			return getRegion(name, true);
		}

		public FORegion getRegion(string name, bool exceptionIfMissing) {
			// Custom names are matched first, then the standard XSL region names as a fallback. A
			// region is returned only if it exists, and the first match wins.
			if (_regionBefore.getExists() && _regionBefore.getName().Equals(name)) {
				return _regionBefore;
			}
			if (_regionAfter.getExists() && _regionAfter.getName().Equals(name)) {
				return _regionAfter;
			}
			if (_regionStart.getExists() && _regionStart.getName().Equals(name)) {
				return _regionStart;
			}
			if (_regionEnd.getExists() && _regionEnd.getName().Equals(name)) {
				return _regionEnd;
			}
			if (_regionBody.getExists() && _regionBody.getName().Equals(name)) {
				return _regionBody;
			}
			if (RegionNames.XSL_REGION_BODY.Equals(name) && _regionBody.getExists()) {
				return _regionBody;
			}
			if (RegionNames.XSL_REGION_AFTER.Equals(name) && _regionAfter.getExists()) {
				return _regionAfter;
			}
			if (RegionNames.XSL_REGION_BEFORE.Equals(name) && _regionBefore.getExists()) {
				return _regionBefore;
			}
			if (RegionNames.XSL_REGION_END.Equals(name) && _regionEnd.getExists()) {
				return _regionEnd;
			}
			if (RegionNames.XSL_REGION_START.Equals(name) && _regionStart.getExists()) {
				return _regionStart;
			}
			// With exceptionIfMissing false an unknown name yields null instead of throwing.
			if (exceptionIfMissing) {
				throw new IbexException(
					"an fo:flow references a page-master '" + _singlePageMasterName +
					"' which does not have a region with region-name='" + name + "'");
			}
			return null;
		}

		public override void dumpPosition() {
			foreach (FORegion region in _usedRegions) {
				region.dumpPosition();
			}
		}

		/**
		 * Retrieve the body region.
		 *
		 * @return body region or null if it does not exist.
		 */
		public PageViewportArea getPageViewportArea() {
			return _pageViewportArea;
		}

		public PageReferenceArea getPageReferenceArea() {
			return _pageReferenceArea;
		}

		public GenericList getBodyRegions() {
			return _bodyRegions;
		}

		public FORegion getBodyRegionFirst() {
			return _regionBody;
		}

		/// <summary>
		/// The body region with the given region-name, or null.
		/// </summary>
		public FORegion getBodyRegion(string name) {
			foreach (FORegion region in _bodyRegions) {
				if (name != null && name.Equals(region.getName())) {
					return region;
				}
			}
			return null;
		}

		/// <summary>
		/// True while no body region has anything laid out in it.
		/// </summary>
		public bool getHasNothingInBodyRegions() {
			foreach (FORegion region in _bodyRegions) {
				if (!region.getHasNothingInIt()) {
					return false;
				}
			}
			return true;
		}

		public FORegion getBodyRegion() {
			if (_regionBody.getExists()) {
				return _regionBody;
			}
			else {
				return null;
			}
		}

		/**
		 * Retrieve the header region
		 *
		 * @return header region or null if it does not exist.
		 */
		public FORegion getHeaderRegion() {
			if (_regionBefore.getExists()) {
				return _regionBefore;
			}
			else {
				return null;
			}
		}

		/**
		 * Retrieve the footer region.
		 *
		 * @return footer region or null if it does not exist.
		 */
		public FORegion getFooterRegion() {
			if (_regionAfter.getExists()) {
				return _regionAfter;
			}
			else {
				return null;
			}
		}





		/// <summary>
		/// Get the width of the content rectangle. The content rectangle is
		/// the area that holds the text and images.
		/// </summary>
		public int getContentRectangleWidth() {
			return _pageReferenceArea.allocation_inline_progression_dimension;
		}



		#region IDisposable Members

		/// <summary>
		/// Calling this twice is unsafe only if a region's Dispose is. The region fields stay set
		/// after disposal.
		/// </summary>
		public void Dispose() {
			_annotations.Clear();

			_rc = null;
			disposeOfCurrentPage();
			_usedRegions.Clear();
		}

		/// <summary>
		/// Releases the regions and what was laid out in them, once the page has been output. A
		/// second call does nothing, so the page can then still be disposed.
		/// </summary>
		public void disposeOfCurrentPage() {
			if (_regionsDisposed) {
				return;
			}
			_regionsDisposed = true;
			// Only the regions the master uses were given their child areas, so only they are
			// disposed.
			foreach (FORegion region in _usedRegions) {
				region.Dispose();
			}
		}

		#endregion





		/// <summary>
		/// Get the number of columns in the body.
		/// </summary>
		public int getColumnCountInBody() {
			// The region field is set only by createRegions; before that, the body is treated as a
			// single column.
			if (_regionBody == null) {
				return 1;
			}
			return _regionBody.getColumnCount();
		}


		public void setPageSequence(FOPageSequence s) {
			_containingPageSequence = s;
		}

		public FOPageSequence getPageSequence() {
			return _containingPageSequence;
		}







		#region Handle Region Placement

		/// <summary>
		/// Dispatch is on the page reference area's orientation, not the region's own. The region's
		/// own orientation only decides which dimension gets width and which gets height.
		/// </summary>
		private void placeRegion(FORegion region) {
			eReferenceOrientation orientation = _pageReferenceArea.traits_orientation;

			if (region == _regionBefore) {
				switch (orientation) {
					case eReferenceOrientation.zero:
						placeRegionBeforeZero();
						break;
					case eReferenceOrientation.ninety:
						placeRegionBeforeNinety();
						break;
					case eReferenceOrientation.one_eighty:
						placeRegionBeforeOneEighty();
						break;
					case eReferenceOrientation.two_seventy:
						placeRegionBeforeTwoSeventy();
						break;
				}
			}
			else if (region == _regionAfter) {
				switch (orientation) {
					case eReferenceOrientation.zero:
						placeRegionAfterZero();
						break;
					case eReferenceOrientation.ninety:
						placeRegionAfterNinety();
						break;
					case eReferenceOrientation.one_eighty:
						placeRegionAfterOneEighty();
						break;
					case eReferenceOrientation.two_seventy:
						placeRegionAfterTwoSeventy();
						break;
				}
			}
			else if (region == _regionStart) {
				switch (orientation) {
					case eReferenceOrientation.zero:
						placeRegionStartZero();
						break;
					case eReferenceOrientation.ninety:
						placeRegionStartNinety();
						break;
					case eReferenceOrientation.one_eighty:
						placeRegionStartOneEighty();
						break;
					case eReferenceOrientation.two_seventy:
						placeRegionStartTwoSeventy();
						break;
				}
			}
			else if (region == _regionEnd) {
				switch (orientation) {
					case eReferenceOrientation.zero:
						placeRegionEndZero();
						break;
					case eReferenceOrientation.ninety:
						placeRegionEndNinety();
						break;
					case eReferenceOrientation.one_eighty:
						placeRegionEndOneEighty();
						break;
					case eReferenceOrientation.two_seventy:
						placeRegionEndTwoSeventy();
						break;
				}
			}
			setOffsetsFromPosition(region);
		}






		#region 0 degrees


		/// <summary>
		/// With precedence, the header spans the full margin width. Without it, the start and end
		/// extents are carved off. For example, width 500 with a start of 40 and an end of 60 gives
		/// x = marginLeft + 40 and width 400.
		/// </summary>
		private void placeRegionBeforeZero() {
			//---------------------------------------------------------------
			// compute region vertical position
			// place top of region at top of page(minus margins and extent)
			//---------------------------------------------------------------
            _regionBefore.y = this._pageViewportArea.nonrotateablearea.height - this._marginTop;

			int width = 0;
			int height = _extentBefore;

			//---------------------------------------------------------------
			// compute horizontal position
			// place left of region at left of page(minus margins)
			//---------------------------------------------------------------
			_regionBefore.x = _marginLeft;
            width = _pageViewportArea.nonrotateablearea.width - this._marginLeft - this._marginRight;

			//---------------------------------------------------------------
			// if we don't have precendence (width)
			// then we set the width to the default and then
			// subtract any other regions.
			//---------------------------------------------------------------
			if (_beforeRegionHasPrecedence == false) {
				if (_regionStart.getExists()) {
					_regionBefore.x += this._extentStart;
					width -= this._extentStart;
				}
				if (_regionEnd.getExists()) {
					width -= this._extentEnd;
				}
			}

			if (OrientationHelper.isHorizontal(_regionBefore.traits_orientation)) {
				_regionBefore.allocation_inline_progression_dimension = width;
				_regionBefore.allocation_block_progression_dimension = height;
			}
			else {
				_regionBefore.allocation_inline_progression_dimension = height;
				_regionBefore.allocation_block_progression_dimension = width;
			}
		}

		private void placeRegionBeforeNinety() {
			//---------------------------------------------------------------
			// compute region vertical position
			// place top of region at top of page(minus margins and extent)
			//---------------------------------------------------------------
            _regionBefore.y = this._pageViewportArea.nonrotateablearea.height - this._marginTop;

			//---------------------------------------------------------------
			// compute horizontal position
			// place left of region at left of page(minus margins)
			//---------------------------------------------------------------
			_regionBefore.x = _marginLeft;


			int width = _extentBefore;
			int height = _pageViewportArea.nonrotateablearea.height 
				- _marginTop 
				- _marginBottom;

			//---------------------------------------------------------------
			// if we don't have precendence (width)
			// then we set the width to the default and then
			// subtract any other regions.
			//---------------------------------------------------------------
			if (_beforeRegionHasPrecedence == false) {
				if (_regionStart.getExists()) {
					height -= _extentStart;
				}
				if (_regionEnd.getExists()) {
					_regionBefore.y -= this._extentEnd;
					height -= this._extentEnd;
				}
			}

			if (OrientationHelper.isVertical(_regionBefore.traits_orientation)) {
				_regionBefore.allocation_block_progression_dimension = width;
				_regionBefore.allocation_inline_progression_dimension = height;
			}
			else {
				_regionBefore.allocation_block_progression_dimension = height;
				_regionBefore.allocation_inline_progression_dimension = width;
			}
		}

		private void placeRegionAfterZero() {
			//---------------------------------------------------------------
			// compute region vertical position
			// place bottom of region at bottom of page
			//---------------------------------------------------------------
			_regionAfter.y = _marginBottom + _extentAfter;
			
			int width = 0;
			int height = _extentAfter;

			//---------------------------------------------------------------
			// compute horizontal position
			// place left of region at left of page(minus margins)
			//---------------------------------------------------------------
			_regionAfter.x = _marginLeft;

            width = _pageViewportArea.nonrotateablearea.width - this._marginLeft - this._marginRight;

			//---------------------------------------------------------------
			// if we don't have precendence (width)
			// then we set the width to the default and then
			// subtract any other regions.
			//---------------------------------------------------------------
			if (_afterRegionHasPrecedence == false) {
				if (_regionStart.getExists()) {
					_regionAfter.x += _extentStart;
					width -= _extentStart;
				}
				if (_regionEnd.getExists()) {
					width -= _extentEnd;
				}
			}

			if (OrientationHelper.isHorizontal(_regionAfter.traits_orientation)) {
				_regionAfter.allocation_inline_progression_dimension = width;
				_regionAfter.allocation_block_progression_dimension = height;
			}
			else {
				_regionAfter.allocation_inline_progression_dimension = height;
				_regionAfter.allocation_block_progression_dimension = width;
			}
		}

		private void placeRegionAfterNinety() {
			//---------------------------------------------------------------
			// compute region vertical position
			// place top of region at top of page(minus margins and extent)
			//---------------------------------------------------------------
            _regionAfter.y = this._pageViewportArea.nonrotateablearea.height - this._marginTop;

			//---------------------------------------------------------------
			// place left of region at right of page(minus margins)
			//---------------------------------------------------------------
			_regionAfter.x = _pageViewportArea.nonrotateablearea.width - _marginRight - _extentAfter;

			int width = _extentAfter;
			int height = _pageViewportArea.nonrotateablearea.height - _marginTop - _marginBottom;

			//---------------------------------------------------------------
			// if we don't have precendence (width)
			// then we set the width to the default and then
			// subtract any other regions.
			//---------------------------------------------------------------
			if (_afterRegionHasPrecedence == false) {
				if (_regionStart.getExists()) {
					height -= _extentStart;
				}
				if (_regionEnd.getExists()) {
					_regionAfter.y -= _extentEnd;
					height -= _extentEnd;
				}
			}

			if (OrientationHelper.isVertical(_regionAfter.traits_orientation)) {
				_regionAfter.allocation_block_progression_dimension = width;
				_regionAfter.allocation_inline_progression_dimension = height;
			}
			else {
				_regionAfter.allocation_block_progression_dimension = height;
				_regionAfter.allocation_inline_progression_dimension = width;
			}
		}

		/// <summary>
		/// Start spans the body height minus the extents of any before or after region with
		/// precedence. Only the before extent moves its top down.
		/// </summary>
		private void placeRegionStartZero() {
			_regionStart.x = _marginLeft;

			int width = _extentStart;
			int height = _pageViewportArea.nonrotateablearea.height - _marginTop - _marginBottom;
			_regionStart.y = _pageViewportArea.nonrotateablearea.height - _marginTop;

			//---------------------------------------------------------------
			// regions with precedence take their extent off the height
			//---------------------------------------------------------------
			if (_regionBefore.getExists() && _beforeRegionHasPrecedence) {
				height -= _extentBefore;
				_regionStart.y -= _extentBefore;
			}
			if (_regionAfter.getExists() && _afterRegionHasPrecedence) {
				height -= _extentAfter;
			}

			if (OrientationHelper.isHorizontal(_regionStart.traits_orientation)) {
				_regionStart.allocation_inline_progression_dimension = width;
				_regionStart.allocation_block_progression_dimension = height;
			}
			else {
				_regionStart.allocation_inline_progression_dimension = height;
				_regionStart.allocation_block_progression_dimension = width;
			}
		}

		private void placeRegionStartNinety() {
			_regionStart.x = _marginLeft;
			_regionStart.y = _marginBottom + _extentStart;

			int width = _extentStart;
			int height = _pageViewportArea.nonrotateablearea.width - _marginLeft - _marginRight;

			if (_regionBefore.getExists() && _beforeRegionHasPrecedence) {
				height -= _extentBefore;
				_regionStart.x += _extentBefore;
			}
			if (_regionAfter.getExists() && _afterRegionHasPrecedence) {
				height -= _extentAfter;
			}

			if (OrientationHelper.isVertical(_regionStart.traits_orientation)) {
				_regionStart.allocation_inline_progression_dimension = width;
				_regionStart.allocation_block_progression_dimension = height;
			}
			else {
				_regionStart.allocation_inline_progression_dimension = height;
				_regionStart.allocation_block_progression_dimension = width;
			}
		}

		private void placeRegionEndZero() {
			int width = _extentEnd;
			int height = _pageViewportArea.nonrotateablearea.height - _marginBottom - _marginTop;
			_regionEnd.y = _pageViewportArea.nonrotateablearea.height - _marginTop;
			_regionEnd.x = _pageViewportArea.nonrotateablearea.width - _marginRight - _extentEnd;



			//---------------------------------------------------------------
			// if we don't have precendence (width)
			// then we set the width to the default and then
			// subtract any other regions.
			//---------------------------------------------------------------
			 if (_regionBefore.getExists() && _beforeRegionHasPrecedence) {
				 height -= _extentBefore;
				 _regionEnd.y -= this._extentBefore;
			 }
			 if (_regionAfter.getExists() && _afterRegionHasPrecedence) {
				 height -= _extentAfter;
			 }


			if (OrientationHelper.isHorizontal(_regionEnd.traits_orientation)) {
				_regionEnd.allocation_block_progression_dimension = height;
				_regionEnd.allocation_inline_progression_dimension = width;
			}
			else {
				_regionEnd.allocation_block_progression_dimension = width;
				_regionEnd.allocation_inline_progression_dimension = height;
			}
		}

		private void placeRegionEndNinety() {
			_regionEnd.x = _marginLeft;
			_regionEnd.y = _pageViewportArea.nonrotateablearea.height - _marginTop;

			int width = _extentEnd;
			int height = _pageViewportArea.nonrotateablearea.width - _marginLeft - _marginRight;


			//---------------------------------------------------------------
			// if we don't have precendence (width)
			// then we set the width to the default and then
			// subtract any other regions.
			//---------------------------------------------------------------
			if (_regionBefore.getExists() && _beforeRegionHasPrecedence) {
				height -= _extentBefore;
				_regionEnd.x += _extentBefore;
			}
			if (_regionAfter.getExists() && _afterRegionHasPrecedence) {
				height -= _extentAfter;
			}


			if (OrientationHelper.isVertical(_regionEnd.traits_orientation)) {
				_regionEnd.allocation_inline_progression_dimension = width;
				_regionEnd.allocation_block_progression_dimension = height;
			}
			else {
				_regionEnd.allocation_inline_progression_dimension = height;
				_regionEnd.allocation_block_progression_dimension = width;
			}
		}

		#endregion


		#region 180 degrees

		private void placeRegionBeforeOneEighty() {
			//---------------------------------------------------------------
			// compute region vertical position
			// place top of region at top of page(minus margins and extent)
			//---------------------------------------------------------------
			_regionBefore.y = _marginBottom + _extentBefore;

			int width = 0;
			int height = _extentBefore;

			//---------------------------------------------------------------
			// compute horizontal position
			// place left of region at left of page(minus margins)
			//---------------------------------------------------------------
			_regionBefore.x = _marginLeft;

            width = _pageViewportArea.nonrotateablearea.width - this._marginLeft - this._marginRight;

			//---------------------------------------------------------------
			// if we don't have precendence (width)
			// then we set the width to the default and then
			// subtract any other regions.
			//---------------------------------------------------------------
			if (_beforeRegionHasPrecedence == false) {
				if (_regionStart.getExists()) {
					width -= _extentStart;
				}
				if (_regionEnd.getExists()) {
					_regionBefore.x += _extentEnd;
					width -= _extentEnd;
				}
			}

			if (OrientationHelper.isHorizontal(_regionBefore.traits_orientation)) {
				_regionBefore.allocation_inline_progression_dimension = width;
				_regionBefore.allocation_block_progression_dimension = height;
			}
			else {
				_regionBefore.allocation_inline_progression_dimension = height;
				_regionBefore.allocation_block_progression_dimension = width;
			}
		}

		private void placeRegionAfterOneEighty() {
			//---------------------------------------------------------------
			// compute region vertical position
			// place top of region at top of page(minus margins)
			//---------------------------------------------------------------
			_regionAfter.y = _pageViewportArea.nonrotateablearea.height - _marginTop;


			int width = 0;
			int height = _extentAfter;


			//---------------------------------------------------------------
			// compute horizontal position
			// place left of region at left of page(minus margins)
			//---------------------------------------------------------------
			_regionAfter.x = _marginLeft;

            width = _pageViewportArea.nonrotateablearea.width - this._marginLeft - this._marginRight;

			//---------------------------------------------------------------
			// if we don't have precendence (width)
			// then we set the width to the default and then
			// subtract any other regions.
			//---------------------------------------------------------------
			if (_afterRegionHasPrecedence == false) {
				if (_regionStart.getExists()) {
					width -= _extentStart;
				}
				if (_regionEnd.getExists()) {
					_regionAfter.x += _extentEnd;
					width -= _extentEnd;
				}
			}

			if (OrientationHelper.isHorizontal(_regionAfter.traits_orientation)) {
				_regionAfter.allocation_inline_progression_dimension = width;
				_regionAfter.allocation_block_progression_dimension = height;
			}
			else {
				_regionAfter.allocation_inline_progression_dimension = height;
				_regionAfter.allocation_block_progression_dimension = width;
			}
		}

		private void placeRegionStartOneEighty() {
			int width = _extentStart;
			int height = _pageViewportArea.nonrotateablearea.height - _marginBottom - _marginTop;

			//---------------------------------------------------------------
			// compute region vertical position
			// top of region at top of page(minus margins)
			//---------------------------------------------------------------
			_regionStart.y = _pageViewportArea.nonrotateablearea.height - _marginTop;
			_regionStart.x = _pageViewportArea.nonrotateablearea.width - _marginRight - _extentStart;

			
			if(this._regionBefore.getExists() && _beforeRegionHasPrecedence) {
				height -= _extentBefore;
			}


			if (_regionAfter.getExists() && _afterRegionHasPrecedence) {
				_regionStart.y -= _extentAfter;
				height -= _extentAfter;
			}

			if (OrientationHelper.isHorizontal(_regionStart.traits_orientation)) {
				_regionStart.allocation_block_progression_dimension = height;
				_regionStart.allocation_inline_progression_dimension = width;
			}
			else {
				_regionStart.allocation_block_progression_dimension = width;
				_regionStart.allocation_inline_progression_dimension = height;
			}
		}

		private void placeRegionEndOneEighty() {
			_regionEnd.x = _marginLeft;

			int width = _extentEnd;
			int height = _pageViewportArea.nonrotateablearea.height - _marginTop - _marginBottom;
			_regionEnd.y = _pageViewportArea.nonrotateablearea.height - _marginTop;

		    if (_regionBefore.getExists() && _beforeRegionHasPrecedence) {
				 height -= _extentBefore;
		    }

		    if (_regionAfter.getExists() && _afterRegionHasPrecedence) {
				 _regionEnd.y -= _extentAfter;
				 height -= _extentAfter;
		    }



			if (OrientationHelper.isHorizontal(_regionEnd.traits_orientation)) {
				_regionEnd.allocation_inline_progression_dimension = width;
				_regionEnd.allocation_block_progression_dimension = height;
			}
			else {
				_regionEnd.allocation_inline_progression_dimension = height;
				_regionEnd.allocation_block_progression_dimension = width;
			}
		}

		#endregion


		#region 270 degrees

		/// <summary>
		/// At two hundred seventy degrees, before sits against the right margin and runs the full
		/// height unless it lacks precedence.
		/// </summary>
		private void placeRegionBeforeTwoSeventy() {
			//---------------------------------------------------------------
			// compute region vertical position
			// place bottom of region at bottom of page(plus margins and extent)
			//---------------------------------------------------------------
			int width = _extentBefore;
			int height = _pageViewportArea.nonrotateablearea.height - _marginBottom - _marginTop;

			//---------------------------------------------------------------
			// compute region vertical position
			// place bottom of region at bottom of page(plus margins and extent)
			//---------------------------------------------------------------
			_regionBefore.y = _pageViewportArea.nonrotateablearea.height - _marginTop;
			_regionBefore.x = _pageViewportArea.nonrotateablearea.width - _marginRight - _extentBefore;

			//---------------------------------------------------------------
			// if we don't have precendence (width)
			// then we set the width to the default and then
			// subtract any other regions.
			//---------------------------------------------------------------
			if (_beforeRegionHasPrecedence == false) {
				if (_regionStart.getExists()) {
					_regionBefore.y -= _extentStart;
					height -= _extentStart;
				}
				if (_regionEnd.getExists()) {
					height -= _extentEnd;
				}
			}

			if (OrientationHelper.isVertical(_regionBefore.traits_orientation)) {
				_regionBefore.allocation_block_progression_dimension = width;
				_regionBefore.allocation_inline_progression_dimension = height;
			}
			else {
				_regionBefore.allocation_block_progression_dimension = height;
				_regionBefore.allocation_inline_progression_dimension = width;
			}
		}

		private void placeRegionAfterTwoSeventy() {
			//---------------------------------------------------------------
			// compute region vertical position
			// place bottom of region at bottom of page(plus margins and extent)
			//---------------------------------------------------------------
			int width = _extentAfter;

			int height = _pageViewportArea.nonrotateablearea.height - _marginBottom - _marginTop;

			_regionAfter.y = _pageViewportArea.nonrotateablearea.height - _marginTop;
			_regionAfter.x = _marginLeft;

			//---------------------------------------------------------------
			// if we don't have precendence (width)
			// then we set the width to the default and then
			// subtract any other regions.
			//---------------------------------------------------------------
			if (_afterRegionHasPrecedence == false) {
				if (_regionStart.getExists()) {
					_regionAfter.y -= _extentStart;
					height -= _extentStart;
				}
				if (_regionEnd.getExists()) {
					height -= _extentEnd;
				}
			}

			if (OrientationHelper.isVertical(_regionAfter.traits_orientation)) {
				_regionAfter.allocation_block_progression_dimension = width;
				_regionAfter.allocation_inline_progression_dimension = height;
			}
			else {
				_regionAfter.allocation_block_progression_dimension = height;
				_regionAfter.allocation_inline_progression_dimension = width;
			}
		}

		/// <summary>
		/// After precedence moves x along, because in this orientation the after region lies on the
		/// left side.
		/// </summary>
		private void placeRegionStartTwoSeventy() {
			_regionStart.y = _pageViewportArea.nonrotateablearea.height - _marginTop;
			_regionStart.x = _marginLeft;

			int width = _extentStart;
			int height = _pageViewportArea.nonrotateablearea.width - _marginLeft - _marginRight;

			if (_afterRegionHasPrecedence && _regionAfter.getExists()) {
				_regionStart.x += _extentAfter;
				height -= _extentAfter;
			}

			if (_beforeRegionHasPrecedence && _regionBefore.getExists()) {
				height -= _extentBefore;
			}

			if (OrientationHelper.isVertical(_regionStart.traits_orientation)) {
				_regionStart.allocation_inline_progression_dimension = width;
				_regionStart.allocation_block_progression_dimension = height;
			}
			else {
				_regionStart.allocation_inline_progression_dimension = height;
				_regionStart.allocation_block_progression_dimension = width;
			}
		}

		private void placeRegionEndTwoSeventy() {
			_regionEnd.x = _marginLeft;

			_regionEnd.y = _marginBottom + _extentEnd;
			int width = _extentEnd;
			int height = _pageViewportArea.nonrotateablearea.width - _marginLeft - _marginRight;

			if (_regionAfter.getExists() && _afterRegionHasPrecedence) {
				_regionEnd.x += _extentAfter;
				height -= _extentAfter;
			}

			if (_regionBefore.getExists() && _beforeRegionHasPrecedence) {
				height -= _extentBefore;
			}

			if (OrientationHelper.isVertical(_regionEnd.traits_orientation)) {
				_regionEnd.allocation_inline_progression_dimension = width;
				_regionEnd.allocation_block_progression_dimension = height;
			}
			else {
				_regionEnd.allocation_inline_progression_dimension = height;
				_regionEnd.allocation_block_progression_dimension = width;
			}
		}

		#endregion

		#endregion


		#region digital signature handling

		/// <summary>
		/// Enable digital signature support. Note that this does not sign the document with
		/// any specific signature.
		/// </summary>
		public void enableDigitalSignature() {
			_digitalSignatureEnabled = true;
		}

		/// <summary>
		/// state if the digital signature support has been set.
		/// </summary>
		public bool isDigitalSignatureEnabled() {
			return _digitalSignatureEnabled;
		}

		#endregion

		#region page rendering support

		/// <summary>
		/// Regenerates the region data for this page, when the calling PageSequence used a different
		/// page master before.
		/// </summary>
		/// <param name="nameOfPageReferenceMaster">Name of the simple-page-master-reference in the page sequence.</param>
		public void recreateRegions(RenderingContext rc, FOPageSequence ps, string nameOfPageReferenceMaster) {
			StringToPageMasterMap pagemasters = getRC().getLayoutMasterSet().getPageMasters();

			FOSimplePageMaster spm = pagemasters[nameOfPageReferenceMaster] as FOSimplePageMaster;
			// An unknown master name throws before any state is cleared, so the page keeps its
			// previous layout.
			if(spm == null)
				throw new IbexException(" a fo:page-sequence uses " + Ids.names[Ids.MASTER_REFERENCE] + 
					" '" + nameOfPageReferenceMaster + "' which was not found");

			this.clearAttributes();
			this.appendAttributesFrom(spm);
			//creates the regions again according to the settings.
			this.setupViewportReferenceAreas(ps, spm).createStaticRegions(rc, spm)
				.createBodyRegions(rc, spm).calculateRegionContentRectangles().calculateRegionTraits();
			this.initialiseOffset();
		}
		#endregion

        

		#region IVisitable Members

		/// <summary>
		/// Only the regions in use are visited, in the same order they were placed.
		/// </summary>
		public void accept(IVisitor visitor) {
			this._usedRegions.accept(visitor);
		}

		#endregion
	}
}
