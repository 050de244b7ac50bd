using xslfo.constants;
using xslfo.renderer;

namespace xslfo.properties.bases
{
    /// <summary>
    /// Represent a property that is set via a string that can be either a length 
    /// in mm, in, cm etc or a percentage 10%
    /// 
    /// All bases have names that reflect the permissable values.
    /// </summary>
    internal abstract class Length : Property
    {
        public Length(RenderingContext rc)
         : base(rc)
        {
        }

        protected virtual bool allowAuto()
        {
            return false;
        }

        /// <summary>
        /// Lengths are tried before "auto", and percentages and expressions are not accepted. An
        /// empty value becomes the number 0, and anything unrecognised becomes 0cm with a warning.
        /// </summary>
        public override void setSpecified(RenderingContext rc, string s)
        {
            if (LengthPercentage.setIfLength(this, s))
            {
                return;
            }
            if (allowAuto() && s.Equals("auto"))
            {
                base.setSpecified(rc, s);
                return;
            }
            warnBadAttribute(s, "0cm");
            set(ePropertyType.length_cm, "0");
        }
    }
}
