/*
 * Reduces each listed font-weight keyword or numeric weight to normal or bold through a static
 * table before passing it to the base setter. 100 to 600 and lighter map to normal; 700 to 900,
 * bold and bolder map to bold.
 */
using System;
using xslfo;
using xslfo.logical;
using xslfo.renderer;
using xslfo.properties.generated;
using xslfo.constants;
using torbera.logging;
using xslfo.collections;

namespace xslfo.properties.bases
{
  internal abstract class FontWeight : Property
  {
    private static GenericMap _map;

    static FontWeight()
    {
      _map = new GenericMap();
      _map["100"] = "normal";
      _map["200"] = "normal";
      _map["300"] = "normal";
      _map["400"] = "normal";
      _map["500"] = "normal";
      _map["600"] = "normal";
      _map["700"] = "bold";
      _map["800"] = "bold";
      _map["900"] = "bold";
      _map["normal"] = "normal";
      _map["bold"] = "bold";
      _map["bolder"] = "bold";
      _map["lighter"] = "normal";
    }
      
    public FontWeight(RenderingContext rc) : base(rc)
    {
    }
    
    override public Len getPercentageOf(ObjectWithAttributes container)
    {
      return getPercentageOfFontSizeOfParent (container);
    }
    
    override public void setSpecified(RenderingContext rc, String s)
    {
      String t = _map.getString(s);
      // Unlisted values are passed on unchanged only when they contain an opening parenthesis.
      // Anything else, such as "650", logs a warning, and this call does not reach the base
      // setter.
      if (t==null) {
	if (s.IndexOf ("(") > -1) {
          base.setSpecified(rc, s);
	}
	else {
          Logger.getLogger().warning("Cannot set font-weight to '" + s + "' using 'normal'");
	}
      }
      else {
        base.setSpecified(rc, t);
      }
    }  
  } // class FontWeight
} // namespace xslfo.properties.bases
