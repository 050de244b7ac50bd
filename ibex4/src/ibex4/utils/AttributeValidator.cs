/*
 * Checks an attribute value by its numeric id. Only id 94 is checked, against the pattern
 * auto|before|after|center; every other id passes. A failed check logs a warning that names the
 * attribute and returns false.
 */
using ibex4.constants;
using ibex4.formattingobjects.tables;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.regularex;
using ibex4.renderer;
using System;

namespace ibex4.utils
{
    class AttributeValidator
    {
        /// <summary>
        /// The constructor is private, so the class is used only through its static methods.
        /// </summary>
        private AttributeValidator()
        {
            //no public constructor
        }               
        public static bool getIsValid(RenderingContext rc, int id, string value)
        {
            if (id == 94)
            {
                return getIsValidDisplayAlign(rc, value);
            }
            return true;
        }
        public static bool getIsValidDisplayAlign(RenderingContext rc, string value)
        {
            RegexWrapper rw = rc.getRegexWrapperFactory().make("auto|before|after|center");
            if (!rw.getIsMatch(value))
            {
                Logger.getLogger().warning("Attribute " + Ids.names[94] + " has invalid value '" + value +"'");
                return false;
            }
            return true;
        }
    }
}
