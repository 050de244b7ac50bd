/*
 * Wraps one SVG attribute as a string, read either from the node alone or up the parent chain, and
 * defines the string properties built on it. The longer constructor also normalises length units:
 * a value ending in pt is scaled by 1.25, one ending in pc is scaled by 15, and then a unit suffix
 * may be appended. Subclasses such as the clip, clip-path and marker properties parse the stored
 * string further. Some of them rewrite it to auto or none when it does not parse. The transform
 * classes stand apart and hand their attribute to SvgTransform.
 */
using System;

using ibex4.collections;
using ibex4.interfaces;

using ibex4.logging;

using ibex4.svg.nodes;

using ibex4.renderer;
using ibex4.color;
using ibex4.regularex;

using ibex4.utils.helpers;

namespace ibex4.svg.properties
{
    internal class StringProperty
    {
        protected string _value;

        /// <summary>
        /// Worked example for font-size "12pt": 12 times 1.25 gives 15, which is stored as text.
        /// That text ends in a digit, so pt is appended again.
        /// </summary>
        protected StringProperty(string attr_name, Node node,
                string default_value,
                string append_if_missing, // append_if_missing, only pt for now...
                bool inherited)
        {
            string a = null;
            if (inherited)
                a = node.getStringInherited(attr_name, default_value);
            else
                a = node.getString(attr_name, default_value);
            _value = a;
            // Only values longer than two characters are rescaled, so a bare "pt" or "pc" is left
            // as it is.
            if(_value != null && _value.Length > 2)
            {
                if(_value.EndsWith("pt"))
                {
                    string val_without_units = StringHelper.removeTrailing(_value, "pt");
                    float value = 0;
                    try
                    {
                        value = SvgRect.parseToFloat(val_without_units);
                        value *= 1.25f;
                        _value = SvgRect.parseToString(value);
                    } catch(Exception) { }
                }
                // This check sees the value after any pt rescaling. For example, "2pc" becomes the
                // text of 30.
                if(_value.EndsWith("pc"))
                {
                    string val_without_units = StringHelper.removeTrailing(_value, "pc");
                    float value = 0;
                    try
                    {
                        value = SvgRect.parseToFloat(val_without_units);
                        value *= 15f;
                        _value = SvgRect.parseToString(value);
                    } catch(Exception) { }
                }
            }
            // The suffix is added only when it is missing. For pt, the value must also end in a
            // digit, so keywords such as larger keep no unit. Any other suffix is appended
            // unconditionally. An empty suffix, as ClipPathProperty passes, always counts as
            // present, so nothing is added.
            if(_value != null && _value.EndsWith(append_if_missing) == false)
            {
                if("pt".Equals(append_if_missing))
                {
                    if(_value.Length > 0 && CharHelper.IsDigit(_value[_value.Length-1]))
                        _value += append_if_missing;
                }
                else
                {
                    _value += append_if_missing;
                }
            }
        }

        /// <summary>
        /// Stores the raw attribute with no unit handling. Subclasses that hold keywords or names
        /// use this constructor.
        /// </summary>
        protected StringProperty(string attr_name, Node node,
                string default_value,
                bool inherited)
        {
            string a = null;
            if (inherited)
                a = node.getStringInherited(attr_name, default_value);
            else
                a = node.getString(attr_name, default_value);
            _value = a;
        }

        public string getString()
        {
            return _value;
        }
    }

    internal class FontSizeProperty : StringProperty
    {
        /// <summary>
        /// Inherited with default "10.0". The unit step turns that default into "10.0pt".
        /// </summary>
        public FontSizeProperty(Node node)
            : base("font-size", node, "10.0", "pt", Inheritance.INHERITED)
        {

        }
    }

    internal class FontFamilyProperty : StringProperty
    {
        public FontFamilyProperty(Node node)
            : base("font-family", node, "helvetica", Inheritance.INHERITED)
        {

        }
    }

    internal class FontStyleProperty : StringProperty
    {
        public FontStyleProperty(Node node)
            : base("font-style", node, "normal", Inheritance.INHERITED)
        {

        }
    }

    internal class TextDecorationProperty : StringProperty
    {
        public TextDecorationProperty(Node node)
            : base("text-decoration", node, "", Inheritance.INHERITED)
        {

        }
    }

    internal class FontWeightProperty : StringProperty
    {
        public FontWeightProperty(Node node)
            : base("font-weight", node, "normal", Inheritance.INHERITED)
        {

        }
    }

    internal class TransformProperty
    {
        private SvgTransform _transform;
        /// <summary>
        /// Reads only the node's own transform attribute, not an inherited one.
        /// </summary>
        public TransformProperty(Node node)
        {
            string trans = node.getString("transform");
            if (trans != null && trans.Length > 0)
                _transform = SvgTransform.make(trans);
        }
        /// <summary>
        /// Returns a new default SvgTransform on each call when the attribute was absent or empty,
        /// so callers never receive null.
        /// </summary>
        public SvgTransform getTransform()
        {
            if (_transform == null)
                return new SvgTransform();
            return _transform;
        }
    }

    internal class GradientTransformProperty
    {
        private SvgTransform _transform;
        /// <summary>
        /// Follows the same pattern as TransformProperty, but for the gradientTransform attribute.
        /// </summary>
        public GradientTransformProperty(Node node)
        {
            string trans = node.getString("gradientTransform");
            if (trans != null && trans.Length > 0)
                _transform = SvgTransform.make(trans);
        }
        public SvgTransform getTransform()
        {
            if (_transform == null)
                return new SvgTransform();
            return _transform;
        }
    }

    // clip - from nodes
    internal class ClipProperty : StringProperty
    {
        private SvgRect _rect;

        /// <summary>
        /// clip is read locally with default auto. After construction, any non-empty value is
        /// either auto or a string starting with rect(. Any other text is replaced by auto.
        /// </summary>
        public ClipProperty(Node node)
            : base("clip", node, "auto", Inheritance.NON_INHERITED)
        {
            if(_value != null && _value.Length > 0)
                setFromString(_value);
        }
        public bool getIsAuto()
        {
            return "auto".Equals(_value);
        }
        public bool getIsRect()
        {
            return _value != null && _value.StartsWith("rect");
        }
        public SvgRect getRect()
        {
            return _rect;
        }
        private void setFromString(string attr)
        {
            if (attr == null) return;
            if ("auto".Equals(_value)) return;
            if (!attr.StartsWith("rect("))
            {
                _value = "auto";
                return;
            }
            attr = StringHelper.removeLeading(attr, "rect(");
            // The text after "rect(" goes to SvgRect's string constructor with the closing
            // parenthesis still attached.
            _rect = new SvgRect(attr);
        }
    }

    internal class OrientProperty : StringProperty
    {
        public OrientProperty(Node node)
            : base("orient", node, "auto", Inheritance.NON_INHERITED)
        {
        }
        public bool getIsAuto()
        {
            return "auto".Equals(_value);
        }
        /// <summary>
        /// Parses the stored text as a number, so the result only makes sense when the value is not
        /// auto.
        /// </summary>
        public float getAngle()
        {
            return SvgRect.parseToFloat(_value);
        }
    }
    internal class ClipPathProperty : StringProperty
    {
        private string _url;


        /// <summary>
        /// The empty suffix still sends the value through the pt and pc rescaling, but nothing is
        /// appended. A value other than none without the url(#id) form is logged and reset to none,
        /// so getIsUri then reports false.
        /// </summary>
        public ClipPathProperty(Node node)
            : base("clip-path", node, "none", "", Inheritance.NON_INHERITED)
        {
            setFromString();
        }
        public bool getIsAuto()
        {
            return "auto".Equals(_value);
        }
        public bool getIsUri()
        {
            return _url != null;
        }
        public string getUri()
        {
            return _url;
        }
        private void setFromString()
        {
            if(_value == null) return;
            if ("none".Equals(_value)) return;
            RegexWrapper re = new RegexWrapper("url\\(#(.+)\\)");
            if(re.getIsMatch(_value) )
            {
                RegexResult me = re.execute(_value);
                // For url(#clip1), the captured group is clip1: the id without the # or the
                // parentheses.
                _url = me.getMatchZeroGroupOne("");
            }
            if (_url == null)
            {
                Logger.getLogger().warning("cannot parse clip-path \"" + _value + "\"");
                _value = "none";
            }
        }
    }
    internal class MarkerProperty : StringProperty
    {
        protected MarkerProperty(string attr_name, Node node)
            : base(attr_name, node, "none", Inheritance.INHERITED)
        {
        }
        /// <summary>
        /// Parses on every call instead of caching the result. A value of none or null gives null
        /// silently. Any other value without the url(#id) form logs a warning and also gives null.
        /// </summary>
        public string getUrl()
        {
            if (_value == null) return null;
            if ("none".Equals(_value)) return null;
            string url = null;
            RegexWrapper re = new RegexWrapper("url\\(#(.+)\\)");
            if (re.getIsMatch(_value))
            {
                RegexResult me = re.execute(_value);
                url = me.getMatchZeroGroupOne("");
            }
            if (url == null)
                Logger.getLogger().warning("cannot parse marker url \"" + _value + "\"");
            return url;
        }

    }
    /// <summary>
    /// The end, start and mid marker properties differ only in attribute name. All three are
    /// inherited and default to none.
    /// </summary>
    internal class MarkerEndProperty : MarkerProperty
    {
        public MarkerEndProperty(Node node)
            : base("marker-end", node)
        {

        }

    }
    internal class MarkerStartProperty : MarkerProperty
    {
        public MarkerStartProperty(Node node)
            : base("marker-start", node)
        {

        }

    }
    internal class MarkerMidProperty : MarkerProperty
    {
        public MarkerMidProperty(Node node)
            : base("marker-mid", node)
        {
        }
    }
}
