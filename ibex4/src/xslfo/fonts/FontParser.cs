/*
 * Parses a CSS-style font shorthand value into size, family, style, variant, weight and line
 * height, caching each result per parser instance. Tokens before the first size token are read as
 * style, variant or weight. Tokens after it become the line height when they start with a slash,
 * and family names otherwise, joined by commas. A missing size or family falls back to 12pt or
 * helvetica with a logged warning. The static constructor registers substitutions for the generic
 * families. Every setFontSubstitution overload forwards to the four-argument one, which ignores
 * weight and style.
 */
using xslfo.renderer;
using xslfo.regex;
using xslfo.constants;
using xslfo.utils;
using xslfo.properties.generated;
using xslfo.collections;
using System.Collections;
using System;
using torbera.logging;

namespace xslfo.fonts{
	class FontParserResult
	{
		public String size, family, style, weight, variant, lineHeight;
	}

	internal class FontParser
	{
		public static void setFontSubstitution(String xmlName, String fontName, String weight, String style)
		{
			// Null names register nothing.
			if (xmlName == null || fontName == null)
			{
				return;
			}
			FontDatabase.instance().setFontSubstitution(xmlName, fontName);
		}

		public static void setFontSubstitution(String xmlName, String fontName, String weight, String style, bool overRide)
		{
			setFontSubstitution(xmlName, fontName, "normal", "normal");
		}

		public static void setFontSubstitution(String xmlName, String fontName, String weight)
		{
			setFontSubstitution(xmlName, fontName, "normal", "normal");
		}

		public static void setFontSubstitution(String xmlName, String fontName)
		{
			setFontSubstitution(xmlName, fontName, "normal", "normal");
		}

		public static void setFontSubstitution(String xmlName, String fontName, bool overRide)
		{
			setFontSubstitution(xmlName, fontName, "normal", "normal");
		}

		private String _size;
		private String _font;
		private String _family;
		private String _selectionStrategy;
		private String _sizeAdjust;
		private String _stretch;
		private String _style;
		private String _variant;
		private String _weight;
		private String _lineHeight;

		private static GenericMap _standardNameSubstitutions = new GenericMap();

		static FontParser()
		{
			// The database instance is obtained before any substitution is registered.
			FontDatabase.instance();
			setFontSubstitution("serif", "times new roman", false);
			setFontSubstitution("sans-serif", "arial", false);
			setFontSubstitution("cursive", "times new roman", FontWeights.NORMAL, FontStyles.ITALIC, true);
			setFontSubstitution("fantasy", "times new roman", FontWeights.NORMAL, FontStyles.ITALIC, true);
			setFontSubstitution("monospace", "courier", false);
		}
		public String getSize()
		{
			return _size;
		}

		public String getFamily()
		{
			return _family;
		}

		public String getSelectionStrategy()
		{
			return _selectionStrategy;
		}

		public String getSizeAdjust()
		{
			return _sizeAdjust;
		}

		public String getStretch()
		{
			return _stretch;
		}

		public String getStyle()
		{
			return _style;
		}

		public String getVariant()
		{
			return _variant;
		}

		public String getLineHeight()
		{
			return _lineHeight;
		}

		public String getWeight()
		{
			return _weight;
		}

		/// <summary>
		/// Keyed by the raw font string, so a repeated string skips parsing.
		/// </summary>
		private GenericMap _parseCache = new GenericMap();

		public void parseFontAttribute(RenderingContext rc, String font)
		{
			FontParserResult res = (FontParserResult)_parseCache[font];
			if(res != null)
			{
				// The cache holds only six parsed fields, so on a hit the selection strategy and
				// size adjust are read from their defaults and stretch is cleared.
				_selectionStrategy = FontSelectionStrategyProperty.getDefault(rc);
				_sizeAdjust = FontSizeAdjustProperty.getDefault(rc);
				_stretch = null;
				_size = res.size;
				_family = res.family;
				_style = res.style;
				_variant = res.variant;
				_weight = res.weight;
				_lineHeight = res.lineHeight;
				return;
			}

			_font = font;
			_size = FontSizeProperty.getDefault(rc);
			_family = FontFamilyProperty.getDefault(rc);
			_style = FontStyleProperty.getDefault(rc);
			_variant = FontVariantProperty.getDefault(rc);
			_weight = FontWeightProperty.getDefault(rc);
			_lineHeight = null;
			// A token is a bare word (optional leading /, letters, digits, underscore, dot, hyphen,
			// optional trailing %) or the contents of a double- or single-quoted string. Group 0 is
			// the whole match, so j starts at 1.
			RegexWrapper RW = new RegexWrapper(@"(/?[a-z_\.\-A-Z0-9]+%?)|(?:""([^""]*)"")|(?:'([^']*)')");
			RegexWrapper UNIT = RegexFactory.make(@"^xx\-small$|^x\-small$|^small$|^medium$|^large$|^x\-large$|^xx\-large$|^larger$|^smaller$|^\d+pt$|^\d+pc$|^\d+%|^\d+$|^[\d|\.]+pt$");
			RegexWrapper WIDTH = RegexFactory.make(@"^/\d+pt|^/\d+%");
			RegexWrapper STYLE = RegexFactory.make(@"^oblique$|^italic$|^backslant$|^roman$");
			RegexWrapper VARIANT = RegexFactory.make(@"^small-caps$");
			RegexWrapper WEIGHT = RegexFactory.make(@"^bold$|^bolder$|^lighter$|^100$|^200$|^300$|^400$|^500$|^600$|^700$|^800$|900$|^inherit$");

			RegexResult rx = RW.execute(_font);
			ArrayList array = new ArrayList();
			// Takes each non-empty captured group from every match and drops exact repeats,
			// keeping the first position; 'bold 12pt arial' gives bold, 12pt, arial.
			for (int i = 0; i < rx.matchCount(); i++)
			{
				for (int j = 1; j < rx.groupCount(i); j++)
				{
					String s2 = rx.value(i, j);
					if (s2 != null && s2.Length > 0 && !array.Contains(s2))
					{
						array.Add(s2);
					}
				}
			}

			GenericList families = new GenericList();
			String[] splitups = (String[]) array.ToArray(typeof(String));
			int sizeIndex = -1;
			for (int i = 0; i < splitups.Length; i++)
			{
				// The first token matching UNIT becomes the size, unless it is also a weight
				// followed by another size-like token. In '700 12pt arial' the 700 is skipped here
				// and 12pt at index 1 is the size.
				if (UNIT.IsMatch(splitups[i]) && !(WEIGHT.IsMatch(splitups[i]) && i + 1 < splitups.Length && UNIT.IsMatch(splitups[i + 1])))
				{
					sizeIndex = i;
					_size = splitups[i];
					break;
				}
			}
			// With no size found, sizeIndex stays -1, so the next loop runs zero times and every
			// token goes through the family loop.
			if (sizeIndex == -1)
			{
				Logger.getLogger().warning("could not find a font size in value '" + _font + "', using 12pt");
				_size = "12pt";
			}
			for (int j = 0; j < sizeIndex; j++)
			{
				int totalCount = 0;
				String s2 = splitups[j];
				// 'normal' sets nothing and is not reported.
				if ("normal".Equals(s2))
				{
					continue;
				}
				if (j != sizeIndex && VARIANT.IsMatch(s2))
				{
					_variant = s2;
					totalCount++;
				}
				if (STYLE.IsMatch(s2))
				{
					_style = s2;
					totalCount++;
				}
				if (WEIGHT.IsMatch(s2))
				{
					_weight = s2;
					totalCount++;
				}
				// A token before the size that matches no pattern is only reported as a warning;
				// it never becomes part of the family.
				if (totalCount == 0)
				{
					families.Add(s2);
				}else{
					continue;
				}
			}

			foreach(String s2 in families){
				Logger.getLogger().warning("problem parsing font attribute '" + _font + "' did not understand the value '" + s2 + "'");
			}
			families.Clear();

			// For "12pt/14pt 'Times New Roman', serif" the tokens after the size are /14pt, Times
			// New Roman and serif, giving line height 14pt and family 'Times New Roman,serif'.
			for (int j = sizeIndex + 1; j < splitups.Length; j++)
			{
				String s2 = splitups[j];
				if (WIDTH.IsMatch(s2))
				{
					_lineHeight = s2.Substring(1);
				}else{
					families.Add(s2);
				}
			}

			System.Text.StringBuilder buff = new System.Text.StringBuilder();
			foreach (String s2 in families)
			{
				if (buff.Length > 0)
				{
					buff.Append(",");
				}
				buff.Append(s2);
			}
			_family = buff.ToString();
			if (_family == null || _family.Length == 0)
			{
				Logger.getLogger().warning("Cannot find font family in '" + _font + "' using Helvetica");
				_family = "helvetica";
			}
			res = new FontParserResult();
			res.weight = _weight;
			res.family = _family;
			res.size = _size;
			res.style = _style;
			res.variant = _variant;
			res.lineHeight = _lineHeight;
			// A later call with the same string takes the cached branch above.
			_parseCache.Add(font, res);
		}

		public static GenericMap getStandardFontNameSubtitutions()
		{
			return _standardNameSubstitutions;
		}
	}
}
