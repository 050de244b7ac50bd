/*
 * Page width, which resolves "auto" from the settings' PageWidth.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class HandCodedPageWidthProperty : Length
    {
        public HandCodedPageWidthProperty(RenderingContext rc) : base(rc)
        {
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            // This is only possible when a context is supplied.
            if ("auto".Equals(s) && rc != null)
            {
                s = rc.Settings.PageWidth;
            }
            base.setSpecified(rc, s);
        }
    }
}
