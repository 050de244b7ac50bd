using System;
using xslfo.color;
using xslfo.constants;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.parsing.sr;
using xslfo.properties.generated;
using xslfo.regex;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;
using torbera.exceptions;
using torbera.logging;

namespace xslfo.properties
{
    /// <summary>
    /// Base for every formatting property: keeps the specified text and its type, converts it on
    /// request to millipoints (getMps) or points (getPts), and on bad input logs and returns a
    /// fallback instead of throwing.
    /// </summary>
    internal abstract class Property
    {
        private static RegexWrapper
     _regexExpression = RegexFactory.make(
         "[\\+\\-\\/\\*\\(\\)]|em|min|max|abs|round|floor|ceiling|%|label-end|body-start|from-table-column"
     );
        private const int FONT_SIZE_ID = 66;
        public bool _readonly = false;
        public abstract string getName();

        private string _specified;
        private string _originalSpecified;
        protected ePropertyType _type = ePropertyType.strng;
        protected ePropertyType _originalType;
        protected FOColour _color = null;
        protected ePercentRefersTo _percentRefersTo = ePercentRefersTo.none;
        /// <summary>
        /// An integral value used to determine if a given property is created 
        /// as a result of a shorthand expansion of a lower order (in precedence
        /// rules (CSS) for shorthand expansion) or createded as a result of a
        /// longhand definition or a shorthand expansion of a higher order.
        /// This is a value other than 0, by default, and indicates that the 
        /// property was not created from a shorthand. 
        /// </summary>
        protected short _createdByShorthandLevel =
             PrecisionLevels.NOT_FROM_SHORTHAND;
        protected bool _boolean = false;
        int _contentSize = 0;


        public Property(ePropertyType type, string specified)
        {
            _type = type;
            _specified = specified;
        }

        /// <summary>
        /// Replaces type and text together; once the type has been expression, _originalType stays
        /// expression so later reads re-parse the saved original text.
        /// </summary>
        public void set(ePropertyType type, string specified)
        {
            // once we have set an attribute as an expression, we can no longer move it back to a different type
            // otherwise we could end up parsing a percentage attribute with an expression value.
            if (_type == ePropertyType.expression && _originalSpecified != null)
            {
                // Recording the expression here makes parseIfRequired restore and re-parse
                // _originalSpecified on the next read, even after the parser has overwritten _type
                // and _specified with a result. An expression never parsed has no original text, so
                // a new value set before any read is kept.
                _originalType = ePropertyType.expression;
            }
            _type = type;
            _specified = specified;
        }

        public void setReadOnly(bool b)
        {
            _readonly = b;
        }
        public virtual void
     postSetSortingOfMinOptMax(
         RenderingContext rc, Property wasJustSet)
        {
        }

        public Property(RenderingContext rc)
         : this(ePropertyType.strng, null)
        {
        }

        public virtual short getId()
        {
            return 0;
        }

        protected virtual string getBooleanTrue()
        {
            return "true";
        }

        public virtual void initialise(RenderingContext rc)
        {

        }

        /// <summary>
        /// Returns the previous setting so a caller can switch the percentage base for one
        /// computation and put it back afterwards.
        /// </summary>
        public ePercentRefersTo setRefersTo(ePercentRefersTo refe)
        {
            ePercentRefersTo old = _percentRefersTo;
            _percentRefersTo = refe;
            return old;
        }

        /// <summary>
        /// Subclasses that accept percentages override this; the base version always throws, naming
        /// the property and its value.
        /// </summary>
        public virtual Len
     getPercentageOf(ObjectWithAttributes container)
        {
            throw new TORBERAException(
                "property  '" + getName() + "' is set to '" + getSpecified() +
                    "' but this property cannot be a percentage ");
        }

        public virtual Property get(int Id)
        {
            throw new BadPropertyAccessException(GetType());
        }

        /// <summary>
        /// Specifies a colour ie 'black' grey' and set the type to a colour
        /// </summary>
        public void setColor(FOColour color)
        {
            _type = ePropertyType.color;
            _color = color;
        }

        /// <summary>
        /// These checks compare the raw specified text exactly, so "Auto" or " auto" do not match.
        /// </summary>
        public bool isAuto()
        {
            return "auto".Equals(_specified);
        }

        public bool isInherit()
        {
            return "inherit".Equals(_specified);
        }

        public bool isNormal()
        {
            return "normal".Equals(_specified);
        }

        public bool isNone()
        {
            return "none".Equals(_specified);
        }

        /// <summary>
        /// Get the specified value that was set for this attribute
        /// this may be units or a percentage.
        /// Usually transferring on value to another.
        /// </summary>
        protected string getSpecified()
        {
            return _specified;
        }

        /// <summary>
        /// Get the specified value that was set for this attribute
        /// this may be units or a percentage.
        /// Usually transferring on value to another.
        /// </summary>
        public string getSpecifiedWithUnits()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (_specified != null)
                sb.Append(_specified);
            switch (_type)
            {
                case ePropertyType.length_cm:
                    sb.Append("cm");
                    break;
                case ePropertyType.length_em:
                    sb.Append("em");
                    break;
                case ePropertyType.length_in:
                    sb.Append("in");
                    break;
                case ePropertyType.length_mm:
                    sb.Append("mm");
                    break;
                case ePropertyType.length_pc:
                    sb.Append("pc");
                    break;
                case ePropertyType.length_pt:
                    sb.Append("pt");
                    break;
                case ePropertyType.length_px:
                    sb.Append("px");
                    break;

            }
            return sb.ToString();
        }

        protected virtual bool propertyCanBeDependent()
        {
            return false;
        }

        public virtual void setSpecified(RenderingContext rc, string s)
        {
            _specified = s;
        }

        public bool isReadOnly()
        {
            return _readonly;
        }

        public void setSpecifiedInBaseOnly(string s)
        {
            _specified = s;
        }

        /// <summary>
        /// Stores the value already in millipoints (1 pt = 1000), so getMps returns it unchanged
        /// and getPts divides it by 1000.
        /// </summary>
        public void setMps(int mps)
        {
            _type = ePropertyType.length_mps;
            _specified = Convert.ToString(mps);
        }

        private void warnBadCall(String func)
        {
            Logger.getLogger().warning(
                "Called " + func + "() on wrong type of attribute '" + GetType().Name + "'");
        }

        /// <summary>
        /// Narrows by cast, so values outside the short range wrap instead of failing.
        /// </summary>
        public short getShort()
        {
            int i = getInteger();
            return ((short)i);
        }

        /// <summary>
        ///  call getInt or getInteger, get int from string value
        /// </summary>
        public int getInteger()
        {
            int val;
            try
            {
                switch (_type)
                {
                    case ePropertyType.integer:
                        val = (int)Convert.ToDouble(_specified, ByteHelper.NZFormat);
                        break;

                    case ePropertyType.number:
                        val = (int)Convert.ToDouble(_specified, ByteHelper.NZFormat);
                        break;

                    default:
                        warnBadCall("getInteger");
                        val = 0;
                        break;
                }
            }
            catch (System.Exception)
            {
                Logger.getLogger().severe(
                    "Could not convert property " + getName() + " value '" + _specified + "' to a number ");
                val = 0;
            }

            return val;
        }

        /// <summary>
        /// another set of methods for extracting the actual value
        /// </summary>
        public double getDouble(ObjectWithAttributes container)
        {
            parseIfRequired(container);
            switch (_type)
            {
                case ePropertyType.number:
                    return Convert.ToDouble(_specified, ByteHelper.NZFormat);

                case ePropertyType.integer:
                    return Convert.ToDouble(_specified, ByteHelper.NZFormat);

                default:
                    warnBadCall("getDouble");
                    return 0;
            }
        }
        /// <summary>
        /// another set of methods for extracting the actual value
        /// Pass in the total of the content, this is required to enable percentage
        /// settings to work on content empendent properites. 
        /// </summary>
        public int getMps(ObjectWithAttributes container, int contentSize)
        {
            _contentSize = contentSize;
            return getMps(container);
        }
        /// <summary>
        /// find the parent that is a fo_block typically
        /// This takes the renderable way of determining percentage sizes
        /// the parent of the parent should be used
        /// </summary>
        private ObjectWithAttributes
     getParentWhichCreatesAreas(ObjectWithAttributes container)
        {
            if (container is LogicalPage)
                return container;

            ObjectWithAttributes parent = container.getParent();
            if (parent == null)
            {
                Logger.getLogger().warning(
                    "error getting percentage from '" + _specified +
                        "' for property '" + getName() + "'");
                return null;
            }
            switch (_percentRefersTo)
            {
                // keep going up until the parent is renderable
                case ePercentRefersTo.width:
                case ePercentRefersTo.height:
                    while (parent != null &&
                             parent is AnObjectWhichDoesNotCreateAreas)
                    {
                        parent = parent.getParent();
                    }
                    break;
            }
            return parent;
        }
        /// <summary>
        /// check the value of this property, and if it is an expression, parse it and convert it to a number.
        /// </summary>
        private void parseIfRequired(ObjectWithAttributes container)
        {
            if (_type == ePropertyType.expression)
            {
                _originalType = ePropertyType.expression;
                _originalSpecified = _specified;
                ShiftReduceParser parser = new ShiftReduceParser();
                parser.parse(container, this, _specified);
            }
            else if (_originalType == ePropertyType.expression)
            {
                _specified = _originalSpecified;
                ShiftReduceParser parser = new ShiftReduceParser();
                parser.parse(container, this, _specified);
            }
        }
        /// <summary>
        /// Converts to millipoints, e.g. 1in gives 72000 and 2.5pt gives 2500; the result is
        /// truncated to int. If conversion throws, this logs and returns 12000, the 12pt default,
        /// not 0.
        /// </summary>
        public int getMps(ObjectWithAttributes container)
        {
            ObjectWithAttributes parent = null;
            try
            {
                parseIfRequired(container);
                switch (_type)
                {
                    // Still an expression after parsing means it did not reduce to a length; 0 is
                    // returned.
                    case ePropertyType.expression:
                        return 0;
                    case ePropertyType.length_cm:
                        return (int) (Convert.ToDouble(_specified, ByteHelper.NZFormat) * 28344.670267048394);
                    case ePropertyType.length_in:
                        return (int) (Convert.ToDouble(_specified, ByteHelper.NZFormat) * 72000);
                    case ePropertyType.length_mm:
                        return (int) (Convert.ToDouble(_specified, ByteHelper.NZFormat) * 2834.4670267048396);
                    case ePropertyType.length_pc:
                        return (int) (Convert.ToDouble(_specified, ByteHelper.NZFormat) * 12000);
                    case ePropertyType.length_pt:
                        return (int) (Convert.ToDouble(_specified, ByteHelper.NZFormat) * 1000);
                    case ePropertyType.length_px:
                        return (int) (Convert.ToDouble(_specified, ByteHelper.NZFormat) * 800);
                    case ePropertyType.length_mps:
                        return Convert.ToInt32(_specified, ByteHelper.NZFormat);
                    // An em is a multiple of the font size. A font-size property in em skips
                    // parents that create no areas, so it reads the enclosing font size and not
                    // its own. Example: 1.5em under 10pt gives 10000 * 1.5 = 15000.
                    case ePropertyType.length_em:
                        // setting a font size in em's has to be different 
                        // (the inherited font size provides base number for mults
                        if (container == null)
                        {
                            Logger.getLogger().severe("Getting property '" + _specified + "' but container is null");
                            return 12 * 1000;
                        }
                        parent = container;
                        if (this is FontSizeProperty)
                        {
                            parent = getParentWhichCreatesAreas(container); // go past fo_inline_containers
                        }
                        int val = 0;
                        if (parent == null)
                        {
                            val = 12 * 1000;
                        }
                        else
                        {
                            val = parent.get(FONT_SIZE_ID).getMps(parent);
                        }
                        val = (int)((double) val * Convert.ToDouble(_specified, ByteHelper.NZFormat));
                        return val;
                    // The result is base * value / 100; e.g. 50% of an inline dimension of 200000
                    // gives 100000. With no container or parent, the base stays 0, so the result
                    // is 0.
                    case ePropertyType.percentage:
                        {
                            double base_number = 0;
                            // find the first renderable parent inlineProgressionDimension of this element
                            if (container != null)
                            {
                                parent = getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(container);
                                if (parent != null)
                                {
                                    switch (_percentRefersTo)
                                    {
                                        case ePercentRefersTo.width:
                                            base_number = parent.area_content_inlineProgressionDimension;
                                            break;
                                        case ePercentRefersTo.nonrotatable_width:
                                            if (container is LogicalPage)
                                            {
                                                LogicalPage page = ((LogicalPage) container);
                                                base_number = page.nonrotateablearea.width;
                                            }
                                            else
                                            {
                                                base_number = parent.area_content_inlineProgressionDimension;
                                            }
                                            break;
                                        case ePercentRefersTo.height:
                                            base_number = parent.area_blockProgressionDimension;
                                            break;
                                        // Off a page, this falls back to the block progression
                                        // (height) dimension, as in the height case.
                                        case ePercentRefersTo.nonrotatable_height:
                                            if (container is LogicalPage)
                                            {
                                                LogicalPage page = ((LogicalPage) container);
                                                base_number = page.nonrotateablearea.height;
                                            }
                                            else
                                            {
                                                base_number = parent.area_blockProgressionDimension;
                                            }
                                            break;
                                        case ePercentRefersTo.font_size:
                                            // same a if this is an em
                                            base_number = parent.get(FONT_SIZE_ID).getMps(parent);
                                            break;
                                        case ePercentRefersTo.content:
                                            // used for things like table-column widths
                                            base_number = _contentSize;
                                            if (_contentSize == 0)
                                            {
                                                Logger.getLogger().warning(
                                                    "Use a content- dependent property with 0 content width");
                                            }
                                            break;
                                        // An unknown setting returns 100 millipoints, not a
                                        // percentage of anything.
                                        default:
                                            Logger.getLogger().severe(
                                                "Unknown value of _percentRefersTo(" + _percentRefersTo + ")");
                                            return (100);
                                    }
                                }
                            }

                            double iVal = 0;
                            try
                            {
                                iVal = base_number * Convert.ToDouble(_specified, ByteHelper.NZFormat) / 100;
                            }
                            catch (Exception e)
                            {
                                Logger.getLogger().warning(
                                    "Cannot caculate percentage for attribute '" + getName() + "' for value '" +
                                        _specified, e);
                                return 100;
                            }

                            return (int) iVal;
                        }
                    default:
                        warnBadCall("getMps");
                        return 0;
                }
            }
            catch (Exception exc)
            {
                Logger.getLogger().warning(
                    "error converting value '" + _specified + "' of property '" + getName() + "' to a double", exc);
                return 12 * 1000;
            }
        }

        public float getPts(ObjectWithAttributes container)
        {
            float val = 0;
            try
            {
                parseIfRequired(container);
                switch (_type)
                {
                    case ePropertyType.length_mps:
                        val = (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
                        val /= 1000; // convert milpt to pt
                        break;
                    case ePropertyType.length_pt:
                        val = (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
                        break;
                    case ePropertyType.length_pc:
                        val = 12 * (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
                        break;
                    case ePropertyType.length_cm:
                        val = ((float) 28.34467) * (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
                        break;
                    case ePropertyType.length_mm:
                        val = ((float) 2.834467) * (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
                        break;
                    case ePropertyType.length_in:
                        val = 72 * (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
                        break;
                    // Uses the same factor as getMps (800 millipoints per px), expressed in points.
                    case ePropertyType.length_px:
                        val = ((float) 0.8) * (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
                        break;
                    case ePropertyType.length_em:
                        // setting a font size in em's has to be different 
                        // (the inherited font size provides base number for mults
                        if (container == null)
                        {
                            Logger.getLogger().warning("internal error, getPts() container == null ");
                            val = 12;
                        }
                        else
                        {
                            container = (this is FontSizeProperty) ? getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(container) : container;
                            if (container == null)
                            {
                                val = 12;
                            }
                            else
                            {
                                Property p = container.get(FONT_SIZE_ID);
                                float base_number = p.getPts(container);
                                val = (float) Convert.ToDouble(_specified, ByteHelper.NZFormat) * base_number;
                            }
                        }
                        break;
                    // Percentages here always resolve against the font size of the chosen
                    // ancestor, whatever _percentRefersTo says.
                    case ePropertyType.percentage:
                        {
                            container = getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(container);
                            if (container == null)
                            {
                                Logger.getLogger().severe(
                                    "Getting property '" + _specified + "' but container is null");
                                return 12;
                            }
                            float fontsizeOfParent = 0;
                            if (container == null)
                            {
                                fontsizeOfParent = 12;
                            }
                            else
                            {
                                fontsizeOfParent = container.get(FONT_SIZE_ID).getPts(container);
                            }
                            float fVal = 12;
                            try
                            {
                                fVal = (float) ((double) fontsizeOfParent * Convert.ToDouble(
                                    _specified, ByteHelper.NZFormat) / 100.0);
                            }
                            catch (Exception e)
                            {
                                Logger.getLogger().warning(
                                    "Cannot caculate percentage for attribute '" + getName() + "' for value '" +
                                        _specified, e);
                                return 100;
                            }

                            return fVal;
                        }
                    default:
                        warnBadCall("getPts");
                        val = 12;
                        break;
                }
            }
            catch (Exception exc)
            {
                Logger.getLogger().warning(
                    "error converting value '" + _specified + "' of property '" + getName() + "' to a pts", exc);
                return 12;
            }

            return val;
        }

        /// <summary>
        /// Only find the fontsize starting from the parent if we find
        /// that our size is different to the parents size.
        /// This holds for all properties, except for fontsize because
        /// it is used to get the base recursively.
        /// </summary>
        private ObjectWithAttributes
     getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(
         ObjectWithAttributes container)
        {
            if (!(this is FontSizeProperty))
            {
                return getParentWhichCreatesAreas(container);
            }
            ObjectWithAttributes parent = null;
            if (container != null)
            {
                parent = container.getParent();
                // this prevents a stackoverflow if we have set a percentage
                // for a font-size on a fo-inline or anything that extends inline
                if (container != null)
                {
                    Property p = parent.get(FONT_SIZE_ID);
                    while (this == p && parent != null)
                    {
                        // if we are in the hierarchy, get the high parent with he same property
                        // to work out the lower one
                        parent = parent.getParent();
                        if (parent != null)
                        {
                            p = parent.get(FONT_SIZE_ID);
                        }
                    }
                }
            }
            return parent;
        }

        public void setPts(string s)
        {
            if (s != null && s.Length > 2 && s.EndsWith("pt"))
            {
                _type = ePropertyType.length_pt;
                _specified = s.Substring(0, (s.Length - ("pt").Length));
            }
            else
            {
                Logger.getLogger().warning("Cannot set attribute '" + getName() + "' to a value which is not in points '" + s + "'");
            }
        }

        public virtual bool getBool()
        {
            switch (_type)
            {
                case ePropertyType.aboolean:
                    {
                        string yes_no = getBooleanTrue();
                        if ((yes_no != null) && (yes_no.Equals(_specified)))
                            return (true);
                        else
                            return (false);
                    }

                default:
                    warnBadCall("getBool");
                    return false;
            }
        }

        /// <summary>
        /// Get the FOColour from the string value
        /// </summary>
        public FOColour getColor(ObjectWithAttributes container)
        {
            parseIfRequired(container);
            switch (_type)
            {
                case ePropertyType.color:
                    if (_color == null)
                    {
                        _color = ColorFactory.make(_specified);
                    }
                    if (_color == null)
                    {
                        Logger.getLogger().warning(
                            "Cannot make a color from value '" + _specified + "'");
                        _color = ColorFactory.make("white");
                    }
                    return _color;
                default:
                    warnBadCall("getColor");
                    return new FOColour("transparent");
            }
        }

        public virtual void dumpAttributes()
        {
        }

        // just return 0 if none of the options below work
        protected Len getPercentageOfFontSizeOfParent(ObjectWithAttributes container)
        {
            Len retVal = default(Len);
            retVal.units = eUnits.PT;
            ObjectWithAttributes parent = container.getParent();
            if (parent != null)
            {
                retVal.value = parent.get(FONT_SIZE_ID).getPts(container);
            }
            return retVal;
        }

        protected Len getPercentageOfFontSizeOfThis(ObjectWithAttributes container)
        {
            Len retVal = default(Len);
            retVal.units = eUnits.PT;
            if (container != null)
            {
                retVal.value = container.get(FONT_SIZE_ID).getPts(
                    container);
            }
            return retVal;
        }

        protected Len getPercentageOfHeightOfThis(ObjectWithAttributes container)
        {
            Len retVal = default(Len);
            retVal.units = eUnits.MPS;
            if (container != null)
            {
                retVal.value = container.area_blockProgressionDimension;
            }

            return retVal;
        }

        protected Len getPercentageOfHeightOfParent(ObjectWithAttributes container)
        {
            ObjectWithAttributes parent = container.getParent();
            Len retVal = default(Len);
            retVal.units = eUnits.MPS;
            if (parent != null)
            {
                retVal.value = parent.area_blockProgressionDimension;
            }

            return retVal;
        }

        /// <summary>
        /// Skips at most one level of objects that create no areas, unlike
        /// getParentWhichCreatesAreas, which loops.
        /// </summary>
        protected Len getPercentageOfWidthOfParent(ObjectWithAttributes container)
        {
            ObjectWithAttributes parent = container.getParent();
            if (parent is AnObjectWhichDoesNotCreateAreas)
            {
                parent = parent.getParent();
            }

            Len retVal = default(Len);
            retVal.units = eUnits.MPS;
            if (parent != null)
            {
                retVal.value = parent.area_inlineProgressionDimension;
            }

            return retVal;
        }

        protected void warnBadAttribute(string value, string replacement)
        {
            Logger.getLogger().warning(
                "cannot set attribute '" + getName() + "' to value '" + value + "', possibly attribute needs units, using value '" +
                    replacement + "'");
        }
        /// <summary>
        /// Copies type and text only; colour, percentage base, shorthand level and the saved
        /// expression state are not copied.
        /// </summary>
        public void setFrom(Property rhs)
        {
            _type = rhs._type;
            _specified = rhs._specified;
        }

        #region setCreatedByShorthandLevel
        /// <summary>
        /// Helper methods for handling shorthands.
        /// </summary>
        /// <param name="creatorPrecisionLevel">The precedence of the shorthand
        ///  that creates this property.</param>
        public void setCreatedByShorthandLevel(short creatorPrecisionLevel)
        {
            _createdByShorthandLevel = creatorPrecisionLevel;
        }
        #endregion

        #region getCreatedByShorthandLevel
        /// <returns>An integral value corresponding to the shorthand 
        /// precedence of the shorthand in which the property was created</returns>
        public short createdByShorthandLevel()
        {
            return _createdByShorthandLevel;
        }
        #endregion

        #region createdByLowerPrecisionLevel
        /// <summary>
        /// Determines if this property was expanded from a shorthand which is
        /// of a lower order (high precedence) than that given in an argument.
        /// </summary>
        /// <param name="otherLevel">The precedence of the other shorthand. This 
        /// shorthand cannot be a "longhand default".</param>
        /// <returns>True, if we are created from a shorthand which has a 
        /// higher precedence than the given precedence.</returns>
        public bool createdByLowerPrecisionLevel(short otherLevel)
        {
            if (_createdByShorthandLevel < otherLevel)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region createdByShorthand
        /// <summary>
        /// Helper method to that determines if we were createdByShorthand.
        /// </summary>
        /// <returns>True, if the property was created by a shorthand.</returns>
        public bool createdByShorthand()
        {
            return _createdByShorthandLevel != PrecisionLevels.NOT_FROM_SHORTHAND;
        }
        #endregion

        /// <summary>
        /// Source, title, external-destination and proportional column widths are returned raw,
        /// because their text may contain brackets that must not be parsed as expressions. Any
        /// failure during parsing returns "auto".
        /// </summary>
        public string getString(ObjectWithAttributes container)
        {
            if (this is SrcProperty || this is TitleProperty)
            {
                // there can never be any expression values on these attributes
                return _specified;
            }

            if (this is ExternalDestinationProperty)
            {
                return _specified;
            }

            if (this is ColumnWidthProperty
                && _specified != null
                && _specified.StartsWith("proportional-column-width"))
            {
                return _specified;
            }
            try
            {
                // A plain string containing "(" is promoted to expression before parsing, and
                // set() keeps it flagged as expression from then on.
                if (_type == ePropertyType.strng && _specified != null && _specified.IndexOf("(") > -1)
                {
                    // this could be an expression (length)(padding-before('test')+padding-begin(1) or
                    // it might just be an innocent string with an open brace in it
                    // but we set the propertyType to an expression here because we really need more info than
                    // just an open brace to decide if this is an expression.
                    _type = ePropertyType.expression;
                }
                parseIfRequired(container);
                return _specified;
            }
            catch (Exception)
            {
                return "auto";
            }
        }
    }
}
