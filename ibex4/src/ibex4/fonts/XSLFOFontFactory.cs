using System;
using System.Text;

using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.fonts.generated;
using ibex4.fontdatabase;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.fonts {
  ///<summary>
  ///
  /// XSLFOFontFactory takes the font properties of a formatting object
  /// (and the RenderingContext in which it is being referenced)
  /// and returns the ILogicalFont you should use, loaded up and ready to go.
  /// eg. a font-family of Times,Courier results in Times.
  ///
  /// HOWEVER, it's possible that the font will not load. This happens
  /// if the underlying font file can't be found, is corrupt, or for some
  /// other radical reason. In this case, a fallback font is used.
  ///
  ///</summary>
  class XSLFOFontFactory : IFontFactory {
    ///<summary>
    ///
    /// This is used to map underlying TTF files to FontWrappers so
    /// that multiple font names (eg Bodoni) remap to a group of ILogicalFonts
    ///
    ///</summary>
    private GenericMap _trueTypefontsByFileName = new GenericMap();
    ///<summary>
    ///
    /// This is used to map underlying Type 1 files to FontWrappers so
    /// that multiple font names (eg Bodoni) remap to a group of ILogicalFonts
    ///
    ///</summary>
    private GenericMap _type1fontsByFileName = new GenericMap();
    private GenericMap _fontsInformed = new GenericMap();

    public static readonly ILogicalFont COURIER = new Courier();
    public static readonly ILogicalFont COURIERBOLD = new CourierBold();
    public static readonly ILogicalFont COURIERITALIC = new CourierOblique();
    public static readonly ILogicalFont COURIERBOLDITALIC = new CourierBoldOblique();
    public static readonly ILogicalFont HELVETICA = new Helvetica();
    public static readonly ILogicalFont HELVETICABOLD = new HelveticaBold();
    public static readonly ILogicalFont HELVETICAITALIC = new HelveticaOblique();
    public static readonly ILogicalFont HELVETICABOLDITALIC = new HelveticaBoldOblique();
    public static readonly ILogicalFont TIMES = new TimesRoman();
    public static readonly ILogicalFont TIMESBOLD = new TimesBold();
    public static readonly ILogicalFont TIMESITALIC = new TimesItalic();
    public static readonly ILogicalFont TIMESBOLDITALIC = new TimesBoldItalic();
    public static readonly ILogicalFont ZAPF = new ZapfDingbats();
    public static readonly ILogicalFont SYMBOL = new Symbol();

    /// <summary>
    /// Default font for names that cannot be found or loaded. The lookups compare results against
    /// it by reference.
    /// </summary>
    private ILogicalFont _fallback = HELVETICA;
    private bool _suppressUsedButNotDefinedMessage;
    /// <summary>
    /// Counter behind the "Font-N" unique names. It is shared by TrueType and Type 1 loads and
    /// starts at Font-0.
    /// </summary>
    private long _fontNumberSource;

    public XSLFOFontFactory() {
    }

    /// <summary>
    /// Cache keyed by the lowercased name, or by name+weight+style. Failures are cached too, as the
    /// fallback, so a missing key is resolved and logged once.
    /// </summary>
    private GenericMap _documentFonts = new GenericMap();
    ///<summary>
    ///
    ///<para>
    /// Get a font by its name.
    ///</para>
    ///
    ///</summary>
    public ILogicalFont getFont(String fontName) {
      ILogicalFont lf = null;

      // Null, empty and whitespace-only names all take the fallback.
      if (fontName != null) fontName = fontName.Trim();
      if ((fontName == null) || fontName.Length == 0) {
        Logger.getLogger().warning("Empty or null font-name using " + _fallback.getBaseFont());
        lf = _fallback;
      }
      else {
        lf = (ILogicalFont)_documentFonts[fontName.ToLower()];
        if (lf == null) {
          if (!_suppressUsedButNotDefinedMessage) {
            Logger.getLogger().warning("Font " + fontName + " cannot be found, using " + _fallback.getBaseFont());
          }
          lf = _fallback;
          // With the fallback cached here, later lookups of this name return it without a warning.
          _documentFonts[fontName.ToLower()] = lf;
        }
      }
      return lf;
    }
    ///<summary>
    ///
    ///<para>
    ///Font resolution as per section 7.8.3.
    ///</para>
    ///
    ///</summary>
    public ILogicalFont getFont(ObjectWithAttributes source) {
      RenderingContext rc = source.getRC();

      String stringRepresentation = source.@get(Ids.FONT_FAMILY).getString(source);

      // In general, if the list contains any font-family name that is not the name of a
      // font either that is known to the formatter user agent or is included within
      // the style sheet, then the user agent should provide a generic-family
      // name, based upon the value of the font-style, font-weight and
      // font-variant properties, that can be used to select an appropriate font for
      // the formatting object.
      if (stringRepresentation.IndexOf(",") > 0) {
        // Each match is a bare token, a double-quoted name or a single-quoted name. Capture groups
        // from 1 upward are tried in order.
        RegexWrapper re = rc.getRegexWrapperFactory().make("(/?[a-z_\\-A-Z0-9]+%?)\\s*|(?:\"([\\w+|\\s]*)\")|(?:'([\\w+|\\s]*)')");
        RegexResult match = re.execute(stringRepresentation);
        for (int i = 0; i < match.matchCount(); i++) {
          int m = match.groupCount(i);
          for (int j = 1; j < m; j++) {
            String element = match.value(i,j);
            if (element != null && element.Length > 0) {
              try {
                // Probing list entries must not log "cannot be found" warnings. The finally block
                // restores the flag even when a lookup throws.
                _suppressUsedButNotDefinedMessage = true;
                ILogicalFont lf = getFontByName(rc, source, element);
                // The first entry that resolves to something other than the fallback wins, or to a
                // built-in font such as Helvetica, which is the fallback itself.
                if (lf != _fallback || isBuiltinMatch(source, element)) return lf;
              } finally {
                _suppressUsedButNotDefinedMessage = false;
              }
            }
          }
        }
      }
      else {
        return getFontByName(rc, source, stringRepresentation);
      }
      // Reached when no entry in the list resolved.
      return HELVETICA;
    }

    private bool isBuiltinMatch(ObjectWithAttributes source, String font_name) {
      FontDatabaseMatchResult result = FontDatabase.instance().getBestMatch(font_name, source.@get(Ids.FONT_WEIGHT).getString(source), source.@get(Ids.FONT_STYLE).getString(source));
      return result != null && result.entry.type == font_type.builtin;
    }

    private ILogicalFont getFontByName(RenderingContext rc, ObjectWithAttributes source, String font_name) {
      if (font_name != null && font_name.Length > 0) {
        // At most one leading and one trailing quote are stripped, each on its own. For example,
        // 'Arial' becomes Arial, and a lone quote becomes empty.
        char fc = font_name[0];
        if (fc == '"' || fc == '\'') font_name = font_name.Substring(1, font_name.Length - 1);
        if (font_name.Length > 0) {
          fc = font_name[font_name.Length - 1];
          if (fc == '"' || fc == '\'') font_name = font_name.Substring(0, font_name.Length - 1);
        }
      }
      String fontWeight = source.@get(Ids.FONT_WEIGHT).getString(source);
      String fontStyle = source.@get(Ids.FONT_STYLE).getString(source);

      // Cache key, e.g. Arial, bold, italic gives "arial+bold+italic" after lowercasing. Weights
      // and styles of one family are cached separately.
      String combined = font_name + "+" + fontWeight + "+" + fontStyle;
      String combinedBeforeSubstitution = font_name;
      combined = combined.ToLower();
      font_name = font_name.ToLower();

      ILogicalFont wrapper = (ILogicalFont)_documentFonts[combined];
      if (wrapper != null) return wrapper;

      // try the underlying system fonts
      String windowsName = combined;
      FontDatabase fontDatabase = FontDatabase.instance();
      FontDatabaseMatchResult result = fontDatabase.getBestMatch(font_name, fontWeight, fontStyle);
      // No match is cached as HELVETICA under the combined key, so this warning appears once per
      // combination.
      if (result == null) {
        Logger.getLogger().warning("no font found for name='" + font_name + "' weight='" + fontWeight + "' style='" + fontStyle + "'");
        wrapper = HELVETICA;
        _documentFonts[combined] = wrapper;
        return wrapper;
      }
      FontDatabaseEntry entry = result.entry;
      // Built-in fonts need no file, so the database entry's font is cached as is.
      if (entry.type == font_type.builtin) {
        _documentFonts[combined] = entry.logical;
        return entry.logical;
      }
      if (entry.type == font_type.truetype) {
        wrapper = loadTrueTypeFont(rc, result, entry, font_name, fontStyle, combined, combinedBeforeSubstitution, windowsName);
      }
      else if (entry.type == font_type.type1) {
        wrapper = loadType1Font(rc, result, entry, font_name, fontStyle, combined, combinedBeforeSubstitution, windowsName);
      }
      // Reached when the entry type is neither TrueType nor Type 1.
      if (wrapper == null) {
        wrapper = HELVETICA;
        _documentFonts[combined] = wrapper;
        if (!combined.Equals(windowsName)) _documentFonts[windowsName] = wrapper;
      }
      if (wrapper != null) return wrapper;
      return getFont(font_name);
    }

    private ILogicalFont loadTrueTypeFont(RenderingContext rc, FontDatabaseMatchResult result, FontDatabaseEntry entry, String fontName, String fontStyle, String combined, String windowsName, String combinedBeforeSubstitution) {
      // Fake bold loads the regular face under "name+normal+style" and wraps it in BoldFontShim.
      // The shim and normal-weight requests then share one loaded font.
      if (result != null && result.useFakeBold) {
        String normal_fontkey = fontName + "+normal+" + fontStyle;
        ILogicalFont normal = (ILogicalFont)_documentFonts[normal_fontkey];
        if (normal == null) {
          // makeTTFont reports through _documentFonts rather than a return value, hence the read
          // back. A failed load caches the fallback under this key.
          makeTTFont(rc, normal_fontkey, entry.filename, true, windowsName);
          normal = (ILogicalFont)_documentFonts[normal_fontkey];
        }
        // Still null only if makeTTFont returned early or produced nothing. In that case the
        // requested key is loaded directly.
        if (normal != null) {
          BoldFontShim bfs = new BoldFontShim(normal);
          _documentFonts[combined] = bfs;
          return bfs;
        }
      }
      ILogicalFont font = null;
      try {
        bool unicode = true;
        makeTTFont(rc, combined, entry.filename, unicode, windowsName);
        font = (ILogicalFont)_documentFonts[combined];
        if (font != null && !combined.Equals(combinedBeforeSubstitution)) {
          _documentFonts[combinedBeforeSubstitution] = font;
        }
      }
      catch (Exception e) {
        font = HELVETICA;
        _documentFonts[combined] = font;
        if (!combined.Equals(combinedBeforeSubstitution)) _documentFonts[combinedBeforeSubstitution] = font;
      }
      // Null here means makeTTFont got a null file name or the reader made no font.
      if (font == null) {
        font = HELVETICA;
        _documentFonts[combined] = font;
        if (!combined.Equals(combinedBeforeSubstitution)) _documentFonts[combinedBeforeSubstitution] = font;
      }
      return font;
    }
    ///<summary>
    /// <para>
    /// Add a truetype font (perhaps). if it has the same name
    /// as an existing registered font which uses the same file, then
    /// we don't add it again.?
    ///</para>
    ///</summary>
    public void makeTTFont(RenderingContext rc, String name, String filename, bool unicode, String windowsName) {
      // Nothing is cached for a null name or file, so the caller reads back null.
      if (filename == null || name == null) return;
      StringBuilder sb = new StringBuilder();
      sb.Append(filename).Append("-true-").Append(unicode);
      // One loaded font per file. Another name pointing at the same file reuses it instead of
      // reading the file again.
      ILogicalFont ffw = (ILogicalFont)_trueTypefontsByFileName[filename];
      if (ffw != null) {
        _documentFonts[name.ToLower()] = ffw;
        return;
      }

      TTFFileReader ttf = new TTFFileReader();
      try {
        ttf.load(rc, filename, TTFFileReader.TTC_NOT_A_COLLECTION);
        ILogicalFont loaded = ttf.makeUnicodeFont(rc);
        if (loaded != null) {
          loaded.canSubset(rc.Settings.SubsetFonts);
          sb.Length = 0;
          // Unique names come from the shared counter, e.g. the first two successful loads become
          // Font-0 and Font-1.
          sb.Append("Font-").Append(_fontNumberSource++);
          loaded.setUniqueName(sb.ToString());
          loaded.setWindowsName(windowsName);
          _documentFonts[name.ToLower()] = loaded;
          // Only successful loads are cached by file. After a failure the fallback is cached under
          // the name alone, so another name for the same file tries the load again.
          _trueTypefontsByFileName[filename] = loaded;
        }
      }
      catch (IbexException ie) {
        Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + filename + " using " + _fallback.getBaseFont(), ie);
        _documentFonts[name.ToLower()] = _fallback;
      }
      catch (Exception e) {
        Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + filename + " using " + _fallback.getBaseFont(), e);
        _documentFonts[name.ToLower()] = _fallback;
      }
    }
    ///<summary>
    ///
    ///<para>Default font, used when a named font can't be located. </para>
    ///
    ///</summary>
    public static ILogicalFont getFallback_DEP() {
      return HELVETICA;
    }

    private ILogicalFont loadType1Font(RenderingContext rc, FontDatabaseMatchResult result, FontDatabaseEntry entry, String fontName, String fontStyle, String combined, String windowsName, String combinedBeforeSubstitution) {
      if (result != null && result.useFakeBold) {
        String normal_fontkey = fontName + "+normal+" + fontStyle;
        ILogicalFont normal = (ILogicalFont)_documentFonts[normal_fontkey];
        if (normal == null) {
          makeType1Font(rc, normal_fontkey, entry.filename, entry.filename_pfm, true, windowsName);
          normal = (ILogicalFont)_documentFonts[normal_fontkey];
        }
        if (normal != null) {
          BoldFontShim bfs = new BoldFontShim(normal);
          _documentFonts[combined] = bfs;
          return bfs;
        }
      }
      ILogicalFont font = null;
      try {
        bool unicode = true;
        makeType1Font(rc, combined, entry.filename, entry.filename_pfm, unicode, windowsName);
        font = (ILogicalFont)_documentFonts[combined];
        if (font != null && !combined.Equals(combinedBeforeSubstitution)) {
          _documentFonts[combinedBeforeSubstitution] = font;
        }
      }
      catch (Exception e) {
        font = HELVETICA;
        _documentFonts[combined] = font;
        if (!combined.Equals(combinedBeforeSubstitution)) _documentFonts[combinedBeforeSubstitution] = font;
      }
      if (font == null) {
        font = HELVETICA;
        _documentFonts[combined] = font;
        if (!combined.Equals(combinedBeforeSubstitution)) _documentFonts[combinedBeforeSubstitution] = font;
      }
      return font;
    }

    public void makeType1Font(RenderingContext rc, String name, String filename_pfb, String filename_pfm, bool unicode, String windowsName) {
      // Both the PFB and PFM files are required; without either, nothing is cached.
      if (filename_pfb == null || filename_pfm == null || name == null) return;
      StringBuilder sb = new StringBuilder();
      sb.Append(filename_pfb).Append("-true-").Append(unicode);
      // Type 1 fonts are shared per PFM file, not per PFB file.
      ILogicalFont ffw = (ILogicalFont)_type1fontsByFileName[filename_pfm];
      if (ffw != null) {
        _documentFonts[name.ToLower()] = ffw;
        return;
      }

      Type1FileReader t1 = new Type1FileReader();
      try {
        t1.load(rc, filename_pfb, filename_pfm);
        ILogicalFont loaded = t1.makeUnicodeFont();
        if (loaded != null) {
          loaded.canSubset(rc.Settings.SubsetFonts);
          sb.Length = 0;
          sb.Append("Font-").Append(_fontNumberSource++);
          loaded.setUniqueName(sb.ToString());
          loaded.setWindowsName(windowsName);
          _documentFonts[name.ToLower()] = loaded;
          _type1fontsByFileName[filename_pfm] = loaded;
        }
      }
      catch (IbexException ie) {
        Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + filename_pfb + "/" + filename_pfm + " using " + _fallback.getBaseFont(), ie);
        _documentFonts[name.ToLower()] = _fallback;
      }
      catch (Exception e) {
        Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + filename_pfb + "/" + filename_pfm + " using " + _fallback.getBaseFont(), e);
        _documentFonts[name.ToLower()] = _fallback;
      }
    }
  }
}
