/*
 * Length or percentage property that also accepts "none".
 */
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class LengthPercentageNoneInherit : LengthPercentage
    {
        public LengthPercentageNoneInherit(RenderingContext rc) : base(rc)
        {

        }

        public LengthPercentageNoneInherit(RenderingContext rc, ibex4.constants.ePercentRefersTo refers) : base(rc)
        {
            setRefersTo(refers);
        }

        /// <summary>
        /// Turns on the base's handling of "none".
        /// </summary>
        protected override bool getAllowNone()
        {
            return true;
        }
    }
}
