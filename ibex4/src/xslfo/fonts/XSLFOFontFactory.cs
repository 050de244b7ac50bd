/*
 * Resolves font names and font properties to logical font objects, caching every answer in one map
 * keyed by lowercase strings. The constructor loads the font database and registers the fourteen
 * standard Type 1 fonts under their plain names and under family+weight+style keys. Lookups from
 * formatting objects read font-family, font-weight and font-style, try each name of a
 * comma-separated family list in turn, and consult the font database on a cache miss, loading a
 * TrueType file when the match is not built in. Unresolved names and failed loads fall back to
 * Helvetica, and that fallback is cached too.
 */
using torbera.destinations.pdf.primitives;
using xslfo.collections;
using torbera.destinations.pdf;
using torbera.interfaces;
using xslfo.interfaces;
using torbera.fonts;
using torbera.logging;
using torbera.exceptions;
using System;
using System.Text;
using xslfo.regex;
using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.logical;
using xslfo.logical.properties;
using torbera.fonts.generated;

namespace xslfo.fonts
{
	/// <summary>
	/// XSLFOFontFactory is a factory for logicalFonts keyed by the windows/truetype font name.
	/// These either are the name of standard Type1 fonts (e.g. "TimesRoman"), or a truetype font such as "Arial Unicode".
	/// </summary>
	internal class XSLFOFontFactory : IFontFactory
	{
		/// <summary>
		/// Shared single instances of the standard fonts; the fallback and the family-list lookup
		/// compare fonts by reference against these objects.
		/// </summary>
		public readonly static ILogicalFont COURIER = new Courier();
		public readonly static ILogicalFont COURIERBOLD = new CourierBold();
		public readonly static ILogicalFont COURIERITALIC = new CourierOblique();
		public readonly static ILogicalFont COURIERBOLDITALIC = new CourierBoldOblique();
		public readonly static ILogicalFont HELVETICA = new Helvetica();
		public readonly static ILogicalFont HELVETICABOLD = new HelveticaBold();
		public readonly static ILogicalFont HELVETICAITALIC = new HelveticaOblique();
		public readonly static ILogicalFont HELVETICABOLDITALIC = new HelveticaBoldOblique();
		public readonly static ILogicalFont TIMES = new TimesRoman();
		public readonly static ILogicalFont TIMESBOLD = new TimesBold();
		public readonly static ILogicalFont TIMESITALIC = new TimesItalic();
		public readonly static ILogicalFont TIMESBOLDITALIC = new TimesBoldItalic();
		public readonly static ILogicalFont ZAPF = new ZapfDingbats();
		public readonly static ILogicalFont SYMBOL = new Symbol();

		/// <summary>
		/// Set only while getFont(ObjectWithAttributes) tries the alternatives of a family list, so
		/// names that miss do not each log a warning.
		/// </summary>
		private bool _suppressUsedButNotDefinedMessage = false;

		/// <summary>
		/// Counter behind the unique names given to loaded TrueType fonts; it grows by one per font
		/// created and is never reset.
		/// </summary>
		private long _fontNumberSource = 0;
		private GenericMap _fontsInformed = new GenericMap();
		/// <summary>
		/// Font handed out for empty or unknown names; it starts as the same object getFallback
		/// returns.
		/// </summary>
		private ILogicalFont _fallback = HELVETICA;

		/// <summary>
		/// Keys are lowercase, either a bare font name or name+weight+style. Misses and failed
		/// loads are stored too, mapped to a fallback, so a repeated request returns at once
		/// without another warning or file load.
		/// </summary>
		private GenericMap _documentFonts = new GenericMap(); // of Font
		private GenericMap _documentRTFFonts = new GenericMap(); // of Font

		public XSLFOFontFactory() 
		{
			// If the database or registration throws, the stack trace goes to the console and the
			// factory is still constructed; addAllType1Fonts is skipped when the database call
			// itself threw.
			try
			{	
				FontDatabase.instance();
				addAllType1Fonts();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.StackTrace);
			}
		}

		/// <summary>Get a font by name, using the fallback font when the name is empty or unknown.</summary>
		public ILogicalFont getFont(string fontName) 
		{
			ILogicalFont fd = null;
			
			// Trimming before the test makes a name of only spaces behave like an empty one.
			if (fontName != null)
			{
				fontName = fontName.Trim();
			}

			if (fontName == null || fontName.Length == 0)
			{
				// Is there a default one we can supply?
				Logger.getLogger().warning("Empty or null font-name using " + this._fallback.getBaseFont());
				fd = _fallback;
			}
			else
			{
				// Only the lowercased name is looked up, so "Arial" and "ARIAL" share one entry;
				// weight and style play no part in this overload.
				fd = (ILogicalFont)_documentFonts[fontName.ToLower()];
				if (fd == null)
				{
					if (!this._suppressUsedButNotDefinedMessage)
					{
						Logger.getLogger().warning("Font " + fontName + " cannot be found, using " + this._fallback.getBaseFont());
					}
					fd = _fallback;
					// Caching the fallback under the missing name means the warning above appears
					// only on the first request for that name.
					_documentFonts[fontName.ToLower()] = fd;
				}
			}
			return fd;
		}

		private void addAllType1Fonts()
		{
			_documentFonts[Type1FontNames.COURIER.ToLower()] = COURIER;
			_documentFonts[Type1FontNames.COURIERB.ToLower()] = COURIERBOLD;
			_documentFonts[Type1FontNames.COURIERI.ToLower()] = COURIERITALIC;
			_documentFonts[Type1FontNames.COURIERBI.ToLower()] = COURIERBOLDITALIC;
			_documentFonts[Type1FontNames.HELV.ToLower()] = HELVETICA;
			_documentFonts[Type1FontNames.HELVB.ToLower()] = HELVETICABOLD;
			_documentFonts[Type1FontNames.HELVI.ToLower()] = HELVETICAITALIC;
			_documentFonts[Type1FontNames.HELVBI.ToLower()] = HELVETICABOLDITALIC;
			_documentFonts[Type1FontNames.TIMES.ToLower()] = TIMES;
			_documentFonts[Type1FontNames.TIMESB.ToLower()] = TIMESBOLD;
			_documentFonts[Type1FontNames.TIMESI.ToLower()] = TIMESITALIC;
			_documentFonts[Type1FontNames.TIMESBI.ToLower()] = TIMESBOLDITALIC;
			_documentFonts[Type1FontNames.ZAPF.ToLower()] = ZAPF;
			_documentFonts[Type1FontNames.SYMBOL.ToLower()] = SYMBOL;

			// These keys have the same name+weight+style form that getFontByName builds, so family
			// "Times" with weight "bold" and style "italic" becomes "times+bold+italic" and is
			// answered from this map without a database search.
			_documentFonts["courier+normal+normal"] = COURIER;
			_documentFonts["courier+bold+normal"] = COURIERBOLD;
			_documentFonts["courier+normal+italic"] = COURIERITALIC;
			_documentFonts["courier+bold+italic"] = COURIERBOLDITALIC;
			_documentFonts["helvetica+normal+normal"] = HELVETICA;
			_documentFonts["helvetica+bold+normal"] = HELVETICABOLD;
			_documentFonts["helvetica+normal+italic"] = HELVETICAITALIC;
			_documentFonts["helvetica+bold+italic"] = HELVETICABOLDITALIC;
			_documentFonts["times+normal+normal"] = TIMES;
			_documentFonts["times+bold+normal"] = TIMESBOLD;
			_documentFonts["times+normal+italic"] = TIMESITALIC;
			_documentFonts["times+bold+italic"] = TIMESBOLDITALIC;
			_documentFonts["zapfdingbats+normal+normal"] = ZAPF;
			_documentFonts["symbol+normal+normal"] = SYMBOL;
		}

		/// <summary>Get the font for the font-family, font-weight and font-style properties of an object.
		///</summary>
		public ILogicalFont getFont(ObjectWithAttributes source)
		{
			string faces = source.get(Property.FONT_FAMILY).getString(source);

			// If the font-family has commas, the font family is a CSS-ish font list.
			if (faces.IndexOf(",") > 0) 
			{
				// Each match captures one alternative: an unquoted token, or the text inside
				// double or single quotes in a later group. The loop below tries every non-empty
				// capture in order.
				RegexWrapper reg = RegexFactory.make("(/?[a-z_\\-A-Z0-9]+%?)\\s*|(?:\"([\\w+|\\s]*)\")|(?:'([\\w+|\\s]*)')");
				RegexResult result = reg.execute(faces);

				for (int i = 0; i < result.matchCount(); i++)
				{ // for each alternative font name

					for (int j = result.groupCount(i), k = 1; k < j; k++)
					{ // for each capturing group
						String v = result.value(i, k);
						if (v != null && v.Length > 0)
						{
							try 
							{
								this._suppressUsedButNotDefinedMessage = true;
								ILogicalFont f = this.getFontByName(source, v);
								// A result identical to the fallback means no match unless the name
								// itself resolves to a built-in font; otherwise the next alternative is tried.
								if ((object) f != (object) _fallback || isBuiltinMatch(source, v))
								{
									return f;
								}
							} 
							finally 
							{
								// Reset in finally so an exception from the lookup cannot leave
								// warnings suppressed for later calls.
								this._suppressUsedButNotDefinedMessage = false;
							}
						}
					}
				}
			} 
			else 
			{
				return getFontByName(source, faces);
			}

			// Reached when no alternative matched; the list path returns Helvetica without logging
			// a warning.
			return HELVETICA; // this is probably a bad result
		}

		/// <summary>
		/// Needed because a built-in font can be the very object used as the fallback: for
		/// "Helvetica" the result equals _fallback yet is a real match.
		/// </summary>
		private bool isBuiltinMatch(ObjectWithAttributes source, String fontName)
		{
			FontDatabaseEntry fdbe = FontDatabase.instance().getBestMatch(fontName.ToLower(),
				source.get(Property.FONT_WEIGHT).getString(source),
				source.get(Property.FONT_STYLE).getString(source));
			return fdbe != null && fdbe.builtin;
		}

		private ILogicalFont getFontByName(ObjectWithAttributes source, String fontName) 
		{
			if (fontName != null && fontName.Length > 0)
			{
				// Strips at most one quote character from each end, e.g. 'Arial' in single quotes
				// becomes Arial; the second length check covers a name that was only a single
				// quote and is now empty.
				char ch = fontName[0];
				if (ch == '"' || ch == '\'')
				{
					fontName = fontName.Substring(1, fontName.Length - 1);
				}

				if (fontName.Length > 0)
				{
					ch = fontName[fontName.Length - 1];

					if (ch == '"' || ch == '\'')
					{
						fontName = fontName.Substring(0, fontName.Length - 1);
					}
				}
			}

			// Weight and style come as strings from the same object's properties and become part
			// of the cache key.
			String weightName = source.get(Property.FONT_WEIGHT).getString(source);
			String styleName = source.get(Property.FONT_STYLE).getString(source);

			return getFontByName(fontName, weightName, styleName);			
		}

		public ILogicalFont getFontByName(string fontName, string fontWeight, string fontStyle)
		{
			// Builds the cache key, e.g. "Arial", "bold", "italic" gives "arial+bold+italic";
			// originalFontName keeps the caller's case for the Windows name of a loaded font.
			string defaultSearchKey = fontName + "+" + fontWeight + "+" + fontStyle;

			string originalFontName = fontName;

			defaultSearchKey = defaultSearchKey.ToLower();
			fontName = fontName.ToLower();
			
			// Check if we've already found a good match for this font.
			ILogicalFont fd = (ILogicalFont)_documentFonts[defaultSearchKey];
			if (fd != null)
			{
				return fd;
			}

			string key = defaultSearchKey;

			if (UserAgent.LogFontMatchingProcess)
			{
				Logger.getLogger().info("Looking for font '" + fontName + "'" );
			}

			// Get the best match for this fontName-fontWeight-fontStyle combo
			FontDatabase fd1 = FontDatabase.instance();
			// On a cache miss the database picks the closest entry for the three values; a null
			// result caches Helvetica for this key.
			FontDatabaseEntry fdbe = fd1.getBestMatch(fontName, fontWeight, fontStyle);
			if (fdbe == null)
			{
				Logger.getLogger().warning("no font found for name='" + fontName + "' weight='" + fontWeight + "' style='" + fontStyle + "'");
				fd = HELVETICA;
				_documentFonts[defaultSearchKey] = fd;
				return fd;
			}

			// Built-in entries already carry their logical font, so no file is read.
			if (fdbe.builtin)
			{
				_documentFonts[defaultSearchKey] = fdbe.logical;
				fd = fdbe.logical;
				return fd;
			}

			// Make the TT font

			try
			{
				bool embed = false;
				bool unicode = true;
				// makeTTFont stores its result under the lowercase form of the name it is given.
				// The key is already lowercase, so the read below finds either the loaded font or
				// the fallback stored on failure.
				makeTTFont(defaultSearchKey, fdbe.filename, embed, unicode,originalFontName);

				fd = (ILogicalFont)this._documentFonts[defaultSearchKey];

				if (fd != null && !defaultSearchKey.Equals(key))
				{
					_documentFonts[key] = fd;
				}
			}
			catch (Exception)
			{
				fd = HELVETICA;
				_documentFonts[defaultSearchKey] = fd;
				if (!defaultSearchKey.Equals(key))
				{
					_documentFonts[key] = fd;
				}
			}

			// makeTTFont stores nothing when the file name is null or no font is made, so the
			// lookup yields null and Helvetica is cached instead.
			if (fd == null)
			{
				fd = HELVETICA;
				_documentFonts[defaultSearchKey] = fd;
				if (!defaultSearchKey.Equals(key))
				{
					_documentFonts[key] = fd;
				}
			}

			if (fd != null)
			{
				return fd;
			}

			return this.getFont(fontName);
		}

		/// <summary>Load a truetype font from a file and store it under the given name,
		/// using the fallback font if loading fails.
		/// </summary>
		public void makeTTFont(string name, string filename, bool embed, bool unicode, string windowsName)
		{
			// A null name or file name returns without storing anything, so the caller finds no
			// entry.
			if (filename == null || name == null)
			{
				return;
			}

			StringBuilder sb = new StringBuilder();

			TTFFileReader ttf = new TTFFileReader();

			try 
			{
				ttf.load(filename, embed);

				ILogicalFont fd = ttf.makeUnicodeFont();
 
				if (fd != null) 
				{
					sb.Length = 0;
					// Each loaded font gets its own unique name within this factory, e.g. "Font-0"
					// for the first and "Font-1" for the next.
					sb.Append("Font-").Append(this._fontNumberSource++);

					fd.setUniqueName(sb.ToString());
					// The caller's original, case-preserved name becomes the Windows name.
					fd.setWindowsName(windowsName);
					this._documentFonts[name.ToLower()] = fd;
				}
			} 
			catch (TORBERAException e) 
			{
				// On failure the fallback is stored under the name, so the same file is not tried
				// again for that key.
				Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + filename + " using " + ( this._fallback).getBaseFont(), e);
				this._documentFonts[name.ToLower()] = this._fallback;
			}
			catch (Exception e) 
			{
				Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + filename + " using " + ( this._fallback).getBaseFont(), e);
				this._documentFonts[name.ToLower()] = this._fallback;
			}
		}

		/// <summary>
		/// Static access to Helvetica, the same font each instance starts with as its fallback.
		/// </summary>
		public static ILogicalFont getFallback()
		{
			return XSLFOFontFactory.HELVETICA;
		}
	}
}
