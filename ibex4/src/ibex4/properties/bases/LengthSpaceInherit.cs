/*
 * Space-valued property. Its percentages refer to width unless another reference is given.
 */
using ibex4.constants;
using ibex4.properties.compound;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class LengthSpaceInherit : Space
    {
        public LengthSpaceInherit(RenderingContext rc, ePercentRefersTo ep) : base(rc, ep)
        {

        }

        public LengthSpaceInherit(RenderingContext rc) : base(rc, ePercentRefersTo.width)
        {

        }
    }
}
