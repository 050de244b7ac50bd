/*
 * Base for the entries of a page sequence master. Each entry answers per-page master lookups
 * against a StateSummary, reports when it is completed, and is advanced and reset by its
 * container. setContainer must be called before getParentName, which otherwise dereferences null.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal
    abstract class Subsequence : FormattingObject
    {
        private FOPageSequenceMaster _container;

        public Subsequence(RenderingContext rc) : base(rc)
        {
        }

        internal 
        void setContainer( FOPageSequenceMaster containingPageSequenceMaster )
        {
            _container = containingPageSequenceMaster;
        }
        public
        string getParentName(  )
        {
            return _container.getName();
        }

        public abstract string getCurrentSimplePageMasterName( StateSummary stateSummary );

        public abstract bool getIsCompleted( StateSummary stateSummary );

        public abstract void reset(  );

        public abstract void advancePageSequence(  );

        public abstract void getAllSinglePageMasterNames( ibex4.collections.GenericList names );
    }
}
