/*
 * Integer property that accepts "no-limit" by replacing it with a large fixed count before the
 * usual integer parse.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.regularex;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class HandCodedMaximumRepeatsProperty : IntegerInherit
    {
        public bool force_ = false;

        public HandCodedMaximumRepeatsProperty(RenderingContext rc) : base(rc)
        {
        }

        public bool isForced()
        {
            return force_;
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            // "no-limit" is stored as 200000 rather than as a special value.
            if ("no-limit".Equals(s))
            {
                base.setSpecified(rc, "200000");
                return;
            }

            base.setSpecified(rc, s);
        }
    }
}
