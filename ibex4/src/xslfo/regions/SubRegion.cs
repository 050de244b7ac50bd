/*
 * A region type that adds nothing to FORegion; its only constructor passes the rendering context
 * to the base.
 */
using torbera.logging;

using xslfo.utils.datatypes;
using xslfo.computedtypes;
using xslfo.collections;
using xslfo.renderer;
using xslfo.utils.helpers;
using xslfo.fo;
using torbera.xmlparser;
using xslfo.constants;
using torbera.pagination.page;
using torbera.pagination;

namespace xslfo.regions
{
    internal class SubRegion : FORegion
    {
        public SubRegion(RenderingContext rc)
            : base(rc)
        {

        }

    }

}
