/*
 * Holds the state of one fo:page-sequence while it is laid out. This includes a count of pages
 * made so far, a count of flow elements, its list of static contents, and two page-master
 * references. One reference is set through setPageMaster and the other through
 * setCreatingPageMaster. Flags record whether an initial page number has been assigned and whether
 * any flow has been output. The class itself only stores and returns these values; callers decide
 * when to increment or set them.
 */
using System;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.layout;
using xslfo.masters;
using xslfo.properties;
using xslfo.renderer;

namespace xslfo.logical {

    /// <summary>The PageSequence class represents the logical element fo:page-sequence.
    /// This class is an ObjectWithAttributes so should inherit all the attributes
    /// defined in the XSL spec for fo:page-sequence.
    /// </summary>

    internal class PageSequence : ObjectWithAttributes {

        private int _pageCountInSequence;
        /// <summary>
        /// Master consulted by NameOfPagePositionLastLayout; it is kept separate from _master,
        /// which is set through setPageMaster.
        /// </summary>
        private AbstractPageMaster _creatingPageMaster;
        private int _flowElementCount;
        private GenericList _staticContents = new GenericList();
        private AbstractPageMaster _master;
        private bool _initialPageNumberAssigned;
        private bool _anyFlowsOutput;

        public PageSequence(RenderingContext rc)
            : base(rc) {
        }

        public void setAnyFlowsOutput(bool b) {
            _anyFlowsOutput = b;
        }
        public bool getAnyFlowsOutput() {
            return _anyFlowsOutput;
        }

        public bool hasInitialPageNumberBeenAssigned() {
            return _initialPageNumberAssigned;
        }

        public void setInitialPageNumberAssigned(bool b) {
            _initialPageNumberAssigned = b;
        }
        public bool hasStaticContent() {
            return _staticContents.Count > 0;
        }

        public int getFlowElementCount() {
            return _flowElementCount;
        }

        public void incrementFlowElementCount() {
            _flowElementCount++;
        }

        public GenericList getStaticContents() {
            return _staticContents;
        }

        public void add(FOStaticContent fo) {
            _staticContents.Add(fo);
        }

        internal void setPageMaster(AbstractPageMaster p) {
            _master = p;
        }
        internal AbstractPageMaster getPageMaster() {
            return _master;
        }
        public void setCreatingPageMaster(AbstractPageMaster master) {
            _creatingPageMaster = master;
        }
        /// <summary>
        /// Returns null unless the creating master is a PageSequenceMaster, in which case the
        /// question is passed on to it unchanged.
        /// </summary>
        public String NameOfPagePositionLastLayout(bool nowOnFirstPage) {
            if (_creatingPageMaster == null) {
                return null;
            }
            if (!(_creatingPageMaster is PageSequenceMaster)) {
                // may be a SinglePageMaster
                return null;
            } else {
                PageSequenceMaster seqMast = (PageSequenceMaster)_creatingPageMaster;
                return seqMast.NameOfPagePositionLastLayout(nowOnFirstPage);
            }
        }

        /// <summary>
        /// Linear search comparing each static content's property 182 string with name. The first
        /// match wins, so a later static content with the same name is never returned; a null name
        /// returns null.
        /// </summary>
        public FOStaticContent getStaticContent(String name) {
            if (_staticContents == null || name == null) {
                return null;
            }
            foreach (FOStaticContent c in _staticContents) {
                String regname = c.get(182).getString(c);
                if (name.Equals(regname)) {
                    return c;
                }
            }
            return null;
        }

        public int getPageCountInSequence() {
            return _pageCountInSequence;
        }
        public void incPageCountInSequence() {
            _pageCountInSequence++;
        }
    }
}
