/*
 * A limited region fixed to the end region type and named by the caller.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.regions
{
    internal class RegionEnd : LimitedRegion
    {
        public RegionEnd(RenderingContext rc, LogicalPage page, string name)
            : base(rc, name, eRegionType.end)
        {
        }
    }
}
