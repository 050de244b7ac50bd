/*
 * Colour-valued property. It stores the specified text and caches an FOColour built by
 * ColorFactory. The colour is made when a value is set, or later in getColor if the cached value
 * is missing. Empty input means transparent. A subclass can reject "transparent", in which case a
 * warning is logged.
 */
using System;
using ibex4.config;
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;
using ibex4.logging;
using ibex4.color;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.properties;

namespace ibex4.properties.bases
{
    internal abstract class ColorInherit : StringProperty
    {
        public static string TRANSPARENT = "transparent";

        /// <summary>
        /// Cached colour. Null until set; getColor rebuilds it on demand.
        /// </summary>
        protected FOColour _color = null;



        public ColorInherit(RenderingContext rc) : base(rc)
        {
            _type = ePropertyType.color;
        }

        //For sub-classes which may or may not allow 'transparent'.
        protected virtual bool getAllowTransparent()
        {
            return true;
        }

        /// <summary>
        /// The raw text is stored in the base first, so getSpecifiedWithUnits reflects it on every
        /// branch.
        /// </summary>
        public override void setSpecified(RenderingContext rc, string s)
        {
            setSpecifiedInBaseOnly(s);

            // Both null and "" are treated as transparent.
            if (s == null || s.Length == 0)
            {
                _color = ColorFactory.make(TRANSPARENT);
                return;
            }

            if (s.Equals(TRANSPARENT))
            {
                if (getAllowTransparent())
                {
                    _color = ColorFactory.make(TRANSPARENT);
                    return;
                }
                else
                {
                    // The value is rejected here: _color keeps whatever it held before.
                    Logger.getLogger().warning("The attribute " + getName() + " cannot be 'transparent', is specified as <color> | inherit ");
                    return;
                }
            }

            _color = ColorFactory.make(s);
        }

        public virtual void setColor(FOColour color)
        {
            _type = ePropertyType.color;
            _color = color;
           
        }

        /// <summary>
        /// The colour is built only when the type is still color. If ColorFactory cannot make one,
        /// white is used after a warning, and that fallback is then cached.
        /// </summary>
        public override FOColour getColor(ObjectWithAttributes container)
        {
            parseIfRequired(container);

            string unprocessed = getSpecifiedWithUnits();
            ePropertyType tty = _type;

            if (tty == ePropertyType.color)
            {
                if (_color == null)
                {
                    _color = ColorFactory.make(unprocessed);
                }

                if (_color == null)
                {
                    Logger.getLogger().warning("Cannot make a color from value '" + unprocessed + "'");
                    _color = ColorFactory.make("white");
                }

                return _color;
            }

            // If the type is not color, the caller asked for the wrong kind of value, so
            // transparent is returned.
            warnBadCall("getColor");
            return ColorFactory.make(TRANSPARENT);
        }

        public override void initialise(RenderingContext rc)
        {
            // New instances start with the user agent's default foreground colour.
            setSpecified(rc, UserAgentDefaults.DefaultForegroundColor);
        }

        public override void set(ePropertyType type, string specified)
        {
            base.set(type, specified);
            // Keeps the cache in step with the value just set.
            _color = ColorFactory.make(specified);
        }

    }
}
