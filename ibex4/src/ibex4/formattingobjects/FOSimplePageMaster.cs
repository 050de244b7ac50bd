/*
 * Holds the regions of one simple page master: up to four static regions in fixed slots and any
 * number of body regions. Every region is also indexed by its region-name, so names stay unique
 * within the master. As a page master it always answers with its own name, and advancing does
 * nothing, so every page gets the same layout.
 */
using ibex4.collections;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.constants;
using ibex4.properties;
using ibex4.renderer;
using ibex4.masters;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects
{
    internal
    class FOSimplePageMaster : AbstractPageMaster
    {
        /// <summary>
        /// Every region keyed by region-name, static and body alike; used for duplicate checks and
        /// name lookups.
        /// </summary>
        private GenericMap _regionsByName = new GenericMap(  );
        /// <summary>
        /// Static regions by slot index, 0 to 3.
        /// </summary>
        private RegionTemplateInPageMaster [] _static_regions = new RegionTemplateInPageMaster[4];
        private GenericList _body_regions = new GenericList();
        
        public FOSimplePageMaster(RenderingContext rc, string name) : base(rc, name)
        {

        }

        public
        void addRegion( int index, RegionTemplateInPageMaster region )
        {
            Property p = region.get( Ids.REGION_NAME );

            string name = p.getString( region );

            if ( _regionsByName.Contains( name ) )
            {
                throw new IbexException(
                    region.getXMLLocation() + 
                    " Attempted to add region with name '" + name + 
                    "' to simple page master '" + getName() + 
                    "' more than once "
                    );
            }

            // An index of -1 marks a body region, which may repeat; any other index picks a static
            // slot, and a value outside 0 to 3 makes the array access throw.
            if ( index == -1 )
            {
                _body_regions.push_back( region );
            }
            else
            {
                // Each static slot takes one region, so a second region for the same slot is
                // rejected even when its name differs.
                if ( _static_regions[index] != null )
                {
                    throw new IbexException(
                        region.getXMLLocation() + 
                        " Attempted to add two regions of the same type to simple page master '" + getName() + "'"
                        );
                }

                _static_regions[index] = region;
            }

            // The name is registered only after both checks pass, so a rejected region leaves the
            // master unchanged.
            _regionsByName[ name ] = region;
        }

        internal 
        RegionTemplateInPageMaster [] getStaticRegions(  )
        {
            return _static_regions;
        }

        public 
        GenericList getBodyRegionTemplates(  )
        {
            return _body_regions;
        }

        public override string getCurrentSimplePageMasterName( int logicalPageNumberIgnored, bool forcingBlankPage, bool forcingLastPage )
        {
            return getName();
        }

        public override void advancePageSequence(  )
        {
        }

        public 
        bool getContainsRegion( string region_name )
        {
            if ( GenericMap.empty( _regionsByName ) )
            {
                return false;
            }

            return _regionsByName.ContainsKey( region_name );
        }

        public
        override GenericList getAllSinglePageMasterNames(  )
        {
            GenericList results = new GenericList(  );

            // Reports the specified master-name property rather than _name, and returns an empty
            // list when that value is empty.
            string masterName = get( Ids.MASTER_NAME ).getSpecifiedWithUnits();

            if ( !StringHelper.empty( masterName ) )
            {
                results.push_back( masterName );
            }

            return results;
        }

        public
        void getAllRegionNames( GenericList names )
        {
            if ( _regionsByName == null )
            {
                return;
            }

            System.Collections.IEnumerator iter = _regionsByName.GetEnumerator();

            while ( iter.MoveNext() )
            {
                System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry)iter.Current;

                string region_name = (string)entry.Key;

                names.push_back( region_name );
            }
        }

        public bool getHasMutipleBodyRegions()
        {
            // True only with two or more body regions.
            return _body_regions != null && _body_regions.size() > 1;
        }
    }
}
