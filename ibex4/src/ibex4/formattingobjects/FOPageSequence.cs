/*
 * Holds the layout state of one page sequence. This covers its static-content children, two
 * page-master references, page and flow counters, flags for footnotes, marginalia, output flows
 * and initial page numbering, and a header offset in the intermediate format. Most members are
 * plain getters and setters that other layout code updates as the sequence is laid out. The two
 * page-position lookups pass through to the creating master only when that master is an
 * FOPageSequenceMaster.
 */
using ibex4.collections;
using ibex4.renderer;
using ibex4.logging;

namespace ibex4.formattingobjects {
	internal class FOPageSequence : FormattingObject {
		/// <summary>
		/// getHeaderOffset and setHeaderOffset expose the same value, but the field is also public
		/// and can be changed directly.
		/// </summary>
		public long _creating_intermediate_format_header_offset;
		private GenericList _staticContents = new GenericList();
		private int _pageSequenceCountWithinDocument;
		private bool _containsFootnotes;
		private bool _containsMarginalia;
		private FOTitle _title;
		private int _pageCountInSequence;
		/// <summary>
		/// This field is separate from _master: setCreatingPageMaster sets it, and it is the only
		/// master the page-position lookups read.
		/// </summary>
		private AbstractPageMaster _creatingPageMaster;
		private int _flowElementCount;
		private AbstractPageMaster _master;
		private bool _initialPageNumberAssigned;
		private bool _anyFlowsOutput;

		public FOPageSequence(RenderingContext rc) : base(rc) { }

		public void setAnyFlowsOutput(bool b) { _anyFlowsOutput = b; }
		public bool getAnyFlowsOutput() { return _anyFlowsOutput; }

		public bool hasInitialPageNumberBeenAssigned() { return _initialPageNumberAssigned; }

		public void setInitialPageNumberAssigned(bool b) { _initialPageNumberAssigned = b; }

		/// <summary>
		/// Becomes true after the first add call.
		/// </summary>
		public bool hasStaticContent() { return _staticContents.Count > 0; }

		public int getFlowElementCount() { return _flowElementCount; }
		public void incrementFlowElementCount() { _flowElementCount++; }

		public GenericList getStaticContents() { return _staticContents; }

		public void add(FOStaticContent fo) {
			_staticContents.push_back(fo);
		}

		internal void setAbstractPageMaster(AbstractPageMaster p) {
			_master = p;
		}
		internal AbstractPageMaster getPageMaster() { return _master; }

		/// <summary>
		/// Returns this so the call can be chained.
		/// </summary>
		public FOPageSequence setCreatingPageMaster(AbstractPageMaster master) {
			_creatingPageMaster = master;
			return this;
		}

		/// <summary>
		/// Returns null when there is no creating master or it is not an FOPageSequenceMaster;
		/// otherwise it returns that master's answer for now_on_first_page.
		/// </summary>
		public string getNameOfPagePositionLastLayout(bool now_on_first_page) {
			if (_creatingPageMaster == null) {
				return null;
			}
			if (!(_creatingPageMaster is FOPageSequenceMaster)) {
				return null;
			}
			FOPageSequenceMaster page_sequence_master = (FOPageSequenceMaster)_creatingPageMaster;
			return page_sequence_master.getNameOfPagePositionLastLayout(now_on_first_page);
		}

		public string getNameOfPagePositionOnlyLayout() {
			if (_creatingPageMaster == null) {
				return null;
			}
			if (!(_creatingPageMaster is FOPageSequenceMaster)) {
				return null;
			}
			FOPageSequenceMaster page_sequence_master = (FOPageSequenceMaster)_creatingPageMaster;
			return page_sequence_master.getNameOfPagePositionOnlyLayout();
		}

		/// <summary>
		/// Searches linearly, comparing name with each child's property 177 string using
		/// case-sensitive ordinal equality. The first match wins when names repeat, and a null name
		/// returns null.
		/// </summary>
		public FOStaticContent getStaticContent(string name) {
			if (_staticContents == null || name == null) {
				return null;
			}
			string flownAs;
			foreach (FOStaticContent staticContent in _staticContents) {
				flownAs = staticContent.get(177).getString(staticContent);
				if (name.Equals(flownAs)) {
					return staticContent;
				}
			}
			return null;
		}

		public int getPageCountInSequence() {
			return _pageCountInSequence;
		}
		public void incPageCountInSequence() { _pageCountInSequence++; }

		public void setTitle(FOTitle title) {
			_title = title;
		}

		public override string getDescriptionForErrorMessages() {
			return "page-sequence";
		}

		public bool getContainsFootnotes() { return _containsFootnotes; }
		public void setContainsFootnotes(bool contains) { _containsFootnotes = contains; }

		public void setContainsMarginalia(bool contains) { _containsMarginalia = contains; }

		public void setPageSequenceCountWithinDocument(int value) { _pageSequenceCountWithinDocument = value; }
		public int getPageSequenceCountWithinDocument() { return _pageSequenceCountWithinDocument; }

		public long getHeaderOffset() { return _creating_intermediate_format_header_offset; }
		public void setHeaderOffset(long value) { _creating_intermediate_format_header_offset = value; }
	}
}
