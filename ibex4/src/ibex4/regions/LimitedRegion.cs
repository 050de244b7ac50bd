/*
 * A region that reports itself as limited and always passes 1 as the last argument to the FORegion
 * constructor.
 */
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.regions
{
    internal class LimitedRegion : FORegion
    {
        public LimitedRegion(RenderingContext rc, string name, eRegionType type)
            : base(rc, name, type, 1)
        {
        }

        public override bool getIsLimited()
        {
            return true;
        }
    }
}
