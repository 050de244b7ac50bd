/*
 * Font-weight property that reduces every accepted value to either "normal" or "bold" before the
 * base parse. Numbers from 100 to 600 and "lighter" become normal; 700 to 900 and "bolder" become
 * bold. Unmapped text is passed on only if it contains "(", which marks it as an expression.
 */
using System;
using ibex4.logging;
using ibex4.collections;
using ibex4.renderer;
using ibex4.constants;
using ibex4.logical;

namespace ibex4.properties.bases
{
    internal abstract class FontWeight : Property
    {
        //Translates the values into the two known weights, 'normal' and 'bold'.
        //Values that are not in the map are only accepted when they are expressions.

        static GenericMap _map;

        /// <summary>
        /// For example, "600" maps to "normal" and "700" maps to "bold".
        /// </summary>
        static FontWeight()
        {
            _map = new GenericMap();
            _map["100"] = "normal"; _map["200"] = "normal"; _map["300"] = "normal"; _map["400"] = "normal"; _map["500"] = "normal"; _map["600"] = "normal";
            _map["700"] = "bold"; _map["800"] = "bold"; _map["900"] = "bold";
            _map["normal"] = "normal"; _map["bold"] = "bold"; _map["bolder"] = "bold"; _map["lighter"] = "normal";
        }

        public FontWeight(RenderingContext rc) : base(rc)
        {
        }

        /// <summary>
        /// Percentages refer to the parent's font size.
        /// </summary>
        public override Len getPercentageOf(ObjectWithAttributes container)
        {
            return getPercentageOfFontSizeOfParent(container);
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            string mapped = _map.getString(s);

            if (mapped == null)
            {
                // An open parenthesis is the only test used to recognise an expression.
                if (s.IndexOf("(") > -1)
                {
                    base.setSpecified(rc, s);
                    return;
                }
                else
                {
                    // The base is not called here, so the property keeps its current value.
                    Logger.getLogger().warning("Cannot set font-weight to '" + s + "' using 'normal'");
                    return;
                }
            }
            else
            {
                base.setSpecified(rc, mapped);
            }


        }
    }
}
