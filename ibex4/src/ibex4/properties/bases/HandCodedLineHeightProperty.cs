using System;
using ibex4.properties.compound;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.properties.bases
{
    internal abstract class HandCodedLineHeightProperty : Space
    {
        public HandCodedLineHeightProperty(RenderingContext rc, ePercentRefersTo refers) : base(rc, refers)
        {
        }

        //The specific code here has to deal with the Settings object.
        public override void setSpecified(RenderingContext rc, string s)
        {
            // Keeps the raw text, including 'normal', for later lookups.
            setSpecifiedInBaseOnly(s);

            if ("normal".Equals(s))
            {
                Property _p;
                _p = getOptimum();

                // With no context, 'normal' leaves the components unchanged.
                if (rc != null)
                {
                    _p.setSpecified(rc, rc.Settings.LineHeightNormal);
                    getMaximum().setSpecified(rc, rc.Settings.LineHeightNormal);
                    getMimimum().setSpecified(rc, rc.Settings.LineHeightNormal);
                }

                return;
            }

            //line-height="1.5" is supposed to set the line-height relative to the font-size of the
            // formatting object, therefore add 'em' to the value
            regularex.RegexWrapper pattern = rc != null ? rc.getRegexWrapperFactory().make(@"^(-?\d+(\.\d*)?|\.\d+)$") : new regularex.RegexWrapper(@"^(-?\d+(\.\d*)?|\.\d+)$");
            if (pattern.getIsMatch(s))
            {
                // Example: "1.5" becomes "1.5em"; "-2" and ".5" also match.
                s += "em";
            }

            base.setSpecified(rc, s);
        }
    }
}
