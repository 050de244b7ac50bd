/*
 * Reads user-written lengths and percentages into a Property's type tag and number text.
 * setSpecified tries, in this order, auto or none where the subclass allows them, an expression, a
 * length with a unit, a percentage, inherit, a bare zero, and then the text with pt appended. The
 * static setIf helpers are also used from Property: its makeNumberFromString calls setIfLength to
 * retype strings after parsing.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.utils.helpers;
using System;

namespace ibex4.properties.bases {
  abstract class LengthPercentage : Property {
    /// <summary>
    /// Any of these characters, wherever it appears, marks a value as an expression. Plus and minus
    /// count only after the first non-blank character, so a leading sign still reads as a plain
    /// value.
    /// </summary>
    private static readonly char[] signifiers = new char[] { '*', '/', '(', ')' };
    private static readonly char[] signifiers_plus_and_minus = new char[] { '+', '-' };

    public LengthPercentage(renderer.RenderingContext rc)
            : base(rc) {
    }

    public LengthPercentage(renderer.RenderingContext rc, ePercentRefersTo refers)
            : base(rc) {
      setRefersTo(refers);
    }

    /// <summary>
    /// Counts conditional length-or-percentage values as well as plain percentages.
    /// </summary>
    public bool isPercentage() {
      return _type == ePropertyType.percentage || _type == ePropertyType.length_percentage_conditional;
    }

    protected virtual bool getAllowAuto() {
      return false;
    }

    protected virtual bool getAllowNone() {
      return false;
    }

    /// <summary>
    /// Strips a two-letter unit suffix and stores the rest, which is converted only when it is
    /// read: "2.5cm" becomes length_cm "2.5". Null or empty text becomes number 0, a bare "0"
    /// becomes 0pt, and text with no known suffix returns false.
    /// </summary>
    public static bool setIfLength(Property prop, string value) {
      if ( value == null || value.Length == 0 ) {
        prop.set(ePropertyType.number, "0");
        return true;
      }

      if ( "0".Equals(value) ) {
        prop.set(ePropertyType.length_pt, "0");
        return true;
      }

      if ( value.EndsWith("cm") ) {
        string v = value.Substring(0, value.Length - 2);
        prop.set(ePropertyType.length_cm, v);
        return true;
      }

      if ( value.EndsWith("px") ) {
        string v = value.Substring(0, value.Length - 2);
        prop.set(ePropertyType.length_px, v);
        return true;
      }

      if ( value.EndsWith("em") ) {
        string v = value.Substring(0, value.Length - 2);
        prop.set(ePropertyType.length_em, v);
        return true;
      }

      if ( value.EndsWith("in") ) {
        string v = value.Substring(0, value.Length - 2);
        prop.set(ePropertyType.length_in, v);
        return true;
      }

      if ( value.EndsWith("mm") ) {
        string v = value.Substring(0, value.Length - 2);
        prop.set(ePropertyType.length_mm, v);
        return true;
      }

      if ( value.EndsWith("pc") ) {
        string v = value.Substring(0, value.Length - 2);
        prop.set(ePropertyType.length_pc, v);
        return true;
      }

      if ( value.EndsWith("pt") ) {
        string v = value.Substring(0, value.Length - 2);
        prop.set(ePropertyType.length_pt, v);
        return true;
      }

      return false;
    }

    /// <summary>
    /// The rest is stored without the % sign, so "50%" is kept as percentage "50".
    /// </summary>
    public static bool setIfPercentage(Property prop, string s) {
      if ( s.EndsWith("%") ) {
        string rem = s.Substring(0, s.Length - 1);
        prop.set(ePropertyType.percentage, rem);
        return true;
      }
      return false;
    }

    public static bool setIfInherit(Property prop, string s) {
      if ( "inherit".Equals(s) ) {
        prop.set(ePropertyType.strng, s);
        return true;
      }
      return false;
    }

    public static bool setIfPointsOrEmsOrPc(Property prop, string s) {
      if ( s.EndsWith("pt") ) {
        string v = s.Substring(0, s.Length - 2);
        prop.set(ePropertyType.length_pt, v);
        return true;
      }

      if ( s.EndsWith("em") ) {
        string v = s.Substring(0, s.Length - 2);
        prop.set(ePropertyType.length_em, v);
        return true;
      }

      if ( s.EndsWith("pc") ) {
        string v = s.Substring(0, s.Length - 2);
        prop.set(ePropertyType.length_pc, v);
        return true;
      }
      return false;
    }

    public static bool setIfZero(Property prop, string s) {
      if ( "0".Equals(s) ) {
        prop.set(ePropertyType.length_pt, "0");
        return true;
      }
      return false;
    }

    /// <summary>
    /// Null and "0pt" are refused. A value counts as an expression if it contains *, /, a
    /// parenthesis or "div" anywhere, or + or - after its first non-blank character. So "10pt+2pt"
    /// is an expression and "-5pt" is not.
    /// </summary>
    public static bool setIfExpression(Property prop, string s) {
      if ( s == null || s == "0pt" ) {
        // we don't want to set these values as on the fly they must be expressions
        // but for initialisation purposes are 0pt, e.g. font-size
        return false;
      }

      bool didSet = false;
      if ( s.IndexOfAny(signifiers) > -1 ) {
        didSet = true;
      } else if ( s.IndexOf("div") > -1 ) {
        didSet = true;
      } else {
        string tmpUserValue = s.Trim();
        if ( tmpUserValue.IndexOfAny(signifiers_plus_and_minus) > 0 ) {
          prop.set(ePropertyType.expression, s);
          return true;
        }
      }

      if ( didSet ) {
        prop.set(ePropertyType.expression, s);
        return true;
      }

      return false;
    }

    public override void setSpecified(renderer.RenderingContext rc, string user_value) {
      // Allowed keywords such as auto and none are stored as plain text and keep the current type.
      if ( this.getAllowAuto() && user_value.Equals("auto") ) {
        base.setSpecified(rc, user_value);
        return;
      }

      if ( this.getAllowNone() && user_value.Equals("none") ) {
        base.setSpecified(rc, user_value);
        return;
      }

      // check for direct.
      if ( setIfExpression(this, user_value) ) {
        return;
      }

      if ( setIfLength(this, user_value) ) {
        return;
      }

      if ( setIfPercentage(this, user_value) ) {
        return;
      }

      if ( setIfInherit(this, user_value) ) {
        return;
      }

      // assume we are being set with points
      if ( "0".Equals(user_value) ) {
        setPts("0pt");
        return;
      }

      // A unit-less number such as "12" is stored as 12pt, and a warning names the value used.
      if ( setIfLength(this, user_value + "pt") ) {
        warnBadAttribute(user_value, user_value + "pt");
        return;
      }

      // this deliberately sets cm to zero rather than pt because setting 
      // by percentage is more likely to work

      warnBadAttribute(user_value, "0pt");

      set(ePropertyType.length_cm, "0");
    }
  }
}
