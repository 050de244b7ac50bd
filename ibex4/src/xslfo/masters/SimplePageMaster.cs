namespace xslfo.masters {
    using System;
    using xslfo.collections;
    using xslfo.constants;
    using torbera.exceptions;
    using xslfo.renderer;
    using xslfo.properties; 

    /// <summary>
    /// <p>Represents the XSL-FO element
    /// <em>fo:simple-page-master</em>.</p>
    /// </summary>
    /// <seealso cref="xslfo.masters.AbstractPageMaster">AbstractPage
    /// Master</seealso>
    class SimplePageMaster : AbstractPageMaster {
        /// <summary>
        /// Maps region-name to region-template
        /// </summary>
        private GenericMap _regionsByName = new GenericMap();

        /// <summary>
        /// index the de-facto region order by constants defined in
        /// RegionIndex.
        /// </summary>
        private RegionTemplateInPageMaster[] _regions = new RegionTemplateInPageMaster[5];

        public SimplePageMaster(RenderingContext rc, String name) : base(rc, name) {
            }

        /// <summary>
        /// Both region names and region kinds must be unique in a page master; a duplicate of
        /// either throws.
        /// </summary>
        internal void addRegion(int index, RegionTemplateInPageMaster region) {
            Property p = region.@get((Int16)PropertyNumbers.REGION_NAME);
            String regionname = p.getString(region);
            if (_regionsByName.Contains(regionname)) {
                throw new TORBERAException(((((((region.getXMLLocation() + " Attempted to add region with name '") + regionname) + "' to simple page master '") + getName()) + "' more than once ")));
            }
            if (_regions[index] != null) {
                throw new TORBERAException((((region.getXMLLocation() + " Attempted to add two regions of the same type to simple page master '") + getName()) + '\''));
            }
            // Both maps are updated only after both checks pass, so a failed add leaves no partial
            // state.
            _regionsByName[regionname] = region;
            _regions[index] = region;
        }

        /// <summary>
        /// <p>Gets an array of the regions.  This array is indexed
        /// by the constants defined by RegionIndex e.g.
        /// getRegionsArray()[RegionIndex.BEFORE] </p>
        /// </summary>
        /// <returns>an array of the regions</returns>
        internal RegionTemplateInPageMaster[] getRegionsArray() {
            return _regions;
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override String getCurrentSimplePageMasterName(int logicalPageNumberIgnored) {
            // A simple master names itself whatever the page number.
            return getName();
        }
    }
}
