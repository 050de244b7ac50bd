/*
 * Keeps one process-wide table from family names to up to four style variants (roman, bold,
 * italic, bold-italic). The table is first seeded with built-in fonts, then filled from the
 * TrueType entries in the Windows font registry key. Loading parses each registry value name and
 * strips style keywords, in English or in the current culture's language, to get a family name. It
 * then resolves the file path under the Windows fonts folder and files the entry in the slot that
 * matches its flags. getBestMatch later maps an XSL-FO family, weight and style to one entry,
 * falling back to a nearby variant and logging when the match is inexact. setFontSubstitution and
 * addFont extend the same table after loading.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Text;
using Microsoft.Win32;

using torbera.fonts;
using torbera.interfaces;
using torbera.logging;
using xslfo.regex;

namespace xslfo {
   internal class FontDatabase {
      /// <summary>
      /// Family name to FontListRecord; several keys can share one record after
      /// setFontSubstitution, and a registry family named like a built-in one reuses that built-in
      /// record and replaces its slots.
      /// </summary>
      private SortedList _fonts = new SortedList();

      /// <summary>
      /// Held as a string so it can be used with EndsWith and string concatenation when building
      /// paths.
      /// </summary>
      private string DirectorySeparatorChar  = new string(Path.DirectorySeparatorChar, 1);

      /// <summary>
      /// Built-in families go in before loadFontData so the registry pass can add to or replace
      /// their slots. Zapfdingbats and symbol get only a roman entry, so getBestMatch returns that
      /// roman entry for plain requests and falls back to it for every styled one.
      /// </summary>
      private FontDatabase() {
         FontListRecord built;
         built = new FontListRecord();
         _fonts["times"] = built;
         built.roman = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.TIMES);
         built.bold = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.TIMESBOLD);
         built.italic = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.TIMESITALIC);
         built.bolditalic = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.TIMESBOLDITALIC);
         built = new FontListRecord();
         _fonts["helvetica"] = built;
         built.roman = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.HELVETICA);
         built.bold = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.HELVETICABOLD);
         built.italic = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.HELVETICAITALIC);
         built.bolditalic = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.HELVETICABOLDITALIC);
         built = new FontListRecord();
         _fonts["courier"] = built;
         built.roman = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.COURIER);
         built.bold = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.COURIERBOLD);
         built.italic = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.COURIERITALIC);
         built.bolditalic = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.COURIERBOLDITALIC);
         built = new FontListRecord();
         _fonts["zapfdingbats"] = built;
         built.roman = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.ZAPF);
         built = new FontListRecord();
         _fonts["symbol"] = built;
         built.roman = new FontDatabaseEntry(xslfo.fonts.XSLFOFontFactory.SYMBOL);
         loadFontData();         
      }

      private static string WIN_NT_FONTS_IN_REGISTRY = "software\\microsoft\\windows nt\\currentversion\\fonts";
      private static string WIN_98_FONTS_IN_REGISTRY = "software\\microsoft\\windows\\currentversion\\fonts";
      /// <summary>
      /// Non-NT platforms of any version read the Windows 98 key and log it; NT-family systems read
      /// the NT key.
      /// </summary>
      private string getRegistryKey() {
         string reg = WIN_NT_FONTS_IN_REGISTRY;
         int majorVersion = System.Environment.OSVersion.Version.Major;
         int minorVersion = System.Environment.OSVersion.Version.Minor;
         bool forceWin98 = false;
         if (System.Environment.OSVersion.Platform != PlatformID.Win32NT) {
            if (majorVersion > 4 || (majorVersion == 4 && minorVersion >= 90)) {
               forceWin98 = true;
            } else if (majorVersion == 4 && (minorVersion >= 10 && minorVersion < 90)) {
               forceWin98 = true;
            } else {
               forceWin98 = true;
            }
         }
         if (forceWin98) {
            Logger.getLogger().info("loading fonts from " + WIN_98_FONTS_IN_REGISTRY);
            reg = WIN_98_FONTS_IN_REGISTRY;
         }
         return reg;
      }
      
      /// <summary>
      /// Returns the one instance created by the static initializer below.
      /// </summary>
      public static FontDatabase instance() {
         return _instance;
      }
      
      /// <summary>
      /// Static initializers run in textual order, so this must stay below the registry key strings
      /// above, which the constructor reads through loadFontData and getRegistryKey.
      /// </summary>
      private static FontDatabase _instance = new FontDatabase();

      private const string WIN_NT_SYSTEM_DIR = "system32";
      private const string WIN_98_SYSTEM_DIR = "system";

      
      /// <summary>
      /// Returns the index of the English word in name, or, for a non-English culture with a
      /// CultureFontStrings entry, the index of the local word, and then sets keyword to it so the
      /// caller strips the right text. keyword is left unchanged on an English hit or a miss, and
      /// any exception in the local lookup gives -1. Example with culture de: "arial fett" gives 6
      /// and keyword "fett".
      /// </summary>
      private int positionOfBold(string name, string twoLetterISOLanguageName, ref string keyword) {
         int pos = name.IndexOf("bold");
         if (pos > -1) {
            return pos;
         }
         if ("en".Equals(twoLetterISOLanguageName)) {
            return pos;
         }
         try {
			String boldInLocalLanguage = (String)CultureFontStrings.bold[twoLetterISOLanguageName];
            if (boldInLocalLanguage != null) {
               pos=name.IndexOf(boldInLocalLanguage);
			   if (pos > -1) {
				  keyword=boldInLocalLanguage;
                  return pos;
               }
            }
         } catch (Exception) {
         }
         return -1;
      }
      
      /// <summary>
      /// Same scheme as positionOfBold, using the italic table.
      /// </summary>
      private int positionOfItalic(string name, string twoLetterISOLanguageName, ref string keyword) {
         int pos = name.IndexOf("italic");
         if (pos > -1) {
            return pos;
         }
         if ("en".Equals(twoLetterISOLanguageName)) {
            return pos;
         }
         try {
            string italicInLocalLanguage = (string)CultureFontStrings.italic[twoLetterISOLanguageName];
            if (italicInLocalLanguage != null) {
               pos=name.IndexOf(italicInLocalLanguage);
			   if (pos > -1) {
				  keyword=italicInLocalLanguage;
                  return pos;
               }
            }
         } catch (Exception) {
         }
         return -1;
      }
      
      /// <summary>
      /// Same scheme as positionOfBold, using the oblique table.
      /// </summary>
      private int positionOfOblique(string name, string twoLetterISOLanguageName, ref string keyword) {
         int pos = name.IndexOf("oblique");
         if (pos > -1) {
            return pos;
         }
         if ("en".Equals(twoLetterISOLanguageName)) {
            return pos;
         }
         try {
            string obliqueInLocalLanguage = (string)CultureFontStrings.oblique[twoLetterISOLanguageName];
            if (obliqueInLocalLanguage != null) {
               pos=name.IndexOf(obliqueInLocalLanguage);
			   if (pos > -1) {
				  keyword=obliqueInLocalLanguage;
                  return pos;
               }
            }
         } catch (Exception) {
         }
         return -1;
      }
      
      /// <summary>
      /// Returns the index of "roman" in name; for an English culture a miss returns -1 straight
      /// away.
      /// </summary>
      private int positionOfRoman(string name, string twoLetterISOLanguageName, ref string keyword) {
         int pos = name.IndexOf("roman");
         if (pos > -1) {
            return pos;
         }
         if ("en".Equals(twoLetterISOLanguageName)) {
            return pos;
         }
         try {
            string romanInLocalLanguage = (string)CultureFontStrings.oblique[twoLetterISOLanguageName];
            if (romanInLocalLanguage != null) {
               pos=name.IndexOf(romanInLocalLanguage);
			   if (pos > -1) {
				  keyword=romanInLocalLanguage;
                  return pos;
               }
            }
         } catch (Exception) {
         }
         return -1;
      }
      
      /// <summary>
      /// The culture is read once, so every registry name is parsed with the same local style
      /// words.
      /// </summary>
      private void loadFontData() {
         CultureInfo culture = CultureInfo.CurrentCulture;
         string twoLetterISOLanguageName = culture.TwoLetterISOLanguageName;
         if (!"en".Equals(twoLetterISOLanguageName)) {
            Logger.getLogger().info("culture language name is \"" + twoLetterISOLanguageName + "\"");
         }
		 Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine;
         Microsoft.Win32.RegistryKey registryfonts = regkey.OpenSubKey(getRegistryKey(), false);
		 // Without the key only the built-in families stay in the table.
		 if (registryfonts == null) {
			Logger.getLogger().severe("Failed to open registry key '" + getRegistryKey() + "' to enumerate fonts, no such key");
    	    return;
		 }
         string[] valuenames = registryfonts.GetValueNames();
         // The first pattern filters to TrueType entries; the second captures the text before "
         // (TrueType)", so "Arial Bold (TrueType)" gives "Arial Bold".
         RegexWrapper ttfpattern = new RegexWrapper("\\(TrueType\\)");
         RegexWrapper valuenamepattern = new RegexWrapper("(?<base>.+) \\(TrueType\\)");
         foreach (string valuename in valuenames) {
            if (ttfpattern.IsMatch(valuename)) {
               RegexResult result = valuenamepattern.execute(valuename);
               if (result.matchCount() > 0 && result.groupCount(0) > 1) {
                  string basename = result.value(0, 1);
                  FontDatabaseEntry record = new FontDatabaseEntry();
                  // Worked example: "Arial Bold Italic" lowers to "arial bold italic". Removing
                  // bold gives "arial  italic", and removing italic gives "arial  ". The trims
                  // then yield key "arial" with bold and italicOrOblique both set.
                  record.nameInRegistry = basename.ToLower();
				  record.name = record.nameInRegistry; //this will be snipped down
                  
				  // keyword is reset before each helper call because the helpers overwrite it only
				  // when a local-language word matched.
				  string keyword = "bold";
                  var pos=positionOfBold(record.name, twoLetterISOLanguageName, ref keyword);
                  if (pos > -1) {
                     bool isValidWord = true;
                     // The bold word counts only if the character before it is a space or hyphen;
                     // positions 0 and 1 skip this test. Replace then removes every occurrence of
                     // the keyword.
                     if (pos > 1 && record.name[pos - 1] != ' ' && record.name[pos - 1] != '-') {
                        isValidWord = false;
                     }
                     if (isValidWord) {
                        record.name = record.name.Replace(keyword, "");
                        record.bold = true;
                     }
                  }
                  keyword = "italic";
                  pos=positionOfItalic(record.name, twoLetterISOLanguageName, ref keyword);
                  if (pos > -1) {
                     record.name = record.name.Replace(keyword, "");
                     record.italicOrOblique = true;
                  }
                  keyword = "oblique";
                  pos=positionOfOblique(record.name, twoLetterISOLanguageName, ref keyword);
                  if (pos > -1) {
                     record.name = record.name.Replace(keyword, "");
                     record.italicOrOblique = true;
                  }
                  record.name=record.name.Trim();
                  // Times new roman is kept whole, since stripping roman would reduce it to "times
                  // new".
                  if (!record.name.StartsWith("times new roman")) {
                     keyword= "roman";
                  pos=positionOfRoman(record.name, twoLetterISOLanguageName, ref keyword);
                  if (pos > -1) {
                        record.name = record.name.Replace(keyword, "");
                     }
                  }
                  if (record.name != null) {
                     // Each pair of spaces left where a keyword was cut from the middle becomes
                     // one space.
                     record.name = record.name.Replace("  ", " ").Trim();
                  }
                  string filename = (string)registryfonts.GetValue(valuename);
                  // The system folder is lowered and loses its last folder name to reach the
                  // Windows folder; for example "c:\windows\system32" becomes "c:\windows\". Then
                  // "fonts" and the registry file name are appended, giving
                  // "c:\windows\fonts\arial.ttf".
                  string systemdir = Environment.GetFolderPath(Environment.SpecialFolder.System);
				  if (systemdir == null) {
                     Logger.getLogger().severe("GetFolderPath return null for System folder");
                     // Only this registry value is skipped; the loop goes on with the next one.
                     continue;
                  } 
				  systemdir=systemdir.ToLower();
				  if (systemdir.EndsWith(WIN_NT_SYSTEM_DIR)) {
					 systemdir=systemdir.Substring(0,systemdir.Length - WIN_NT_SYSTEM_DIR.Length);
				  } else if (systemdir.EndsWith(WIN_98_SYSTEM_DIR)) {
					 systemdir=systemdir.Substring(0,systemdir.Length - WIN_98_SYSTEM_DIR.Length);
				  }
				  
                  if (!systemdir.EndsWith(DirectorySeparatorChar)) {
                     systemdir += DirectorySeparatorChar;
                  }
                  string font=filename;
                  // A registry value whose second character is a colon already carries a drive
                  // letter and is used as the full path.
                  if (font.Length > 2 && font[1] == ':') {
                     systemdir = font;
                  } else {
                     systemdir = systemdir + "fonts" + DirectorySeparatorChar + filename;
                  }
                  // .ttc files are passed over without a log entry.
                  if ((systemdir != null) && (systemdir.EndsWith(".ttc"))) {
                     // not supported
				  } else {
                     if (System.IO.File.Exists(systemdir)) {
                        if (systemdir.ToLower().IndexOf("mapsym.ttf") > -1) {
                           // hack to ignore not standard symbol font
                        } else {
                           record.filename = systemdir;
                           if (record.name != null) {
                              record.name=record.name.Trim();
                           }
                           // A family seen for the first time also gets this entry in its roman
                           // slot, so each registry family has a roman entry even if only a styled
                           // file exists; a later plain file replaces it. Files with the same
                           // family and flags overwrite each other, and the last registry value
                           // wins.
                           FontListRecord list = (FontListRecord)_fonts[record.name];
                           if (list == null) {
                              list = new FontListRecord();
                              _fonts[record.name] = list;
                              list.roman = record;
                           }
                           if (record.bold && record.italicOrOblique) {
                              list.bolditalic = record;
                           } else if (record.bold) {
                              list.bold = record;
                           } else if (record.italicOrOblique) {
                              list.italic = record;
                           } else {
                              list.roman = record;
                           }
                           if (UserAgentDefaults.LogFontRegistryDetails) {
                              Logger.getLogger().info("found registered font '" + record.nameInRegistry + "' ibex name='" + record.name + "' file name='" + record.filename + "' bold=" + record.bold + " italic=" + record.italicOrOblique);
                           }
                        }
                     } else {
                        Logger.getLogger().warning("failed to find font file named in registry '" + systemdir + "'");
                     }
                  }
               }
            }
         }
      }
      
      /// <summary>
      /// Returns the live table, not a copy, so callers' changes affect later lookups.
      /// </summary>
      public SortedList getAll() {
         return _fonts;
      }
      
      /// <summary>
      /// Example log text when bold italic was wanted but italic was used: cannot find exact match
      /// for font "Arial+bold+italic" using "Arial+normal+italic".
      /// </summary>
      private void reportMismatch(string fontName, bool wantedBold, bool wantedItalic, bool satisfiedBold, bool satisfiedItalic) {
         StringBuilder sb = new StringBuilder();
         sb.Append("cannot find exact match for font \"").Append(fontName);
         if (wantedBold) {
            sb.Append("+bold");
         } else {
            sb.Append("+normal");
         }
         if (wantedItalic) {
            sb.Append("+italic");
         } else {
            sb.Append("+normal");
         }
         sb.Append("\"");
         sb.Append(" using \"").Append(fontName);
         if (satisfiedBold) {
            sb.Append("+bold");
         } else {
            sb.Append("+normal");
         }
         if (satisfiedItalic) {
            sb.Append("+italic");
         } else {
            sb.Append("+normal");
         }
         sb.Append("\"");
         Logger.getLogger().info(sb.ToString());
      }
      
      /// <summary>
      /// Looks up the lower-cased name; a null name or an unknown family gives null. Weights bold,
      /// 700, 800 and 900 count as bold, and others such as 600 do not; styles italic and oblique
      /// count as italic.
      /// </summary>
      public FontDatabaseEntry getBestMatch(string fontName, string fontWeight,string fontStyle) {
         if (fontName == null) {
            return null;
         }
         FontListRecord record = (FontListRecord)_fonts[fontName.ToLower()];
         if (record == null) {
            Logger.getLogger().warning("no match for font name '" + fontName + "'");
            return null;
         }
         bool wantedBold = "bold".Equals(fontWeight) || "900".Equals(fontWeight) || "800".Equals(fontWeight) || "700".Equals(fontWeight);
         bool wantedItalic = "italic".Equals(fontStyle) || "oblique".Equals(fontStyle);
         // Bold italic falls back to italic, then bold, then roman.
         if (wantedBold && wantedItalic) {
            if (record.bolditalic != null) {
               return record.bolditalic;
            }
            if (record.italic != null) {
               reportMismatch(fontName, wantedBold, wantedItalic, false, true);
               return record.italic;
            }
            if (record.bold != null) {
               reportMismatch(fontName, wantedBold, wantedItalic, true, false);
               return record.bold;
            }
            reportMismatch(fontName, wantedBold, wantedItalic, false, false);
            return record.roman;
         } else if (wantedBold) {
            if (record.bold != null) {
               return record.bold;
            }
            if (record.bolditalic != null) {
               reportMismatch(fontName, wantedBold, wantedItalic, true, true);
               return record.bolditalic;
            }
            if (record.italic != null) {
               reportMismatch(fontName, wantedBold, wantedItalic, false, true);
               return record.italic;
            }
            if (record.roman != null) {
               reportMismatch(fontName, wantedBold, wantedItalic, false, false);
               return record.roman;
            }
            return null;
         } else if (wantedItalic) {
            if (record.italic != null) {
               return record.italic;
            }
            if (record.bolditalic != null) {
               reportMismatch(fontName, wantedBold, wantedItalic, true, true);
               return record.bolditalic;
            }
            if (record.roman != null) {
               reportMismatch(fontName, wantedBold, wantedItalic, false, false);
               return record.roman;
            }
            if (record.bold != null) {
               reportMismatch(fontName, wantedBold, wantedItalic, true, false);
               return record.bold;
            }
            return null;
         } else { // want plain
            // Plain requests return the roman slot directly, without logging.
            return record.roman;
         }
      }
      /// <summary>
      /// Makes xmlName a second key for the same FontListRecord object, so later slot changes made
      /// through either key show through both; fontName must already be a key exactly as given.
      /// </summary>
      public void setFontSubstitution(string xmlName, string fontName) {
         FontListRecord record = (FontListRecord)_fonts[fontName];
         if (record == null) {
            Logger.getLogger().warning("cannot assign font substitution for font name '" + fontName + "', cannot find this font");
            return;
         }
         _fonts[xmlName] = record;
      }

      /// <summary>
      /// Files a font under name exactly as given, with the same slot rules as loadFontData,
      /// including filling roman for a new family.
      /// </summary>
      public void addFont(string name, string fileName, bool bold, bool italic) {
         FontDatabaseEntry entry = new FontDatabaseEntry();
         entry.name = name;
         entry.builtin = false;
         entry.filename = fileName;
         entry.italicOrOblique = italic;
         entry.bold = bold;

         FontListRecord list = (FontListRecord)_fonts[entry.name];
         if (list == null) {
            list = new FontListRecord();
            _fonts[entry.name] = list;
            list.roman = entry;
         }
         if (entry.bold && entry.italicOrOblique) {
            list.bolditalic = entry;
         } else if (entry.bold) {
            list.bold = entry;
         } else if (entry.italicOrOblique) {
            list.italic = entry;
         } else {
            list.roman = entry;
         }
         if (UserAgentDefaults.LogFontRegistryDetails) {
            Logger.getLogger().info("found font '" + entry.name + "' file name='" + entry.filename + "' bold=" + entry.bold + " italic=" + entry.italicOrOblique);
         }
      }
   }
}
