using ibex4.properties;
using ibex4.regularex;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    /// <summary>
    /// A border style keyword. A value that is not one of the border styles, nor inherit, is
    /// logged and replaced by "none".
    /// </summary>
    internal abstract class ValidatingBorderStyleProperty : StringProperty
    {
        private static RegexWrapper _styles = new RegexWrapper(
            "^(none|hidden|dotted|dashed|solid|double|groove|ridge|inset|outset|inherit)$");

        public ValidatingBorderStyleProperty(RenderingContext rc) : base(rc)
        {
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            if (s == null || !_styles.getIsMatch(s))
            {
                warnBadAttribute(s, "none");
                s = "none";
            }
            base.setSpecified(rc, s);
        }
    }
}
