/*
 * Length property that accepts only lengths, plus "auto" when a subclass allows it.
 */
using System;
using ibex4.renderer;
using ibex4.logging;

namespace ibex4.properties.bases
{
    internal abstract class Length : Property
    {
        public Length(RenderingContext rc) : base(rc)
        {

        }


        /// <summary>
        /// Subclasses override this to accept "auto".
        /// </summary>
        virtual protected bool allowAuto()
        {
            return false;
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            if (LengthPercentage.setIfLength(this, s)) return;

            if (allowAuto())
            {
                if (s.Equals("auto"))
                {
                    base.setSpecified(rc, s);
                    return;
                }
            }

            // A rejected value, for example "auto" when allowAuto is false, is logged and replaced
            // with 0cm.
            warnBadAttribute(s, "0cm");
            set(constants.ePropertyType.length_cm, "0");
        }
    }
}
