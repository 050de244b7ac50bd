using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class AbstractBaselineShift : LengthPercentageInherit
    {

        eBaselineShift _shift;

        public AbstractBaselineShift(RenderingContext rc, ePercentRefersTo xx) : base(rc, xx)
        {
        }


        /// <summary>
        /// 'baseline' is stored as 0pt, and 'sub' and 'super' use lengths from the settings.
        /// </summary>
        public override void setSpecified(RenderingContext rc, string s)
        {
            //Set the type, and if sub or super, then use the lengths from the settings.

            if( "baseline".Equals(s))
            {
                _shift = eBaselineShift.baseline;
                base.setSpecified(rc, "0pt");
                return;
            }

            if ("sub".Equals(s))
            {
                _shift = eBaselineShift.subscript;
                // With no context the shift kind is recorded, but no length is set.
                if (rc != null)
                {
                    base.setSpecified(rc, rc.Settings.BaselineShiftSub);
                }

                return;
            }

            if ("super".Equals(s))
            {
                _shift = eBaselineShift.superscript;
                if (rc != null)
                {
                    base.setSpecified(rc, rc.Settings.BaselineShiftSuper);
                }

                return;
            }

            //Don't change _shift. It stays as the type you are setting it from

            base.setSpecified(rc, s);
        }


        public eBaselineShift getShift()
        {
            return _shift;
        }
    }
}
