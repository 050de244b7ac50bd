namespace xslfo.masters {
    using System;
    using xslfo.collections;
    using xslfo.constants;
    using xslfo.properties;
    using xslfo.renderer;
    using torbera.logging;
    using xslfo.logical; /// <summary>
    /// <p>Represents a (not quite) fully runtime resolved repeatable-page-master-alternatives
    /// element.  This element can not resolve an ultimate final master reference without
    /// a potential reference to page-position="last" for the current simple page master
    /// subsequence yet to occur.  In such a case we have to
    /// just guess ahead
    /// </p>
    /// </summary>
    /// <seealso cref="xslfo.masters.Subsequence">Subsequence</seealso>
    class RepeatablePageMasterAlternatives : Subsequence {
        /// <summary>
        /// Kept in document order; the first matching alternative wins.
        /// </summary>
        private GenericList _alternatives = new GenericList();

        public RepeatablePageMasterAlternatives(RenderingContext rc) : base(rc) {
            }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void reset() {
        }

        /// <summary>
        /// Never completes, so PageSequenceMaster never advances past alternatives.
        /// </summary>
        public override bool completed() {
            return false;
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override String getCurrentSimplePageMasterName(StateSummary stateSummary) {
            // First pass is a strict match on the current page state.
            String result = null;
            foreach (ConditionalPageMasterReference cpmref in _alternatives) {
                if (cpmref.matches(stateSummary, false)) {
                    result = cpmref.@get((Int16)PropertyNumbers.MASTER_NAME).getString(cpmref);
                    break;
                }
            }
            // User may not have defined a suitable first page so let
            // us relax the constraints and just look for any old simple page master
            if (result == null) {
                // Only the first page is warned about; on later pages the relaxed pass runs
                // without a message.
                if (stateSummary.isFirstPageInPageSequence()) {
                    Logger.getLogger().warning("Error in fo:repeatable-page-master-alternatives, no fo:conditional-page-master-reference matches for first page");
                }
                // The second pass calls matches with true and looks for any relaxed match; result
                // stays null if none match.
                foreach (ConditionalPageMasterReference cpmref in _alternatives) {
                    if (cpmref.matches(stateSummary, true)) {
                        result = cpmref.@get((Int16)PropertyNumbers.MASTER_NAME).getString(cpmref);
                        break;
                    }
                }
            }
            // Runs after matching so that the first-page flag is still set while matching the
            // first page.
            stateSummary.updateForNewPageCreation();
            return result;
        }

        internal void add(ConditionalPageMasterReference r) {
            _alternatives.Add(r);
        }

        /// <summary>
        /// Indicates the simple page master subsequence name of
        /// the given type (or 'Last' if no such reference exists)
        /// or 'NULL' if a page-position="last" is invalid such
        /// as when nesting pagesequencemasters.
        /// </summary>
        /// <param name="nowOnFirstPage"></param>
        /// <returns></returns>
        public String NameOfPagePositionLastLayout(bool nowOnFirstPage) {
            // No alternatives means no last layout can be named.
            if ((_alternatives == null) || (_alternatives.size() == 0)) {
                return null;
            }
            // The search stops at the first decisive entry: a last entry returns its master name,
            // while a first entry on the first page, or any rest or any entry, returns null before
            // later entries are checked.
            foreach (ConditionalPageMasterReference cpmref in _alternatives) {
                String pos = cpmref.@get((Int16)PropertyNumbers.PAGE_POSITION).getString(cpmref);
                if ("last".Equals(pos)) {
                    String sname = cpmref.@get((Int16)PropertyNumbers.MASTER_NAME).getString(cpmref);
                    return sname;
                }
                else {
                    if (nowOnFirstPage && "first".Equals(pos)) {
                        return null;
                    }
                    else {
                        if ("rest".Equals(pos)) {
                            return null;
                        }
                        else {
                            if ("any".Equals(pos)) {
                                return null;
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
