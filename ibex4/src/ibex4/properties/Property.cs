/*
 * Holds one formatting property's specified text together with a type tag that says how to read
 * it, and converts that text on demand into integers, doubles, millipoints, points or strings.
 * Each getter first calls parseIfRequired. That call sends expressions to a parser made by
 * ParserFactory and keeps the expression text so it can be evaluated again for another container.
 * It then lets LengthPercentage.setIfLength retype plain strings that carry a unit suffix. Em
 * lengths and percentages are resolved by walking up the container's parent chain to find a font
 * size, or the dimension chosen by _percentRefersTo.
 */
using ibex4.color;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.parser;
using ibex4.properties;
using ibex4.properties.bases;
using ibex4.properties.generated;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils.helpers;
using System;
using System.Text;

namespace ibex4.properties {
  /// <summary>
  /// Subclasses supply getName and may override getId, get, setSpecified and the numeric-parse
  /// flag. Most base getters log a warning and return a default value instead of throwing; get and
  /// getPercentageOf are the exceptions, and they always throw.
  /// </summary>
  abstract class Property {
    // these are the TYPES of the ORIGINAL and CURRENT value
    // the current ORIGINAL will be the same, unless the original type was an expression, if so then once we evaluate the expression
    // then the CURRENT type will change; this is for background-color inherit.
    string _specified;
    /// <summary>
    /// parseIfRequired copies the expression text here before the first parse and puts it back into
    /// _specified before every later parse, so each container evaluates the expression afresh
    /// instead of reusing an earlier result.
    /// </summary>
    string _originalSpecified;
    /// <summary>
    /// Read only by getMps for the content percentage case. The getMps overload that takes a
    /// content size sets it, and it stays set for later plain getMps calls until it is replaced.
    /// </summary>
    int _contentSize;
    protected ePropertyType _type;
    protected ePropertyType _originalType;
    /// <summary>
    /// Chooses which dimension of the reference container a percentage is taken from in getMps, and
    /// whether getParentWhichCreatesAreas climbs past objects that create no areas.
    /// </summary>
    protected ePercentRefersTo _percentRefersTo;

    public bool _readonly;

    const short FONT_SIZE_ID = 66;
    const short LINE_HEIGHT_ID = 105;
    const short LINE_HEIGHT_COMPONENT_ID = 285;

    public abstract string getName();

    /// <summary>
    /// Precision level of the shorthand that set this value. The default marks a value set
    /// directly, which is what createdByShorthand tests against.
    /// </summary>
    protected short _createdByShorthandLevel = PrecisionLevels.NOT_FROM_SHORTHAND;

    /// <summary>
    /// Ignores the context and starts as a string-typed property whose specified text is null.
    /// </summary>
    public Property(RenderingContext rc) {
      _type = ePropertyType.strng;
    }

    public Property(ePropertyType type, string specified) {
      _type = type;
      _specified = specified;
    }

    /// <summary>
    /// When the current type is expression and parseIfRequired has already saved its text,
    /// _originalType is pinned to expression. A value set here, such as a parse result, then does
    /// not replace the expression, because the next getter restores the saved text and parses it
    /// again.
    /// </summary>
    public virtual void set(ePropertyType type, string specified) {
      // An expression never parsed has no original text, so a value set before any read is kept.
      if (_type == ePropertyType.expression && _originalSpecified != null) {
        _originalType = ePropertyType.expression;
      }

      _type = type;
      _specified = specified;
    }

    public void setReadOnly(bool b) {
      _readonly = b;
    }

    /// <summary>
    /// When true, parseIfRequired ends by trying to retype string values that have a unit suffix as
    /// lengths. Overriding it to return false leaves string values untouched.
    /// </summary>
    public virtual bool getParseResultsShouldBeNumeric() {
      return true;
    }

    /**
     * any property may want to do something after it is set, e.g. min, opt and max need to then check and sort themselves
     */
    public virtual void postSetSortingOfMinOptMax(RenderingContext rc, Property wasJustSet) {
    }

    public virtual short getId() {
      return 0;
    }

    public virtual void initialise(RenderingContext rc) {
    }

    /**
     * change to what properies you refer
     * @return
     */
    public ePercentRefersTo setRefersTo(ePercentRefersTo refe) {
      // Returns the previous setting, which lets a caller restore it afterwards.
      ePercentRefersTo old = _percentRefersTo;
      _percentRefersTo = refe;
      return old;
    }

    /// <summary>
    /// The base version rejects percentages outright. The protected helpers further down return the
    /// reference length for the common cases an override needs.
    /// </summary>
    public virtual Len getPercentageOf(ObjectWithAttributes container) {
      throw new IbexException("property  '" + getName() + "' is set to '" + getSpecified() + "' but this property cannot be a percentage ");
    }

    public virtual Property get(short Id) {
      throw new BadPropertyAccessException(this.GetType());
    }

    public virtual bool getIsAuto(ObjectWithAttributes container) {
      return "auto".Equals(_specified); // used by child/child->start/end first/last percent position
    }

    /// <summary>
    /// True only for the three scaling keywords in ScalingConstants; null text gives false.
    /// </summary>
    public bool getIsAScalingConstant() {
      if (_specified == null) {
        return false;
      }

      if (ScalingConstants.SCALE_TO_FIT.Equals(_specified)) {
        return true;
      }

      if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(_specified)) {
        return true;
      }

      if (ScalingConstants.SCALE_UP_TO_FIT.Equals(_specified)) {
        return true;
      }

      return false;
    }

    public bool getIsInherit() {
      return "inherit".Equals(_specified);
    }

    public bool getIsNormal() {
      return "normal".Equals(_specified);
    }

    public bool getIsNone() {
      return "none".Equals(_specified);
    }

    protected string getSpecified() {
      return _specified;
    }

    /**
     * 
     * @param value
     * @return true if value equals the specified value of this property
     */
    public bool getSpecifiedEquals(string value) {
      if (value == null) {
        return false;
      }

      return value.Equals(_specified);
    }

    /// <summary>
    /// Rebuilds the text as written by appending a unit suffix for length and percentage types, so
    /// "12" with type length_pt gives "12pt". Unit-less types, and any type not listed here such as
    /// length_mps, add nothing.
    /// </summary>
    public string getSpecifiedWithUnits() {
      StringBuilder sb = new StringBuilder();

      if (_specified != null) {
        sb.Append(_specified);
      }

      switch ( _type ) {
        case ePropertyType.length_cm: { sb.Append("cm"); } break;
        case ePropertyType.length_em: { sb.Append("em"); } break;
        case ePropertyType.length_in: { sb.Append("in"); } break;
        case ePropertyType.length_mm: { sb.Append("mm"); } break;
        case ePropertyType.length_pc: { sb.Append("pc"); } break;
        case ePropertyType.length_pt: { sb.Append("pt"); } break;
        case ePropertyType.length_px: { sb.Append("px"); } break;
        case ePropertyType.percentage: { sb.Append("%"); } break;
        // unit less
        case ePropertyType.integer: break;
        case ePropertyType.uri: break;
        case ePropertyType.strng: break;
        case ePropertyType.expression: break;
        case ePropertyType.number: break;
        case ePropertyType.length_conditional: break;
        case ePropertyType.length_percentage_conditional: break;
        case ePropertyType.border_width_length_conditional: break;
        case ePropertyType.border_separation_compound: break;
        case ePropertyType.color: break;
      }

      return sb.ToString();
    }

    /**
     * Which properties can be dependent. Should the padding be 50% within a block, or within a block-container? (testtable01)
     */
    protected virtual bool propertyCanBeDependent() {
      return false;
    }

    public virtual void setSpecified(RenderingContext rc, string s) {
      _specified = s;
    }

    public bool getIsReadOnly() {
      return _readonly;
    }

    /// <summary>
    /// Writes the text without the virtual setSpecified parsing that subclasses such as
    /// LengthPercentage add, and keeps _type as it is.
    /// </summary>
    public void setSpecifiedInBaseOnly(string s) {
      _specified = s;
    }

    /// <summary>
    /// Stores an already computed millipoint value that getMps returns unchanged, so setMps(12000)
    /// makes getMps give 12000 and getPts give 12.
    /// </summary>
    public void setMps(int mps) {
      _type = ePropertyType.length_mps;
      _specified = Convert.ToString(mps, ByteHelper.NZFormat);
    }

    // -----------------------------------------------------
    protected void warnBadCall(string func) {
      Logger logger = Logger.getLogger();
      logger.warning("Called " + func + "() on wrong type of attribute '" + this.GetType().Name + "'");
    }

    /// <summary>
    /// A narrowing cast, so an integer outside the short range wraps instead of failing.
    /// </summary>
    public short getShort(ObjectWithAttributes container) {
      int i = getInteger(container);
      return (short) i;
    }

    /**
     * retreive 32 bit signal signed int
     */
    public int getInteger(ObjectWithAttributes container) {
      parseIfRequired(container);

      int result;
      try {
        // Numbers are read as doubles and truncated toward zero, so "2.9" yields 2. Text that
        // cannot be converted is logged as severe and yields 0.
        switch ( _type ) {
          case ePropertyType.integer:
          case ePropertyType.number:
            result = (int) Convert.ToDouble(_specified, ByteHelper.NZFormat);
            break;
          default:
            warnBadCall("getInteger");
            result = 0;
            break;
        }
      } catch ( Exception ) {
        Logger logger = Logger.getLogger();
        logger.severe("Could not convert property " + getName() + " value '" + _specified + "' to a number ");

        result = 0;
      }

      return result;
    }

    /// <summary>
    /// Unlike getInteger, this method does not catch conversion errors, so they reach the caller.
    /// </summary>
    public double getDouble(ObjectWithAttributes container) {
      parseIfRequired(container);

      switch ( _type ) {
        case ePropertyType.integer:
        case ePropertyType.number:
          return Convert.ToDouble(_specified, ByteHelper.NZFormat);
      }

      warnBadCall("getDouble");
      return 0;
    }

    /**
     * retreive number of 1000'ths of millipoints
     */
    public int getMps(ObjectWithAttributes container, int contentSize) {
      _contentSize = contentSize;
      return getMps(container);
    }

    /// <summary>
    /// A logical page is its own reference. Otherwise the search starts at the parent. For width
    /// and height percentages it also climbs past objects that create no areas. It returns null
    /// when the chain runs out.
    /// </summary>
    protected ObjectWithAttributes getParentWhichCreatesAreas(ObjectWithAttributes container) {
      if ( container is LogicalPage ) {
        return container;
      }

      ObjectWithAttributes parent = container.getParent();

      if ( parent == null ) {
        return null;
      }

      switch ( _percentRefersTo ) {
        case ePercentRefersTo.width:
        case ePercentRefersTo.height: {
          while ( parent != null && (parent is AnObjectWhichDoesNotCreateAreas) ) {
            parent = parent.getParent();
          }
        }
        break;
      }

      return parent;
    }

    /// <summary>
    /// Must run before any numeric read, because it decides the final _type and _specified that the
    /// conversions switch on.
    /// </summary>
    public void parseIfRequired(ObjectWithAttributes container) {
      // Id and refid values are forced to plain strings and never parsed.
      if ( (this is IdProperty) || (this is RefIdProperty) ) {
        _type = ePropertyType.strng;
      } else if ( this._type == ePropertyType.expression ) {
        _originalType = ePropertyType.expression;
        _originalSpecified = _specified;

        ParserBase parser = ParserFactory.make();
        parser.parse(container, this, this._specified);
      } else if ( this._originalType == ePropertyType.expression ) {
        _specified = _originalSpecified;

        ParserBase parser = ParserFactory.make();
        parser.parse(container, this, this._specified);
      }

      // ColorInherit text of this form is passed through the parser as well, even though its type
      // is not expression.
      if ( this is ColorInherit && _specified != null && _specified.StartsWith("inherited-property-value") ) {
        //  This isn't an expression, but is computed like one
        ParserBase parser = ParserFactory.make();
        parser.parse(container, this, this._specified);
      }

      if ( getParseResultsShouldBeNumeric() ) {
        makeNumberFromString();
      }
    }

    /// <summary>
    /// Only string-typed values are tried. setIfLength turns text with a recognised unit into that
    /// length, turns "0" into 0pt, and turns empty or null text into number 0. Any exception is
    /// ignored, so the value stays a string.
    /// </summary>
    protected void makeNumberFromString() {
      if ( _type != ePropertyType.strng ) {
        return;
      }

      try {
        LengthPercentage.setIfLength(this, _specified);
      } catch ( Exception ) {
        // ok its not length
      }
    }

    /**
     * retreive number of millipoints
     */
    public int getMps(ObjectWithAttributes container) {
      // Converts to millipoints, 1000 per point: 2in gives 144000, 10pt gives 10000 and 16px gives
      // 12000. Empty text, auto and unresolved expressions give 0. An exception anywhere in the
      // conversion is logged and gives 12000, which is 12pt.
      ObjectWithAttributes containerForLength = null;
      int contentSize = 0;

      try {
        parseIfRequired(container);

        if ( StringHelper.empty(_specified) ) {
          return 0;
        }

        if ( "auto".Equals(_specified) ) {
          // Auto means to follow the content.
          return 0;
        }

        switch ( _type ) {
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
            return (int) (Convert.ToDouble(_specified, ByteHelper.NZFormat) * 750);

          case ePropertyType.length_mps:
            return (int) Convert.ToInt32(_specified, ByteHelper.NZFormat);

          // An em length multiplies its value by a font size in millipoints. A font-size property
          // must take the font size of an ancestor, because its own value is the one being
          // computed.
          case ePropertyType.length_em: {
              // Without a container the em base is 12000 millipoints, so the em value itself is
              // ignored and 12000 is returned.
              if ( container == null ) {
                Logger.getLogger().severe("Getting property '" + _specified + "' but container is null");
                return 12000;
              }

              containerForLength = container;
              if ( this is FontSizeProperty ) {
                containerForLength = getParentWhichCreatesAreas(container);
              }

              int fontSize = 0;
              if ( containerForLength == null && container != null ) {
                // font-size depends on font-size of parent and must not be from self
                container.getParent();
              }

              // With no reference container the font size defaults to 12000, so 1.5em gives 18000.
              if ( containerForLength == null ) {
                fontSize = 12000;
              } else {
                // Finds the nearest container, from containerForLength upward, that holds this
                // very font-size instance and evaluates it there, so its own ems and percentages
                // resolve against the owner. If no container owns it, it is evaluated against
                // containerForLength. For example, 1.5em with a 10pt font gives 10000 * 1.5 =
                // 15000.
                Property fs = containerForLength.get(FONT_SIZE_ID);
                bool found = false;
                if ( fs != null ) {
                  for ( ObjectWithAttributes testContainer = containerForLength;
                          testContainer != null;
                          testContainer = testContainer.getParent() ) {
                    if ( testContainer.getHasThisInstanceOfAProperty(fs) ) {
                      fontSize = containerForLength.get(FONT_SIZE_ID).getMps(testContainer);
                      found = true;
                      break;
                    }
                  }
                }

                if ( !found ) {
                  fontSize = containerForLength.get(FONT_SIZE_ID).getMps(containerForLength);
                }
              }

              fontSize = (int) (fontSize * Convert.ToDouble(_specified, ByteHelper.NZFormat));
              return fontSize;
            }

          case ePropertyType.percentage: {
              // 5pt x 200% = 10pt
              // need to know context as the container may not contain the property e.g. font-size
              // if container comes from canvas the font-size item won't be there
              // 5% of width 30pt = 1.5pt

              if ( container != null ) {
                // The reference is the area-creating parent, or for font-size the first ancestor
                // whose font-size is a different instance.
                containerForLength = getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(container);

                // A height percentage inside the normal flow of a span in the main reference area
                // is measured against the main reference area itself.
                if ( (_percentRefersTo == ePercentRefersTo.height) &&
                        (containerForLength is NormalFlowReferenceArea) &&
                        (containerForLength.getParent() is SpanReferenceArea) &&
                        (containerForLength.getParent().getParent() is MainReferenceArea) ) {
                  containerForLength = containerForLength.getParent().getParent();
                }

                // If no reference container is found, contentSize stays 0 and every percentage
                // resolves to 0.
                if ( containerForLength != null ) {
                  switch ( _percentRefersTo ) {
                    case ePercentRefersTo.width:
                      contentSize = containerForLength.content_inline_progression_dimension;
                      break;
                    case ePercentRefersTo.height:
                      contentSize = containerForLength.allocation_block_progression_dimension;
                      break;
                    case ePercentRefersTo.line_height:
                      // The percentage is taken from the line-height component read through two
                      // nested get calls on the reference container.
                      contentSize = containerForLength.get(LINE_HEIGHT_ID).get(LINE_HEIGHT_COMPONENT_ID).getMps(containerForLength);
                      break;
                    case ePercentRefersTo.nonrotatable_width:
                      if ( container is LogicalPage ) {
                        LogicalPage lp = (LogicalPage) container;
                        contentSize = lp.nonrotateablearea.width;
                      } else {
                        contentSize = containerForLength.content_inline_progression_dimension;
                      }
                      break;
                    case ePercentRefersTo.nonrotatable_height:
                      if ( container is LogicalPage ) {
                        LogicalPage lp = (LogicalPage) container;
                        contentSize = lp.nonrotateablearea.height;
                      } else {
                        contentSize = containerForLength.allocation_block_progression_dimension;
                      }
                      break;
                    case ePercentRefersTo.font_size:
                      contentSize = containerForLength.get(FONT_SIZE_ID).getMps(containerForLength);
                      break;

                    case ePercentRefersTo.content:
                      contentSize = this._contentSize; // is set within getMps(container, contentSize)
                      if ( this._contentSize == 0 ) {
                        Logger.getLogger().warning("Use a content- dependent property with 0 content width");
                      }
                      break;
                    // An unhandled reference returns 100 directly instead of a computed
                    // percentage.
                    default:
                      Logger.getLogger().severe("Unknown value of _percentRefersTo(" + _percentRefersTo + ")");
                      return 100;
                  }
                }

              }
              // For example, 25 against a width of 40000 gives 40000 * 25 / 100 = 10000, and the
              // fraction is truncated toward zero.
              double dRetVal = 0;

              try {
                dRetVal = (contentSize * Convert.ToDouble(_specified, ByteHelper.NZFormat)) / 100.00;
              } catch ( Exception e ) {
                Logger.getLogger().warning("Cannot caculate percentage for attribute '" + getName() +
                        "' for value '" +
                        _specified, e);
                // A percentage text that cannot be converted also returns 100.
                return 100;
              }

              return (int) dRetVal;
            }
        }

        // Number "0" returns 0 silently. Other numbers, integers, strings and unhandled types also
        // return 0, but with a warning.
        if ( _type == ePropertyType.number ) { // density for example
          if ( "0".Equals(_specified) ) {
            return 0;
          }
        }
        warnBadCall("getMps");

        return 0;
      } catch ( Exception e ) {
        Logger logger = Logger.getLogger();
        logger.warning("error converting value '" + _specified + "' of property '" + getName() + "' to a double", e);
        return 12000;
      }
    }

    public ePropertyType getType() {
      return _type;
    }

    /// <summary>
    /// Converts to points as a float instead of millipoints: 2in gives 144, 16px gives 12 and 1pc
    /// gives 12. Empty text, a missing container for em and unhandled types give 12, and any
    /// exception gives 12 as well.
    /// </summary>
    public float getPts(ObjectWithAttributes container) {
      float mpsReturn = 0;

      try {
        parseIfRequired(container);

        if ( StringHelper.empty(_specified) ) {
          // should use initial value
          return 12;
        }

        switch ( _type ) {
          case ePropertyType.length_mps:
            mpsReturn = (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
            mpsReturn = mpsReturn / 1000;
            break;

          case ePropertyType.length_pt:
            mpsReturn = (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
            break;
          case ePropertyType.length_pc:
            mpsReturn = 12 * (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
            break;
          case ePropertyType.length_cm:
            mpsReturn = 28.34467f * (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
            break;
          case ePropertyType.length_mm:
            mpsReturn = 2.834467f * (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
            break;
          case ePropertyType.length_in:
            mpsReturn = 72 * (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
            break;
          case ePropertyType.length_px:
            mpsReturn = 750 * (float) Convert.ToDouble(_specified, ByteHelper.NZFormat);
            mpsReturn = mpsReturn / 1000;
            break;
          case ePropertyType.length_em:
            if ( container == null ) {
              Logger.getLogger().warning("internal error, getPts() container == null ");
              mpsReturn = 12;
            } else {
              // For font-size ems, the search climbs past every ancestor that shares this same
              // font-size instance. Other properties use the container itself.
              ObjectWithAttributes containerForLength = (this is FontSizeProperty) ? getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(container) : container;

              if ( containerForLength == null ) {
                mpsReturn = 12;
              } else {
                Property fs = containerForLength.get(FONT_SIZE_ID);
                float rc = fs.getPts(containerForLength);

                mpsReturn = (float) Convert.ToDouble(_specified, ByteHelper.NZFormat) * rc;
              }
            }
            break;
          // Here a percentage is always taken of the reference container's font size, whatever
          // _percentRefersTo says, so 150 with a 10pt font gives 15.
          case ePropertyType.percentage:
            container = getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(container);

            if ( container == null ) {
              Logger.getLogger().severe("Getting property '" + _specified + "' but container is null");
              // This fallback is 12 points, like the 12 used elsewhere in this method.
              return 12;
            }

            float contentSize = 0.0f;
            if ( container == null ) {
              contentSize = 12;
            } else {
              contentSize = container.get(FONT_SIZE_ID).getPts(container);
            }
            float retval = 12;

            try {
              retval = (float) ((contentSize * Convert.ToDouble(_specified, ByteHelper.NZFormat)) / 100.00);
            } catch ( Exception e ) {
              Logger.getLogger().warning("Cannot caculate percentage for attribute '" + getName() +
                      "' for value '" +
                      _specified, e);
              // When the percentage text cannot be converted, 100 is returned.
              return 100;
            }

            return retval;

          default:
            warnBadCall("getPts");
            mpsReturn = 12;
            break;
        }
      } catch ( Exception e ) {
        Logger logger = Logger.getLogger();
        logger.warning("error converting value '" + _specified + "' of property '" + getName() + "' to a pts", e);
        return 12;
      }

      return mpsReturn;
    }

    /// <summary>
    /// For properties other than font-size, this is getParentWhichCreatesAreas. For font-size it
    /// starts at the parent and climbs while an ancestor's get returns this same instance. It
    /// returns the first ancestor with a different one, or null if none has one.
    /// </summary>
    private ObjectWithAttributes getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(ObjectWithAttributes container) {
      if ( !(this is FontSizeProperty) ) {
        return getParentWhichCreatesAreas(container);
      }

      ObjectWithAttributes containerForLength = null;

      if ( container != null ) {
        containerForLength = container.getParent();
        if ( containerForLength != null ) {
          Property containerForLengthValue = containerForLength.get(FONT_SIZE_ID);

          while ( this == containerForLengthValue && containerForLength != null ) {
            containerForLength = containerForLength.getParent();
            if ( containerForLength != null ) {
              containerForLengthValue = containerForLength.get(FONT_SIZE_ID);
            }
          }
        }
      }

      return containerForLength;
    }

    /// <summary>
    /// Accepts only text ending in pt with at least one character before it, so "12pt" stores 12 as
    /// length_pt. Text such as "pt" or "12mm" is only logged and leaves the value unchanged.
    /// </summary>
    public void setPts(string s) {
      if ( s != null && s.Length > 2 && s.EndsWith("pt") ) {
        _type = ePropertyType.length_pt;
        _specified = s.Substring(0, s.Length - "pt".Length);
      } else {
        Logger logger = Logger.getLogger();
        logger.warning("Cannot set attribute '" + getName() + "' to a value which is not in points '" + s + "'");
      }
    }

    public virtual FOColour getColor(ObjectWithAttributes container) {
      // property is only valid for some elements, other elements
      // will probably call this method without opverising it, but shouldn't
      warnBadCall("getColor");

      return ColorFactory.make(ColorInherit.TRANSPARENT);
    }

    /// <summary>
    /// These helpers give the reference length for getPercentageOf overrides. Each one returns a
    /// Len in points or millipoints, read from the container or an ancestor, and leaves the value
    /// unset when that object is null.
    /// </summary>
    protected Len getPercentageOfFontSizeOfParent(ObjectWithAttributes container) {
      Len retval = new Len();
      retval.units = eUnits.PT;
      ObjectWithAttributes parent = container.getParent();
      if ( parent != null ) {
        retval.value = parent.get(FONT_SIZE_ID).getPts(container);
      }
      return retval;
    }

    protected Len getPercentageOfFontSizeOfThis(ObjectWithAttributes container) {
      Len retval = new Len();
      retval.units = eUnits.PT;
      if ( container != null ) {
        retval.value = container.get(FONT_SIZE_ID).getPts(container);
      }
      return retval;
    }

    protected Len getPercentageOfHeightOfThis(ObjectWithAttributes container) {
      Len retval = new Len();
      retval.units = eUnits.MPS;
      if ( container != null ) {
        retval.value = container.allocation_block_progression_dimension;
      }
      return retval;
    }

    protected Len getPercentageOfHeightOfParent(ObjectWithAttributes container) {
      ObjectWithAttributes parent = container.getParent();
      Len retval = new Len();
      retval.units = eUnits.MPS;
      if ( parent != null ) {
        retval.value = parent.allocation_block_progression_dimension;
      }
      return retval;
    }

    protected Len getPercentageOfWidthOfParent(ObjectWithAttributes container) {
      ObjectWithAttributes parent = container.getParent();
      // Skips at most one object that creates no areas before reading the allocated inline
      // dimension.
      if ( parent is AnObjectWhichDoesNotCreateAreas ) {
        parent = parent.getParent();
      }
      Len retval = new Len();
      retval.units = eUnits.MPS;
      if ( parent != null ) {
        retval.value = parent.allocation_inline_progression_dimension;
      }
      return retval;
    }

    /// <summary>
    /// Climbs to the nearest BlockLevelNode ancestor. This helper reads its allocated width, while
    /// the next one reads its content width.
    /// </summary>
    protected Len getPercentageWidthOfContainingBlock(ObjectWithAttributes container) {
      ObjectWithAttributes parent = container.getParent();
      while ( parent != null && !(parent is BlockLevelNode) ) {
        parent = parent.getParent();
      }
      Len retval = new Len();
      retval.units = eUnits.MPS;
      if ( parent != null ) {
        retval.value = parent.allocation_inline_progression_dimension;
      }
      return retval;
    }

    protected Len getPercentageContentWidthOfContainingBlock(ObjectWithAttributes container) {
      ObjectWithAttributes parent = container.getParent();
      while ( parent != null && !(parent is BlockLevelNode) ) {
        parent = parent.getParent();
      }
      Len retval = new Len();
      retval.units = eUnits.MPS;
      if ( parent != null ) {
        retval.value = parent.content_inline_progression_dimension;
      }
      return retval;
    }

    protected void warnBadAttribute(string value, string replacement) {
      Logger logger = Logger.getLogger();
      logger.warning("cannot set attribute '" + getName() + "' to value '" + value + "', possibly attribute needs units, using value '" + replacement + "'");
    }

    /// <summary>
    /// Copies only the type and the text. The saved expression, the percent reference and the
    /// shorthand level are not copied.
    /// </summary>
    public void setFrom(Property rhs) {
      _type = rhs._type;
      _specified = rhs._specified;
    }

    public void setCreatedByShorthandLevel(short creatorPrecisionLevel) {
      _createdByShorthandLevel = creatorPrecisionLevel;
    }

    public short createdByShorthandLevel() {
      return _createdByShorthandLevel;
    }

    public int getPrecision() {
      return _createdByShorthandLevel;
    }

    /// <summary>
    /// A lower number counts as lower precision: level 1 against 2 gives true, and equal levels
    /// give false.
    /// </summary>
    public bool createdByLowerPrecisionLevel(short otherLevel) {
      if ( _createdByShorthandLevel < otherLevel ) {
        return true;
      }
      return false;
    }

    public bool createdByShorthand() {
      return _createdByShorthandLevel != PrecisionLevels.NOT_FROM_SHORTHAND;
    }

    /// <summary>
    /// Returns the raw text for unparseable properties, sources, titles, external destinations and
    /// proportional-column-width widths. Other string values that contain "(" are retyped as
    /// expressions so parseIfRequired runs them through the parser. Any exception raised while
    /// parsing yields "auto".
    /// </summary>
    public string getString(ObjectWithAttributes container) {
      // id and refid properties are not in concern
      if ( this is NotParseable ) {
        return _specified;
      }

      if ( (this is SrcProperty) || ( this is TitleProperty )
              || (this is ExternalDestinationProperty) ) {
        return _specified;
      }
      if ( this is ColumnWidthProperty ) {
        if ( _specified != null && _specified.StartsWith("proportional-column-width") ) {
          return _specified;
        }
      }

      try {
        if ( _type == ePropertyType.strng && _specified != null && _specified.IndexOf("(") > -1 ) {
          // this is a function call
          _type = ePropertyType.expression;
        }

        parseIfRequired(container);
        return _specified;
      } catch ( Exception ) {
        // Property raises this exception where it considers something to be valid
        return "auto";
      }
    }
  }
}
