/*
 * Space property that also accepts "normal", storing only the text and not parsing it into the
 * minimum, optimum and maximum parts.
 */
using System;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class NormalLengthSpaceInherit : LengthSpaceInherit
    {
        public NormalLengthSpaceInherit(RenderingContext rc, ePercentRefersTo ep) : base(rc, ep)
        {

        }

        public NormalLengthSpaceInherit(RenderingContext rc) : base(rc, ePercentRefersTo.width)
        {

        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            // "normal" is kept as text, so the component values stay as they were.
            if ("normal".Equals(s))
            {
                setSpecifiedInBaseOnly(s);
                return;
            }

            base.setSpecified(rc, s);
        }
    }
}
