namespace xslfo.formattingobjects{
	using System;
	using System.Diagnostics;
	
	using xslfo.interfaces;
	using xslfo.logical;
	using xslfo.layout;
	using xslfo.utils;
	using xslfo.renderer;
	using xslfo.collections;
	using xslfo.stackers;
	using xslfo.constants;
	
	/// <summary>
	/// Holds the lines of one block. Unformatted lines are the input to text formatting; formatted
	/// lines are the wrapped result that gets split across pages, stacked and positioned.
	/// </summary>
	internal class LineSet : ObjectWithAttributes, ACompositeChild, Estimateable, ICloneable, IUsePropertiesOfParent, AnObjectWhichDoesNotCreateAreas, AnObjectWhichCanBeSplit, IPDFWritable, IVisitable {
		
		#region instance variables
		/// <summary>
		/// Caches getEstimatedDepth. Every mutator clears it, and so do the list getters, because
		/// callers can change the returned lists directly.
		/// </summary>
		private bool _estimateIsCurrent = false;
		
		private bool _formatted = false;
		
		/// <summary>lines directly below this (aka Lines with a FOLineFormatter assigned)</summary>
		private GenericList _unformattedLines = new GenericList();
		
		/// <summary>lines directly below this (aka Lines with a FOLineUnformatter assigned)</summary>
		private GenericList _formattedLines = new GenericList();
		#endregion
		
		/// <summary>
		/// constructor
		/// </summary>
		public LineSet(RenderingContext rc, FOBlock parent) : base(rc) {
			setParent(parent);
			appendAttributes(parent);
		}
		
		public override Object Clone() {
			LineSet clone = (LineSet)base.Clone();
			if (_unformattedLines != null) clone._unformattedLines = (GenericList)_unformattedLines.Clone();
			if (_formattedLines != null) clone._formattedLines = (GenericList)_formattedLines.Clone();
			return clone;
		}
		
		public bool hasUnformattedLines() { return _unformattedLines.Count > 0; }
		/// <summary>
		/// add a FOLine
		/// </summary>
		/// <param name="line"> a FOLine</param>
		public void addUnformattedLine(FOLine line) {
			if (line != null) {
				_unformattedLines.Add(line);
				line.setParent(this);
				_estimateIsCurrent = false;
			}
		}
		
		public void addFormattedLine(FOLine line) {
			if (line != null) {
				_formattedLines.Add(line);
				line.setParent(this);
				_estimateIsCurrent = false;
			}
		}
		
		public void insertFormattedLine(int pos, FOLine line) {
			if (line != null) {
				_formattedLines.Insert(pos, line);
				line.setParent(this);
				_estimateIsCurrent = false;
			}
		}
		
		public int getFormattedLineCount() { return _formattedLines.Count; }
		public int getUnformattedLineCount() { return _unformattedLines.Count; }
		public FOLine removeLastFormattedLine() {
			_estimateIsCurrent = false;
			return (FOLine) _formattedLines.RemoveLast();
		}
		public void clearFormattedLines() {
			_estimateIsCurrent = false;
			_formattedLines.Clear();
		}
		public GenericList getFormattedLines() {
			_estimateIsCurrent = false;
			return _formattedLines;
		}
		public GenericList getUnformattedLines() {
			_estimateIsCurrent = false;
			return _unformattedLines;
		}
		
		public bool hasBeenFormatted() { return _formatted; }
		public void markAsFormatted() { _formatted = true; }
		
		public bool getHasDynamicContent()  { return true; }
		
		private bool keepTogetherNotAtTopOfPage(FOBlock parent, bool atTopOfPage, int mps) {
			if (parent == null) return false;
			// Keep-together only blocks a split away from the top of the page, and only when the
			// content BPD exceeds mps. At the top of a page, moving the block to the next page
			// would not help, so a split is allowed.
			if (parent.keepTogetherInPageOrColumn(mps) && !atTopOfPage && (area_content_blockProgressionDimension > mps)) {
				return true;
			}
			return false;
		}
		private bool noFormattedLines() {
			return (_formattedLines == null) || (_formattedLines.size() == 0);
		}
		/// <summary>
		/// Two rules must hold: the first `orphans` lines must fit in mps, and at least `widows`
		/// lines must remain after them. With 5 lines, orphans 2 and widows 2, 5-2=3 is at least 2,
		/// so the split is allowed; with 3 lines, 3-2=1, so it is not.
		/// </summary>
		private bool splitWouldSatisfyWidowOrphanRequirements(int mps, int widows, int orphans) {
			int totalBPD = 0;
			for (int i=0; i < orphans && i < _formattedLines.Count; i++) {
				FOLine line = ((FOLine) _formattedLines[i]);
				totalBPD += line.area_blockProgressionDimension;
			}
			if (totalBPD > mps) return false;
			
			if (_formattedLines.Count - orphans < widows ) return false;
			return true;
		}
		/// about when a LineSet can be split
		/// <ul>
		///   <li>can't be split if keep_together is a non-zero length</li>
		///   <li>can't be split to avoid widows / orphans if the combined height of the first "orphans" lines is greater than the available space</li>
		/// </ul>
		public bool canBeSplit(GetAreaContext context) {
			FOBlock parent = (FOBlock) getParent();
			if ( keepTogetherNotAtTopOfPage(parent, context.atTopOfPage, context.mps)
			     || noFormattedLines()) return false;
			// A single line is never reported as splittable here. getArea still takes it when at
			// the top of the page.
			if (_formattedLines.size() == 1) return  false;
			int orphans = get(Constants.orphans).getInteger();
			int widows  = get(Constants.widows ).getInteger();
			if (!splitWouldSatisfyWidowOrphanRequirements(context.mps, widows, orphans)) return false;
			return true;
		}
		
		/// <summary>
		/// Moves lines from the front of this set into head while the remaining space stays
		/// strictly positive. With space 30 and lines 12,12,12, two lines move and 6 is left. With
		/// lines 15,15, only one moves, because 30-15-15 reaches 0.
		/// </summary>
		private void getArea(int inlineProgressionDimension, bool atTopOfPage, LineSet head) {
			GenericList formattedLines = getFormattedLines();
			int totalHeight = inlineProgressionDimension;
			int linesAdded  = 0;
			while (formattedLines.Count > 0) {
				FOLine line = (FOLine) formattedLines.first();
				int height = line.getBlockProgressionDimension();
				if (totalHeight - height <= 0) break;
				totalHeight -= height;
				linesAdded  += 1;
				head.addFormattedLine(line);
				formattedLines.RemoveFirst();
			}
		}
		
		/// returns the head-end of a LineSet that can be obtained by
		/// splitting this LineSet into two. Returns null if no split is possible.
		/// Precondition: canBeSplit returned true
		/// if atTopOfPage then, because of keep_together.within_page even
		/// single-line LineSets are "splittable"
		/// Note: The column-count property (deprecated in the XSL WD for 2001-12-27)
		/// is dealt with at a higher level.
		public LineSet getArea(RenderingContext rc, FOBlock parent, int mps, bool atTopOfPage, int widows, int orphans) {
			_estimateIsCurrent = false;
			if (keepTogetherNotAtTopOfPage(parent, atTopOfPage, mps) || noFormattedLines()) return null;
			LineSet head = new LineSet(rc, parent);
			head.appendAttributes(this);
			head.setAreaFieldsFrom(this);
			int lineCount = _formattedLines.Count;
			if (lineCount == 1) {
				if (!atTopOfPage) return null;
				getArea(mps, atTopOfPage, head);
			} else {
				// At the top of the page the widow and orphan rules are waived, so that something
				// is placed.
				if ((!splitWouldSatisfyWidowOrphanRequirements(mps, widows, orphans)) && !atTopOfPage) {
					return null;
				} else {
					getArea(mps, atTopOfPage, head);
				}
			}
			// Null means not even the first line fitted, and this set keeps all its lines.
			if (head.getFormattedLineCount() == 0) return null;
			head.recalcOwnBPD(rc);
			this.recalcOwnBPD(rc);
			// Once lines have moved to head, the remainder has no unformatted lines.
			// hasUnformattedLines then reports false, and later passes work from the formatted
			// lines only.
			if (head.getFormattedLines().Count > 0) _unformattedLines.Clear();
			return head;
		}
		
		public override void dumpPosition() {
			Trace.IndentLevel++;
			foreach (FOLine line in _formattedLines) line.dumpPosition();;
			Trace.IndentLevel--;
		}
		
		///<summary> Lines without any formattedLines are not going to fit in without forcing
		///certain content off the edge. Lines with a first line not yet set don't have
		///anything interesting to consider.</summary>
		public bool willAnyContentFitInWithoutForcing(int mps) {
			// An empty set counts as fitting.
			if (_formattedLines == null || _formattedLines.Count == 0) return true; // no interesting content here
			FOLine firstline = (FOLine) _formattedLines[0];
			return firstline.willAnyContentFitInWithoutForcing(mps);
		}
		
		public void calculateTraitsRecursively(RenderingContext rc, eReferenceOrientation orientationOfParent) {
			calcTraits(orientationOfParent);
			foreach (FOLine line in _unformattedLines) {
				line.calculateTraitsRecursively(rc, orientationOfParent);
			}
		}
		
		/// <summary>
		/// The formatted list then holds the same line objects as the unformatted list, not copies.
		/// </summary>
		public void copyUnformattedLinesToFormatted() {
			_estimateIsCurrent = false;
			_formattedLines.Clear();
			_formattedLines.AddRange(_unformattedLines);
		}
		
		public bool isAbsolutelyPositioned() { return false; }
		
		public void positionChildObjects(RenderingContext rc, eReferenceOrientation orientation) {
			// Nothing to lay out. BPD is still recalculated, which gives 0 from the empty
			// formatted list.
			if (_unformattedLines.Count < 1 && _formattedLines.Count == 0) {
				recalcOwnBPD(rc); // not sure this is right, but code elsewhere doesn't work if BPD = 0
				return;
			}
			ObjectWithAttributes p = getParent();
			
			ITextFormatter tf = rc.getTextFormatter(this);
			// The formatter fills _formattedLines from the unformatted lines. If it produces none,
			// stacking is skipped.
			tf.formatToInlineProgressionDimension(rc, area_content_inlineProgressionDimension, this);
			
			if (_formattedLines.Count < 1) {
				recalcOwnBPD(rc); // not sure this is right, but code elsewhere doesn't work if BPD = 0
				return;
			}
			
			// Stacking sets each line's height first. spaceOut then places the lines from the
			// content origin, and recalcOwnBPD sums the heights.
			LineStacker ls = LineStackerFactory.make(rc, this, p.traits_orientation);
			ls.stack(rc, (FOBlock) p, getFormattedLines());
			
			ls.spaceOut(this, area_content_x, area_content_y);
			recalcOwnBPD(rc);
		}
		
		public override void offsetChildren(int x, int y) {
			foreach (FOLine line in _formattedLines) {
				line.offsetObject(x, y);
				line.offsetChildren(x, y);
			}
		}
		
		public int getEstimatedDepth() {
			if (_estimateIsCurrent) return area_estimate;
			area_estimate = 0;
			// if we've done a word wrap better use that info for better info for later...
			if (_formattedLines.Count > 0) {
				foreach (FOLine line in _formattedLines) {
					area_estimate += line.getEstimatedDepth();
				}
			} else {
				int estimate, charCount;
				foreach (FOLine line in _unformattedLines) {
					estimate = line.getEstimatedDepth();
					charCount = line.getEstimatedCharCount();
					if (charCount > 0) {
						area_estimate += estimate;
					}
				}
			}
			_estimateIsCurrent = true;
			return area_estimate;
		}
		
		/// if this area was used for my parent GetArea call then my
		/// width might have changed.
		/// Used to determine if when we recalcOwnBPD it was because the area's width changed
		/// or because someone changed the area BPD
		/// <hr/>
		/// This makes a -huge- difference when the page says portrait / landscape and then
		/// turns around and says 'it doesn't matter'...
		public bool hasWidthChanged()   {
			// Only answers for a set that has formatted lines and no unformatted ones. Any other
			// set reports false.
			if (!hasUnformattedLines() && (getFormattedLineCount() > 0)) {
				FOLine line = (FOLine) getFormattedLines().first();
				if (line.area_inlineProgressionDimension != this.area_inlineProgressionDimension) return true;
			}
			return false;
		}
		
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
			area_blockProgressionDimension = 0;
			for (int i=0; i < _formattedLines.Count; i++) {
				FOLine line = (FOLine) _formattedLines[i];
				area_blockProgressionDimension += line.area_blockProgressionDimension;
			}
		}
		
		public void performPostLayoutExpansionAndAlignmentOfChildren(RenderingContext rc) {
			if (_formattedLines == null) return;
			foreach (FOLine line in _formattedLines) {
				line.performPostLayoutExpansionAndAlignmentOfChildren(rc);
			}
		}
		
		public void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
			AlignmentHelperForLineSet alignment = rc.getVerticalAlignmentHelper(this);
			if (alignment != null) alignment.align(rc, this);
		}
		
		/// <summary>
		/// True when the line count lies strictly between widows and widows+orphans. With widows 2
		/// and orphans 2, 3 lines gives true, while 2 or 4 lines give false.
		/// </summary>
		public bool widowsAndOrphansPreventSplit(int widows, int orphans) {
			if (_formattedLines !=  null) {
				int lineCount = _formattedLines.size();
				if ((lineCount > widows) && (lineCount < widows + orphans)) return true;
			}
			return false;
		}
		
		public void getLengthOfLongestLineForTableAutoFormat(MinContent mc) {
			if (_formattedLines != null && _formattedLines.size() > 0) {
				foreach (FOLine line in _formattedLines) {
					line.getLengthOfLongestLineForTableAutoFormat(mc);
				}
			} else if (_unformattedLines != null && _unformattedLines.size() > 0) {
				foreach (FOLine line in _unformattedLines) {
					line.getLengthOfLongestLineForTableAutoFormat(mc);
				}
			}
		}
		
		public void getNestedFootnoteAnchorIds(GenericList here) {
			if (_formattedLines!=null && _formattedLines.size() > 0) {
				foreach (FOLine line in _formattedLines) {
					line.getNestedFootnoteAnchorIds(here);
				}
			}
		}
		
		public xslfo.interfaces.IPDFWriter getWriter() { return xslfo.destinations.pdf.writers.PDFLineSetWriter.instance(); }
		public int getImpliedIPD() {
			int rVal = 0;
			if (_formattedLines != null) {
				foreach (FOLine line in _formattedLines) {
					rVal = Math.Max(rVal, line.getImpliedIPD());
				}
			}
			return rVal;
		}
		public void combine(LineSet other) {
			// Only unformatted lines are merged. The formatted lines and the estimate flag are
			// left as they are.
			if (other._unformattedLines != null) this._unformattedLines.AddRange(other._unformattedLines);
		}
		
		public void formatWithIntrusion(PositioningContext pc, int effectiveIntrusion, ObjectWithAttributes container, int cumulativeBlockProgressionDimension, eReferenceOrientation orientation) {
			area_startIntrusion = effectiveIntrusion;
			this.invalidateIndentCaches();
			area_x = container.area_content_x;
			// An intrusion shifts the content start by effectiveIntrusion and narrows the width by
			// the same amount. y is the container top minus the depth already stacked above this
			// set.
			area_content_x = area_x + area_startIntrusion;
			area_y = area_content_y = container.area_content_y - cumulativeBlockProgressionDimension;
			area_inlineProgressionDimension = container.area_content_inlineProgressionDimension - area_startIntrusion;
			area_content_inlineProgressionDimension = area_inlineProgressionDimension;
			positionChildObjects(pc.rc, orientation);
		}
		public void accept(IVisitor visitor) {
			visitor.visit(this);
			if (_formattedLines != null) _formattedLines.accept(visitor);
		}
	}
}
