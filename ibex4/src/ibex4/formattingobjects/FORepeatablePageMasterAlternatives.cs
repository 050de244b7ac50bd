/*
 * Chooses a simple page master for each page from an ordered list of conditional page master
 * references, returning the master-reference of the first one that matches the shared
 * StateSummary. It can also report, without changing any state, which master a 'last' or 'only'
 * page would use. Page counting and the maximum-repeats limit come from
 * PageMasterWithMaximumRepeats.
 */
using ibex4.logging;
using ibex4.constants;
using ibex4.properties;
using ibex4.renderer;
using ibex4.collections;

namespace ibex4.formattingobjects
{
    internal 
    class FORepeatablePageMasterAlternatives : PageMasterWithMaximumRepeats 
    {
        private GenericList _alternatives = new GenericList();

        public FORepeatablePageMasterAlternatives(RenderingContext rc) : base (rc)
        {
        }

        public
        override string getCurrentSimplePageMasterName( StateSummary stateSummary )
        {
            string result = null;

            // The first pass calls matches with false, and the first matching reference in
            // document order wins.
            foreach(ConditionalPageMasterReference c in _alternatives)
            {
                if ( c.matches( stateSummary, false) )
                {
                    result = c.get(Ids.MASTER_REFERENCE).getString(c);
                    break;
                }
            }

            // If nothing matched, a second pass calls matches with true; result can still be null
            // when that pass also finds nothing.
            if ( result == null )
            {
                // The first-page flag is still set here because updateForNewPageCreation has not
                // yet run for this page.
                if ( stateSummary.isFirstPageInPageSequence() )
                {
                    Logger.getLogger().warning(
                        "Error in fo:repeatable-page-master-alternatives, no fo:conditional-page-master-reference matches for first page"
                    );
                }

                foreach(ConditionalPageMasterReference c in _alternatives)
                {
                    if ( c.matches( stateSummary, true) )
                    {
                        result = c.get(Ids.MASTER_REFERENCE).getString(c);
                        break;
                    }
                }
            }

            // Clearing the first-page flag only after matching lets the first page's references
            // see it; the page is counted even when result is null.
            stateSummary.updateForNewPageCreation(); 

            return result;
        }

        #region package private methods (called by various handlers)
        internal 
        void add( ConditionalPageMasterReference a )
        {
            _alternatives.push_back( a );
        }

        #endregion

        public string getNameOfPagePositionLastLayout( bool now_on_first_page ) 
        {
            if ( GenericList.empty(_alternatives) )
            {
                return null;
            }

            // Entries are read in order, and a 'last' entry is used only if no 'any' entry, or no
            // 'first' entry while on the first page, comes before it. Example: first→F followed by
            // last→L yields null on the first page and L on later pages.
            foreach(ConditionalPageMasterReference alternative in _alternatives)
            {
                string pp = alternative.get( Ids.PAGE_POSITION ).getString( alternative );

                if ( "last".Equals(pp) )
                {
                    return alternative.get( Ids.MASTER_REFERENCE ).getString( alternative );
                }
                else if ( now_on_first_page && "first".Equals( pp ) )
                {
                    return null;
                }
                else if ( "any".Equals( pp ) )
                {
                    return null;
                }
                // if pp is an empty string, this means 'page-position' is an unknown, and is a mis-match 
            }

            return null;
        }

        public string getNameOfPagePositionOnlyLayout()
        {
            if ( GenericList.empty(_alternatives) )
            {
                return null;
            }

            foreach(ConditionalPageMasterReference alternative in _alternatives)
            {
                // Only 'only' is looked for; every other page-position value, 'any' included, is
                // passed over.
                string pp = alternative.get( Ids.PAGE_POSITION ).getString( alternative );

                if ( "only".Equals(pp) )
                {
                    return alternative.get( Ids.MASTER_REFERENCE ).getString( alternative );
                }
                // if pp is an empty string, this means 'page-position' is an unknown, and is a mis-match 
            }

            return null;
        }

        public
        override void getAllSinglePageMasterNames( GenericList names )
        {
            // Appends every alternative's master reference to the caller's list, duplicates
            // included.
            if ( ! GenericList.empty( _alternatives ) )
            {
                foreach(ConditionalPageMasterReference alternative in _alternatives)
                {
                    string name = alternative.get( Ids.MASTER_REFERENCE ).getString( alternative );
                    names.push_back( name );
                }
            }
        }
    }
}
