/*
 * Resolves a font-family, font-weight and font-style combination to a logical font for one
 * document. getFont splits the family list and passes each name to getFontByName. getFontByName
 * caches results in _documentFonts under a lower-case name+weight+style key and asks the shared
 * FontDatabase for the best match. It returns a built-in font directly, or passes the match to
 * loadTrueTypeFont or loadType1Font, which call makeTTFont or makeType1Font to read the file, name
 * the font and cache it per file. The failure paths shown end in a Helvetica variant, and that
 * result is cached under the key as well.
 */
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.properties;
using ibex4.collections;
using System;
using System.Text;
using ibex4.logging;
using ibex4.utils.helpers;
using ibex4.fonts.generated;
using ibex4.constants;
using ibex4.fontdatabase;

namespace ibex4.fonts
{
    // http://partners.adobe.com/public/developer/en/font/5178.PDFRef2.pdf
    // http://www.microsoft.com/typography/otspec/name.htm

    /// <summary>
    /// Finds, loads and caches the fonts used by a document, including the built-in standard fonts.
    /// </summary>
    class FontFactory
    {
        /// <summary>
        /// Passing this as the code point makes getFont return the first name that resolves to a
        /// font, with no code point check.
        /// </summary>
        public const int CODE_POINT_IGNORED = -1;

        /// <summary>
        /// TrueType fonts already loaded, keyed by file name, so several style keys that map to the
        /// same file share one font object and one unique name.
        /// </summary>
        private GenericMap _truetype_fonts_by_filename = new GenericMap();

        /// <summary>
        /// Type1 fonts already loaded, keyed by the filename_pfm path rather than the filename
        /// passed as filename_pfb.
        /// </summary>
        private GenericMap _type1fontsByFileName = new GenericMap();

        private GenericMap _fontsInformed = new GenericMap();

        /// <summary>
        /// Set to true only while getFont is inside a getFontByName call, and put back by a finally
        /// block even if that call throws.
        /// </summary>
        private bool _suppressUsedButNotDefinedMessage = false;

        //	 Base widths for 14 fonts
        public static readonly ibex4.interfaces.ILogicalFont COURIER = new Courier();
        public static readonly ibex4.interfaces.ILogicalFont COURIERBOLD = new CourierBold();
        public static readonly ibex4.interfaces.ILogicalFont COURIERITALIC = new CourierOblique();
        public static readonly ibex4.interfaces.ILogicalFont COURIERBOLDITALIC = new CourierBoldOblique();

        /// <summary>
        /// HELVETICA and its bold and italic variants are the fonts getFontByName falls back to
        /// when the database has no match.
        /// </summary>
        public static readonly ibex4.interfaces.ILogicalFont HELVETICA = new Helvetica();
        public static readonly ibex4.interfaces.ILogicalFont HELVETICABOLD = new HelveticaBold();
        public static readonly ibex4.interfaces.ILogicalFont HELVETICAITALIC = new HelveticaOblique();
        public static readonly ibex4.interfaces.ILogicalFont HELVETICABOLDITALIC = new HelveticaBoldOblique();

        public static readonly ibex4.interfaces.ILogicalFont TIMES = new TimesRoman();
        public static readonly ibex4.interfaces.ILogicalFont TIMESBOLD = new TimesBold();
        public static readonly ibex4.interfaces.ILogicalFont TIMESITALIC = new TimesItalic();
        public static readonly ibex4.interfaces.ILogicalFont TIMESBOLDITALIC = new TimesBoldItalic();

        public static readonly ibex4.interfaces.ILogicalFont ZAPF = new ZapfDingbats();

        public static readonly ibex4.interfaces.ILogicalFont SYMBOL = new Symbol();

        /// <summary>
        /// Counter for unique font names, shared by the TrueType (F-n) and Type1 (Font-n) loaders
        /// and advanced only when a load yields a font.
        /// </summary>
        private long _fontNumberSource = 0;

        /// <summary>
        /// Stored under the requested key by makeTTFont and makeType1Font when reading a file
        /// throws; its base font name is included in the warning.
        /// </summary>
        private ILogicalFont _fallback = HELVETICA;

        // Fonts already resolved for this document, keyed by lower-case name
        private GenericMap _documentFonts = new GenericMap();


        /// <summary>
        /// font-family				= [ <family-name> | <generic-family> ] #
        /// eg font-family="Times,Arial,Helvetica,"Myriad Roman",sans-serif"
        /// 
        /// We have to manage font widths upfront, so it is easier to do that
        /// when we know we are specifying an embedded TTF.
        /// </summary>
        /// <param name="source">object whose font-family, font-weight and font-style are used</param>
        /// <param name="code_point">
        /// code_point (or CODE_POINT_IGNORED) is used to choose among a comma-separated list of font-names
        /// to find the first that supports the required unicode code point.
        /// The matching is done by searching all fonts, unicode or not.
        /// </param>
        public ILogicalFont getFont(ObjectWithAttributes source, int code_point)
        {
            RenderingContext rc = source.getRC();
            string fontFamily;
            fontFamily = source.get(Ids.FONT_FAMILY).getString(source);

            // Strings are split by comma.
            GenericList fonts = new GenericList();
            // A value with no comma is taken whole, so any quotes around it are left for
            // getFontByName to strip.
            if (fontFamily.IndexOf(",") == -1)
                fonts.push_back(fontFamily);
            else
            {
                foreach (var font in StringHelper.Split(fontFamily, ','))   // Respects quotes.
                {
                    // Trimming must come before the quote checks: in Times, 'Open Sans' the second
                    // piece starts with a space, which would hide the quote.
                    var c = font.Trim();

                    // font-family="'Open Sans'" leads to font="'Open Sans'" and then this code leads to font="Open Sans"

                    if (c.StartsWith("\"") || c.StartsWith("'"))
                        c = c.Substring(1);

                    // Each end is checked on its own, so a quote on one side only is still
                    // removed, e.g. 'Arial becomes Arial.
                    if (c.EndsWith("\"") || c.EndsWith("'"))
                        c = c.Substring(0, c.Length - 1);

                    fonts.push_back(c);
                }
            }

            int count = fonts.size();
            // Index of the last name, which is accepted even without the code point so that a
            // resolved last entry always ends the search.
            int countm1 = count - 1;
            // Example: with Times,'Open Sans' and a code point Times lacks, Times is resolved and
            // passed over, then Open Sans is returned as the last entry whether or not it has the
            // glyph; with CODE_POINT_IGNORED, Times is returned at once.
            for (int i = 0; i < count; ++i)
            {
                string name = (string)fonts.getAt(i);
                try
                {
                    _suppressUsedButNotDefinedMessage = true;
                    ILogicalFont fontFromName = getFontByName(rc, source, name);
                    if (fontFromName != null)
                        if (countm1 == i || CODE_POINT_IGNORED == code_point)
                        {
                            return fontFromName;
                        }
                        else if (fontFromName.getSupportsCodePoint(code_point))
                        {
                            return fontFromName;
                        }
                }
                finally
                {
                    _suppressUsedButNotDefinedMessage = false;
                }
            }
            // Reached only when no name produced a font; unlike getFontByName's fallbacks, weight
            // and style are not considered here.
            return HELVETICA;
        }

        

        /// <summary>
        /// Get font with matching name. This should be obtained from document-specific declarations.
        /// </summary>
        /// <param name="font_name"></param>
        /// <returns>the matching font, or a Helvetica variant if no match</returns>
        private ILogicalFont getFontByName(RenderingContext rc, ObjectWithAttributes source, String font_name)
        {
            // Removes at most one quote from each end; the second length check keeps an input of
            // just one quote character from indexing at -1 once it has become empty.
            if (font_name != null && font_name.Length > 0)
            {
                char c = font_name[0];
                if (c == '"' || c == '\'')
                {
                    font_name = font_name.Substring(1, font_name.Length - 1);
                }
                if (font_name.Length > 0)
                {
                    c = font_name[font_name.Length - 1];
                    if (c == '"' || c == '\'')
                    {
                        font_name = font_name.Substring(0, font_name.Length - 1);
                    }
                }
            }

            string fontWeight = source.get(Ids.FONT_WEIGHT).getString(source);
            string fontStlyle = source.get(Ids.FONT_STYLE).getString(source);
            // For example, Arial with bold and italic gives the key arial+bold+italic; weight and
            // style are used exactly as the properties return them, so 700 and bold give different
            // keys.
            string combinedBeforeSubstitution = font_name + '+' + fontWeight + '+' + fontStlyle;
            // Keeps the original case; it is passed on as the Windows name of a loaded font, while
            // the lower-case font_name goes to the database.
            string fontName = font_name;
            combinedBeforeSubstitution = combinedBeforeSubstitution.ToLower();
            // Example key: courier+bold+italic or SomeImportedFont+normal+italic

            font_name = font_name.ToLower();

            // Look to see if we already loaded this one, eg a TTF
            ILogicalFont font = (ILogicalFont)_documentFonts[combinedBeforeSubstitution];
            // A hit returns whatever was cached for this key, including an earlier Helvetica
            // fallback, so each key reaches the database at most once per factory.
            if (font != null)
                return font;

            var combined = combinedBeforeSubstitution;

            FontDatabase fd = FontDatabase.instance();

            // Get the best match and pass it to the matching load method.
            FontDatabaseMatchResult result = fd.getBestMatch(font_name, fontWeight, fontStlyle);
            if (result == null)
            {
                ibex4.logging.Logger logger = ibex4.logging.Logger.getLogger();
                logger.warning("no font found for name='" + font_name + "' weight='" + fontWeight + "' style='" + fontStlyle + "'");
                // Only the exact strings bold and italic select a variant; numeric weights,
                // oblique or other spellings fall to plain HELVETICA.
                if ("bold".Equals(fontWeight) && "italic".Equals(fontStlyle))
                {
                    font = HELVETICABOLDITALIC;
                }
                else if ("bold".Equals(fontWeight))
                {
                    font = HELVETICABOLD;
                }
                else if ("italic".Equals(fontStlyle))
                {
                    font = HELVETICAITALIC;
                }
                else
                {
                    font = HELVETICA;
                }
                _documentFonts[combinedBeforeSubstitution] = font;
                return font;
            }
            FontDatabaseEntry entry = result.entry;
            // Built-in entries carry their font object, so nothing is loaded and it is cached as
            // is.
            if (entry.type == font_type.builtin)
            {
                _documentFonts[combinedBeforeSubstitution] = entry.logical;
                font = entry.logical;
                return font;
            }

            // Have font match, so now attempt to locate resource
            // At this point we may need to load
            if (entry.type == font_type.truetype || entry.type == font_type.callback_truetype)
            {
                // fontName goes in as the windowsName argument, so a loaded font reports the
                // family name in its original case.
                font = loadTrueTypeFont(rc, result, entry, font_name, fontStlyle, combined, fontName, combinedBeforeSubstitution);
            }
            if (entry.type == font_type.type1)
            {
                font = loadType1Font(rc, result, entry, font_name, fontStlyle, combined, fontName, combinedBeforeSubstitution);
            }
            // Covers an entry type that is neither built-in, TrueType nor Type1, which leaves font
            // null; the Helvetica result is cached so the lookup is not repeated.
            if (font == null)
            {
                // Less code, but give up
                font = HELVETICA;
                _documentFonts[combined] = font;
                if (!combined.Equals(combinedBeforeSubstitution))
                    _documentFonts[combinedBeforeSubstitution] = font;
            }
            return font;
        }

        /// <summary>
        /// Load truetype font from file.
        /// If the call to makeTTFont does not complete succesfully
        /// 'combined' will not be set in _documentFonts.
        /// So we record HELVETICA in both combined and combinedBeforeSubstitution
        /// </summary>
        /// <param name="fontName"></param>
        /// <param name="windowsName"></param>
        private ILogicalFont loadTrueTypeFont(RenderingContext rc, FontDatabaseMatchResult result, FontDatabaseEntry entry, string fontName, string fontStyle, string combined, string windowsName, string combinedBeforeSubstitution)
        {
            // When the match sets useFakeBold, the font is loaded or reused under the key
            // name+normal+style and wrapped in BoldFontShim, and the wrapper is cached under the
            // requested key.
            if (result != null && result.useFakeBold)
            {
                string nameWithNoSubs = fontName + "+normal+" + fontStyle;
                ILogicalFont f = (ILogicalFont)_documentFonts[nameWithNoSubs];
                if (f == null)
                {
                    makeTTFont(rc, nameWithNoSubs, entry.filename, true, windowsName, entry.truetype_collection_index);
                    f = (ILogicalFont)_documentFonts[nameWithNoSubs];   // It may still be null
                }
                // If the normal-weight load left nothing in the map, control falls through to an
                // ordinary load of the same file under the requested key.
                if (f != null)
                {
                    BoldFontShim bolded = new BoldFontShim(f);
                    _documentFonts[combined] = bolded;
                    return bolded;
                }
            }
            ILogicalFont font = null;
            try
            {
                bool unicode = true;
                // makeTTFont returns nothing, so success is seen only by reading the map back
                // under the same key; combined is already lower case, matching the ToLower key it
                // stores under.
                makeTTFont(rc, combined, entry.filename, unicode, windowsName, entry.truetype_collection_index);
                font = (ILogicalFont)_documentFonts[combined];
                if (font != null && !combined.Equals(combinedBeforeSubstitution))
                    _documentFonts[combinedBeforeSubstitution] = font;
            }
            catch (Exception)
            {
                font = HELVETICA;
                _documentFonts[combined] = font;
                if (!combined.Equals(combinedBeforeSubstitution))
                    _documentFonts[combinedBeforeSubstitution] = font;
            }
            // The map stays empty for this key when makeTTFont returns early on a null file name.
            if (font == null)
            {
                // Less code, but give up
                font = HELVETICA;
                _documentFonts[combined] = font;
                if (!combined.Equals(combinedBeforeSubstitution))
                    _documentFonts[combinedBeforeSubstitution] = font;
            }
            return font;
        }

        public void makeTTFont(RenderingContext rc, String name, String filename, bool unicode, String windowsName, int ttc_collection_index)
        {
            // A null file name or key returns without storing anything; callers then find no entry
            // and fall back to Helvetica.
            if (filename == null || name == null) return;

            StringBuilder sb = new StringBuilder();
            sb.Append(filename).Append("-true-").Append(unicode);
            // Document has already loaded this TTF
            ILogicalFont fx = (ILogicalFont)_truetype_fonts_by_filename[filename];
            // A second key for a file that is already loaded gets the same object without reading
            // the file again.
            if (fx != null)
            {
                _documentFonts[name.ToLower()] = fx;
                return;
            }
            TTFFileReader ttfr = new TTFFileReader();
            try
            {
                // Reads the file, using ttc_collection_index to choose the face when it is a
                // collection.
                ttfr.load(rc, filename, ttc_collection_index);
                ILogicalFont f = ttfr.makeUnicodeFont(rc);
                if (f != null)
                {
                    // Whether the font may be subset follows the rendering settings.
                    f.canSubset(rc.Settings.SubsetFonts);
                    sb.Length = 0;
                    // If the counter is 3 the font is named F-3 and the counter becomes 4; as the
                    // counter is shared with Type1 fonts, F numbers can skip values.
                    sb.Append("F-").Append(_fontNumberSource++);
                    f.setUniqueName(sb.ToString());
                    f.setWindowsName(windowsName);
                    _documentFonts[name.ToLower()] = f;
                    // Cached by file only after a successful load, so a failed file is tried again
                    // for another key.
                    _truetype_fonts_by_filename[filename] = f;
                }
            }
            catch (ibex4.exceptions.IbexException ee)
            {
                ibex4.logging.Logger logger = ibex4.logging.Logger.getLogger();
                logger.warning("Failed to load truetype font " + name + " from file " + filename + " using " + _fallback.getBaseFont(), ee);
                // The fallback is stored under the key only, not by file name.
                _documentFonts[name.ToLower()] = _fallback;
            }
            catch (Exception ee)
            {
                ibex4.logging.Logger logger = ibex4.logging.Logger.getLogger();
                logger.warning("Failed to load truetype font " + name + " from file " + filename + " using " + _fallback.getBaseFont(), ee);
                _documentFonts[name.ToLower()] = _fallback;
            }
        }

        /// <summary>
        /// Static and independent of the instance's _fallback field; it returns plain HELVETICA.
        /// </summary>
        public static ibex4.interfaces.ILogicalFont getFallback_DEP()
        {
            return HELVETICA;
        }

        /// <summary>
        /// Same flow as loadTrueTypeFont for Type1 fonts: fake-bold wrapping under the
        /// name+normal+style key, reading the result back from _documentFonts, and Helvetica cached
        /// under both keys on failure or a null result.
        /// </summary>
        private ILogicalFont loadType1Font(ibex4.renderer.RenderingContext rc, FontDatabaseMatchResult result, FontDatabaseEntry entry, String fontName, String fontStyle, String combined, String windowsName, String combinedBeforeSubstitution)
        {
            if (result != null && result.useFakeBold)
            {
                string nameWithNoSubs = fontName + "+normal+" + fontStyle;
                ILogicalFont f = (ILogicalFont)_documentFonts[nameWithNoSubs];
                if (f == null)
                {
                    makeType1Font(rc, nameWithNoSubs, entry.filename, entry.filename_pfm, true, windowsName);
                    f = (ILogicalFont)_documentFonts[nameWithNoSubs];   // It may still be null
                }
                if (f != null)
                {
                    BoldFontShim bolded = new BoldFontShim(f);
                    _documentFonts[combined] = bolded;
                    return bolded;
                }
            }
            ILogicalFont font = null;
            try
            {
                bool unicode = true;
                makeType1Font(rc, combined, entry.filename, entry.filename_pfm, unicode, windowsName);
                font = (ILogicalFont)_documentFonts[combined];
                if (font != null && !combined.Equals(combinedBeforeSubstitution))
                    _documentFonts[combinedBeforeSubstitution] = font;
            }
            catch (Exception)
            {
                font = HELVETICA;
                _documentFonts[combined] = font;
                if (!combined.Equals(combinedBeforeSubstitution))
                    _documentFonts[combinedBeforeSubstitution] = font;
            }
            if (font == null)
            {
                // Less code, but give up
                font = HELVETICA;
                _documentFonts[combined] = font;
                if (!combined.Equals(combinedBeforeSubstitution))
                    _documentFonts[combinedBeforeSubstitution] = font;
            }
            return font;
        }

        public void makeType1Font(RenderingContext rc, String name, String filename_pfb, String filename_pfm, bool unicode, String windowsName)
        {
            // Both file names and the key are required; if any is null nothing is stored and the
            // caller falls back.
            if (filename_pfb == null || filename_pfm == null || name == null) return;

            StringBuilder sb = new StringBuilder();
            sb.Append(filename_pfb).Append("-true-").Append(unicode);
            // Document has already loaded this Type1 font
            ILogicalFont fx = (ILogicalFont)_type1fontsByFileName[filename_pfm];
            if (fx != null)
            {
                _documentFonts[name.ToLower()] = fx;
                return;
            }
            Type1FileReader t1fr = new Type1FileReader();
            try
            {
                t1fr.load(rc, filename_pfb, filename_pfm);
                ILogicalFont xf = t1fr.makeUnicodeFont();
                if (xf != null)
                {
                    xf.canSubset(rc.Settings.SubsetFonts);
                    sb.Length = 0;
                    // Named Font-n from the same counter the TrueType loader uses, so names stay
                    // distinct across both kinds.
                    sb.Append("Font-").Append(_fontNumberSource++);
                    xf.setUniqueName(sb.ToString());
                    xf.setWindowsName(windowsName);
                    _documentFonts[name.ToLower()] = xf;
                    _type1fontsByFileName[filename_pfm] = xf;
                }
            }
            catch (ibex4.exceptions.IbexException ee)
            {
                ibex4.logging.Logger logger = ibex4.logging.Logger.getLogger();
                logger.warning("Failed to load truetype font " + name + " from file " + filename_pfb + "/" + filename_pfm + " using " + _fallback.getBaseFont(), ee);
                // The fallback is stored under the key only, so another key for the same files
                // tries the load again.
                _documentFonts[name.ToLower()] = _fallback;
            }
            catch (Exception ee)
            {
                ibex4.logging.Logger logger = ibex4.logging.Logger.getLogger();
                logger.warning("Failed to load truetype font " + name + " from file " + filename_pfb + "/" + filename_pfm + " using " + _fallback.getBaseFont(), ee);
                _documentFonts[name.ToLower()] = _fallback;
            }
        }

    }
}
