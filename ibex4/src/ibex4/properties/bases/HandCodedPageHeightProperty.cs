/*
 * Page height that resolves "auto" to the configured page height.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class HandCodedPageHeightProperty : LengthPercentage
    {
        public HandCodedPageHeightProperty(RenderingContext rc) : base(rc)
        {
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            // Without a context "auto" is passed on unchanged.
            if ("auto".Equals(s) && rc != null)
            {
                s = rc.Settings.PageHeight;
            }
            base.setSpecified(rc, s);
        }
    }
}
