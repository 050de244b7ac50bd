/*
 * Font-size property. Percentages resolve against the parent's font size. Keyword sizes come from
 * the RenderingContext settings, or from fixed point values when there is no context. The keywords
 * "smaller" and "larger" become em factors. Any other value is tried against the LengthPercentage
 * helpers in a fixed order, and is only logged as a warning if none of them accepts it.
 */
using System;
using ibex4.constants;
using ibex4.logical;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    //Font sizes are so often a % of the parent's font size that they need to be distinguished.

    internal abstract class FontSize : Property
    {
        /// <summary>
        /// The percent reference is stored directly rather than through setRefersTo.
        /// </summary>
        public FontSize(RenderingContext rc, ePercentRefersTo x) : base(rc)
        {
            _percentRefersTo = x;
        }

        /// <summary>
        /// For example, 150% with a parent at 10pt gives 15pt.
        /// </summary>
        public override Len getPercentageOf(ObjectWithAttributes container)
        {
            return getPercentageOfFontSizeOfParent(container);
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            // The base parse runs first for every input. The branches below then overwrite the
            // result for keywords.
            base.setSpecified(rc, s);

            //The absolute and relative size keywords are user-configured in the settings.

            if ("xx-small".Equals(s))
            {
                // Without a context the fallback sizes are used. For the xx-small to xx-large
                // keywords these are 7.0, 8.3, 10.0, 12.0, 14.4, 17.4 and 20.7pt.
                if (rc == null)
                {
                    setPts("7.0pt");
                }
                else
                {
                    setPts(rc.Settings.XX_Small);
                }
                return;
            }

            if ("x-small".Equals(s))
            {
                if (rc == null)
                {
                    setPts("8.3pt");
                }
                else
                {
                    setPts(rc.Settings.X_Small);
                }
                return;
            }

            if ("small".Equals(s))
            {
                if (rc == null)
                {
                    setPts("10.0pt");
                }
                else
                {
                    setPts(rc.Settings.Small);
                }
                return;
            }


            if ("medium".Equals(s))
            {
                if (rc == null)
                {
                    setPts("12.0pt");
                }
                else
                {
                    setPts(rc.Settings.Medium);
                }
                return;
            }


            if ("large".Equals(s))
            {
                if (rc == null)
                {
                    setPts("14.4pt");
                }
                else
                {
                    setPts(rc.Settings.Large);
                }
                return;
            }


            if ("x-large".Equals(s))
            {
                if (rc == null)
                {
                    setPts("17.4pt");
                }
                else
                {
                    setPts(rc.Settings.X_Large);
                }
                return;
            }

            if ("xx-large".Equals(s))
            {
                if (rc == null)
                {
                    setPts("20.7pt");
                }
                else
                {
                    setPts(rc.Settings.XX_Large);
                }
                return;
            }

            // "smaller" is stored as an em multiplier of the inherited size, 0.8 when there is no
            // context.
            if ("smaller".Equals(s))
            {
                if (rc == null)
                {
                    set(ePropertyType.length_em, "0.8");
                }
                else
                {
                    // The setting must be an em value. For example, "0.8em" has its "em" suffix
                    // removed and leaves "0.8".
                    if (rc.Settings.Smaller != null && rc.Settings.Smaller.EndsWith("em"))
                    {
                        string dd = rc.Settings.Smaller.Substring(0, rc.Settings.Smaller.Length - "em".Length);
                        set(ePropertyType.length_em, dd);
                    }
                    else
                    {
                        // A setting without an em suffix falls back to a fixed 12pt.
                        Logger.getLogger().warning("Settings.Smaller should end with 'em'");
                        setPts("12pt");
                    }
                }
                return;
            }

            if ("larger".Equals(s))
            {
                if (rc == null)
                {
                    set(ePropertyType.length_em, "1.2");
                }
                else
                {
                    // Same rule as for "smaller". For example, "1.2em" is stored as em factor 1.2.
                    if (rc.Settings.Larger != null && rc.Settings.Larger.EndsWith("em"))
                    {
                        string dd = rc.Settings.Larger.Substring(0, rc.Settings.Larger.Length - "em".Length);
                        set(ePropertyType.length_em, dd);
                    }
                    else
                    {
                        Logger.getLogger().warning("Settings.Larger should end with 'em'");
                        setPts("12pt");
                    }
                }

                return;
            }


            // The order matters. Expressions and percentages are checked before plain lengths, and
            // zero and inherit are checked last.
            if (LengthPercentage.setIfExpression(this, s))
            {
                return;
            }

            if (LengthPercentage.setIfPercentage(this, s))
            {
                return;
            }

            if (LengthPercentage.setIfPointsOrEmsOrPc(this, s))
            {
                return;
            }

            if (LengthPercentage.setIfLength(this, s))
            {
                return;
            }

            if (LengthPercentage.setIfZero(this, s))
            {
                return;
            }

            if (LengthPercentage.setIfInherit(this, s))
            {
                return;
            }

            // The value the base parse produced at the start is kept.
            Logger.getLogger().warning("Cannot set property '" + getName() + "' to value '" + s + "'");

        }
    }
}
