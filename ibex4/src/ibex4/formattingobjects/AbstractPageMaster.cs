/*
 * Defines what every page master offers the layout: a name, a lookup of the simple page master to
 * use for a given page, and advancePageSequence to call once that page is committed. It also
 * provides reset to start the sequence over and a list of every simple master name the master can
 * produce.
 */
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    /// <summary>
    /// This is an intermediate class; it has two concrete sub-types
    /// FOSimplePageMaster
    /// FOPageSequenceMaster
    /// </summary>
    internal
    abstract class AbstractPageMaster : FormattingObject
    {
        private string _name;

        public AbstractPageMaster(RenderingContext rc, string name):base(rc)
        {
            _name = name;
        }

        public
        string getName(  )
        {
            return _name;
        }
        
        public
        void setName( string s )
        {
            _name = s;
        }
        
        public abstract string getCurrentSimplePageMasterName( int logicalPageNumber, bool forcingBlankPage, bool forcingLastPage );
        
        public abstract void advancePageSequence(  );

        /// <summary>
        /// Does nothing by default; masters that keep per-sequence state override it.
        /// </summary>
        public virtual void reset( )
        {
        }

        public abstract GenericList getAllSinglePageMasterNames(  );
    }
}
