/*
 * Parses font-size values, with percentages resolved against the parent's font size. Absolute
 * keywords become the user agent's point sizes, and smaller and larger become em factors read from
 * user-agent strings. Anything else is tried in turn as an expression, a percentage, points, ems
 * or picas, and finally a length. The base setSpecified always runs first on the raw string, and
 * each branch below runs after it.
 */
using System;
using xslfo;
using torbera.exceptions;
using xslfo.renderer;
using xslfo.properties.generated;
using xslfo.constants;
using torbera.logging;
using xslfo.collections;

namespace xslfo.properties.bases
{
  /// <summary>
  /// Summary description for FontSize.
  /// </summary>
  internal abstract class FontSize : Property
  {
    public FontSize(RenderingContext rc, ePercentRefersTo x) : base(rc)
    {
	    _percentRefersTo = x;
    }
    
    override public Len getPercentageOf(ObjectWithAttributes container)
    {
      return getPercentageOfFontSizeOfParent (container);
    }
    
    public override void setSpecified(RenderingContext rc, String s)
    {
      // rc must not be null, because the user agent is read before anything else.
      DocumentUserAgent ua = rc.getUserAgent();

      base.setSpecified(rc, s);

      if ("xx-small".Equals(s)) {
	      setPts (ua.XX_Small);
	      return;
      }
      else if ("x-small".Equals(s)) {
	      setPts (ua.X_Small);
	      return;
      }
      else if ("small".Equals(s)) {
	      setPts (ua.Small);
	      return;
      }
      else if ("medium".Equals(s)) {
	      setPts (ua.Medium);
	      return;
      }
      else if ("large".Equals(s)) {
	      setPts (ua.Large);
	      return;
      }
      else if ("x-large".Equals(s)) {
	      setPts (ua.X_Large);
	      return;
      }
      else if ("xx-large".Equals(s)) {
	      setPts (ua.XX_Large);
	      return;
      }
      else if ("smaller".Equals(s)) {
	      if (ua.Smaller != null && ua.Smaller.EndsWith("em")) {
		      // Strips the trailing "em": a user-agent value of "0.8em" leaves "0.8", which is
		      // stored as an em length.
		      String em = ua.Smaller.Substring(0, ua.Smaller.Length-"em".Length);
		      set(ePropertyType.length_em, em);
		      return;
	      }
	      else {
		      // When the user-agent string is missing or is not in ems, falls back to a fixed 12pt
		      // after logging the warning.
		      Logger.getLogger().warning("ua.Smaller should end with 'em'");
		      setPts ("12pt");
		      return;
	      }
      }
      else if ("larger".Equals(s)) {
	      if (ua.Larger != null && ua.Larger.EndsWith("em")) {
		      String em = ua.Larger.Substring(0, ua.Larger.Length-"em".Length);
		      set(ePropertyType.length_em, em);
		      return;
	      }
	      else {
		      Logger.getLogger().warning("ua.Larger should end with 'em'");
		      setPts ("12pt");
		      return;
	      }
      }
      else {
	      // The first parser that accepts the string wins, so an expression is tried before a
	      // plain percentage or length.
	      if (LengthPercentage.setIfExpression(this, s)) return;
	      if (LengthPercentage.setIfPercentage(this, s)) return;
	      if (LengthPercentage.setIfPointsOrEmsOrPc(this, s)) return;
	      if (LengthPercentage.setIfLength (this,s)) return;
	      Logger.getLogger().warning ("Cannot set property '" + getName() + "' to value '" + s + "'");
      }
    }
  } // class FontSize
} // namespace xslfo.properties.bases
