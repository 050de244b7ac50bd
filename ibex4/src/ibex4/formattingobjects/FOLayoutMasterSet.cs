/*
 * Collects the page masters and flow maps declared in a layout master set, each keyed by name so
 * later lookups can find them. Simple page masters and page sequence masters share one map, so a
 * name must be unique across both kinds.
 */
using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects.flowmaps;
using ibex4.constants;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal
    class FOLayoutMasterSet : FormattingObject
    {
        public FOLayoutMasterSet(RenderingContext rc) : base(rc)
        {
        }

        private StringToPageMasterMap _pageMasters = new StringToPageMasterMap(  );
        private GenericMap _flowmaps = new GenericMap(  );

        public 
        void addPageMaster( FOSimplePageMaster master )
        {
            // A duplicate name is rejected rather than overwritten, and the check also covers page
            // sequence masters because both overloads write to the same map.
            if ( _pageMasters.ContainsKey( master.getName() ) )
            {
                throw new IbexException("attempted to add two Page Masters with same name [" + master.getName() + "]");
            }

            _pageMasters[ master.getName() ] = master;
        }

        public
        void addPageMaster( FOPageSequenceMaster master )
        {
            if ( _pageMasters.ContainsKey( master.getName() ) )
            {
                throw new IbexException("attempted to add two Page Masters with same name [" + master.getName() + "]");
            }

            _pageMasters[ master.getName() ] = master;
        }

        public
        void addFlowMap( FOFlowMap flowmap )
        {
            string flowmap_name = flowmap.get( Ids.FLOW_MAP_NAME ).getString( flowmap );
            
            // A flow map without a name could never be looked up, so it is rejected; flow-map
            // names are not checked for duplicates here.
            if ( flowmap_name == null )
            {
                throw new IbexException("fo:flow-map has no flow-map-name");
            }

            _flowmaps[ flowmap_name ] = flowmap;
        }

        public
        StringToPageMasterMap getPageMasters(  )
        {
            return _pageMasters;
        }

        public
        GenericMap getFlowMaps(  )
        {
            return _flowmaps;
        }
    }
}
