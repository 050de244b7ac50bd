using System;
using xslfo.constants;
using xslfo.logical;
using xslfo.renderer;
using torbera.logging;

namespace xslfo.properties.bases
{
    /// <summary>
    /// Represent a property that is set via a string that can be either a length 
    /// in mm, in, cm etc or a percentage 10%
    /// 
    /// All bases have names that reflect the permissable values.
    /// </summary>
    internal abstract class LengthPercentage : Property
    {
        /// <summary>
        ///  a percentage which refers to the width should be listed as width 
        /// default is inherit.
        /// </summary>
        public LengthPercentage(RenderingContext rc) : base(rc)
        {
        }

        /// <summary>
        /// The percentage base is fixed at construction and used whenever a percentage is resolved.
        /// </summary>
        public LengthPercentage(RenderingContext rc, ePercentRefersTo refers) : base(rc)
        {
            setRefersTo(refers);
        }

        public bool isPercentage()
        {
            return _type == ePropertyType.percentage
        || _type == ePropertyType.length_percentage_conditional;
        }

        protected virtual bool allowAuto()
        {
            return false;
        }

        protected virtual bool allowNone()
        {
            return false;
        }

        /// <summary>
        /// Any of these characters anywhere marks the value as an expression. Because setSpecified
        /// checks this first, a negative length such as "-2mm" is stored as an expression.
        /// </summary>
        static readonly char[] signifiers = "*+/-()".ToCharArray();
        /// <summary>
        /// Sets the property from a value with length units;
        /// an empty value is treated as the number 0.
        /// </summary>
        public static bool setIfLength(Property prop, string s)
        {
            if (s == null || s.Length == 0)
            {
                prop.set(ePropertyType.number, "0");
                return (true);
            }
            if (s.EndsWith("cm"))
            {
                string str = s.Substring(0, (s.Length - "cm".Length));
                prop.set(ePropertyType.length_cm, str);
                return (true);
            }
            else if (s.EndsWith("px"))
            {
                string str = s.Substring(0, (s.Length - "px".Length));
                prop.set(ePropertyType.length_px, str);
                return (true);
            }
            else if (s.EndsWith("em"))
            {
                string str = s.Substring(0, (s.Length - "em".Length));
                prop.set(ePropertyType.length_em, str);
                return (true);
            }
            else if (s.EndsWith("in"))
            {
                string str = s.Substring(0, (s.Length - "in".Length));
                prop.set(ePropertyType.length_in, str);
                return (true);
            }
            else if (s.EndsWith("mm"))
            {
                string str = s.Substring(0, (s.Length - "mm".Length));
                prop.set(ePropertyType.length_mm, str);
                return (true);
            }
            else if (s.EndsWith("pc"))
            {
                string str = s.Substring(0, (s.Length - "pc".Length));
                prop.set(ePropertyType.length_pc, str);
                return (true);
            }
            else if (s.EndsWith("pt"))
            {
                string str = s.Substring(0, (s.Length - "pt".Length));
                prop.set(ePropertyType.length_pt, str);
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// The caller must pass non-null text. "50%" stores "50" as a percentage.
        /// </summary>
        public static bool setIfPercentage(Property prop, string s)
        {
            if (s.EndsWith("%"))
            {
                string str = s.Substring(0, (s.Length - "%".Length));
                prop.set(ePropertyType.percentage, str);
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Only pt, em and pc are accepted; other units return false and leave the property
        /// unchanged.
        /// </summary>
        public static bool setIfPointsOrEmsOrPc(
            Property prop, string s)
        {
            if (s.EndsWith("pt"))
            {
                string str = s.Substring(0, (s.Length - "pt".Length));
                prop.set(ePropertyType.length_pt, str);
                return (true);
            }
            else if (s.EndsWith("em"))
            {
                string str = s.Substring(0, (s.Length - "em".Length));
                prop.set(ePropertyType.length_em, str);
                return (true);
            }
            else if (s.EndsWith("pc"))
            {
                string str = s.Substring(0, (s.Length - "pc".Length));
                prop.set(ePropertyType.length_pc, str);
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Also flags "div", so any value containing those letters is treated as an expression.
        /// </summary>
        public static bool setIfExpression(Property prop, string s)
        {
            if (s.IndexOfAny(signifiers) > -1)
            {
                prop.set(ePropertyType.expression, s);
                return (true);
            }
            else if (s.IndexOf("div") > -1)
            {
                prop.set(ePropertyType.expression, s);
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Order matters: keywords, then expressions, then lengths, then percentages. Because
        /// setIfLength treats empty text as the number 0, empty input never reaches the percentage
        /// check or the warning. Null input throws only when auto or none is allowed. Anything
        /// unrecognised becomes 0cm with a warning.
        /// </summary>
        public override void setSpecified(RenderingContext rc, string s)
        {
            if (allowAuto() && s.Equals("auto"))
            {
                base.setSpecified(rc, s);
                return;
            }
            if (allowNone() && s.Equals("none"))
            {
                base.setSpecified(rc, s);
                return;
            }

            if (setIfExpression(this, s))
            {
                return;
            }

            if (setIfLength(this, s))
            {
                return;
            }

            if (setIfPercentage(this, s))
            {
                return;
            }
            warnBadAttribute(s, "0cm");
            set(ePropertyType.length_cm, "0");
            return;
        }
    }

    /// <summary>
    /// A class that is the same as LengthPercentage except that
    /// percentages are resolved against the parent or the font size
    /// </summary>
    internal abstract class LengthPercentageInherit : LengthPercentage
    {
        /// <summary>
        ///  a percentage which refers to the width should be listed as width 
        /// default is inherit.
        /// </summary>
        public LengthPercentageInherit(RenderingContext rc) : base(rc)
        {
        }
        public LengthPercentageInherit(RenderingContext rc, ePercentRefersTo refers) : base(rc)
        {
            setRefersTo(refers);
        }
        public
         override Len getPercentageOf(ObjectWithAttributes container)
        {

            // Width and height resolve against the parent's area, skipping one parent that creates
            // no areas when measuring width; font size uses this object's own font size. Any other
            // base gives an empty millipoint length.
            switch (_percentRefersTo)
            {
                case ePercentRefersTo.width:
                case ePercentRefersTo.inline_progression_dimension:
                    return getPercentageOfWidthOfParent(container);

                case ePercentRefersTo.height:
                case ePercentRefersTo.block_progression_dimension:
                    return getPercentageOfHeightOfParent(container);

                case ePercentRefersTo.font_size:
                    return getPercentageOfFontSizeOfThis(container);

                default:
                    return new Len(){units = eUnits.MPS};
            }
        }
    }

    /// <summary>
    /// A class that is the same as LengthPercentage except that
    /// property.setSpecified accepts the value "auto"
    /// </summary>
    internal abstract class LengthPercentageAutoInherit : LengthPercentage
    {
        /// <summary>
        ///  a percentage which refers to the width should be listed as width 
        /// default is inherit.
        /// </summary>
        public LengthPercentageAutoInherit(RenderingContext rc) : base(rc)
        {
        }
        public LengthPercentageAutoInherit(RenderingContext rc, ePercentRefersTo refers) : base(rc)
        {
            setRefersTo(refers);
        }

        protected
         override bool allowAuto()
        {
            return true;
        }
    }

    /// <summary>
    /// A class that is the same as LengthPercentage except that
    /// property.setSpecified accepts the value "none"
    /// </summary>
    internal abstract class LengthPercentageNoneInherit : LengthPercentage
    {
        /// <summary>
        ///  a percentage which refers to the width should be listed as width 
        /// default is inherit.
        /// </summary>
        public LengthPercentageNoneInherit(RenderingContext rc)
         : base(rc)
        {
        }
        public LengthPercentageNoneInherit(RenderingContext rc, ePercentRefersTo refers) : base(rc)
        {
            setRefersTo(refers);
        }

        protected
         override bool allowNone()
        {
            return true;
        }
    }
}
