/*
 * A region type that adds nothing to FORegion and passes every constructor argument through.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.regions
{
    internal class BodyRegion : FORegion
    {
	public BodyRegion(RenderingContext rc, LogicalPage page, string name, eRegionType type, int col_count)
	    : base(rc, page, name, type, col_count)
	{
	}

    }
}
