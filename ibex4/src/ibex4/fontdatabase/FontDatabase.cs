/*
 * Holds a table of font families, each a FontList with roman, bold, italic and bold-italic slots,
 * and answers style lookups against it. The singleton is built once. Its constructor seeds the
 * standard built-in families, then reads the Windows registry for TrueType and Type 1 fonts. Each
 * registry name becomes a lowercase family name plus bold and italic flags, its file path is
 * resolved under the Windows fonts directory, and the entry is filed through addFont. getBestMatch
 * picks the nearest available style, may flag fake bold and caches fallbacks in the family;
 * setFontSubstitution aliases a name to an existing family.
 */
using System;
using System.IO;
using System.Text;
using ibex4;
using ibex4.collections;
using ibex4.constants;
using ibex4.fonts;
using ibex4.logging;
using ibex4.regularex;
using ibex4.utils.helpers;
using ibex4.destinations.pdf.primitives;

namespace ibex4.fontdatabase
{
    class FontDatabase
    {
        /// <summary>
        /// Maps a family name to its FontList. The same table is shared by all lookups and returned
        /// by getAll, so entries from addFont and setFontSubstitution, and fallbacks cached by
        /// getBestMatch, are seen by every caller.
        /// </summary>
        IbexSortedList _fonts = new IbexSortedList();

        static string WIN_NT_TRUETYPE_FONTS_IN_REGISTRY = "software\\microsoft\\windows nt\\currentversion\\fonts";
        static string WIN_NT_TYPE1_FONTS_IN_REGISTRY = "software\\microsoft\\windows nt\\currentversion\\type 1 installer\\type 1 fonts";
        static string WIN_98_TRUETYPE_FONTS_IN_REGISTRY = "software\\microsoft\\windows\\currentversion\\fonts";
        static string WIN_98_TYPE1_FONTS_IN_REGISTRY = "software\\microsoft\\windows\\currentversion\\type 1 installer\\type 1 fonts";
        static string WIN_NT_SYSTEM_DIR = "system32";
        static string WIN_98_SYSTEM_DIR = "system";

        /// <summary>
        /// Separator held as a one-character string so it can be passed to EndsWith and
        /// concatenated into paths.
        /// </summary>
        string DirectorySeparatorChar = new string(Path.DirectorySeparatorChar, 1);

        /// <summary>
        /// Built-in families are stored before the registry scan. A registry face whose parsed
        /// family name equals one of them, e.g. a TrueType "Times", lands in that same FontList,
        /// and addFont overwrites the matching slot.
        /// </summary>
        private FontDatabase()
        {
            FontList entry = new FontList();
            entry.roman = new FontDatabaseEntry(FontFactory.TIMES, font_type.builtin);
            entry.bold = new FontDatabaseEntry(FontFactory.TIMESBOLD, font_type.builtin);
            entry.italic = new FontDatabaseEntry(FontFactory.TIMESITALIC, font_type.builtin);
            entry.bolditalic = new FontDatabaseEntry(FontFactory.TIMESBOLDITALIC, font_type.builtin);
            this._fonts["times"] = entry;

            entry = new FontList();
            entry.roman = new FontDatabaseEntry(FontFactory.HELVETICA, font_type.builtin);
            entry.bold = new FontDatabaseEntry(FontFactory.HELVETICABOLD, font_type.builtin);
            entry.italic = new FontDatabaseEntry(FontFactory.HELVETICAITALIC, font_type.builtin);
            entry.bolditalic = new FontDatabaseEntry(FontFactory.HELVETICABOLDITALIC, font_type.builtin);
            this._fonts["helvetica"] = entry;

            entry = new FontList();
            entry.roman = new FontDatabaseEntry(FontFactory.COURIER, font_type.builtin);
            entry.bold = new FontDatabaseEntry(FontFactory.COURIERBOLD, font_type.builtin);
            entry.italic = new FontDatabaseEntry(FontFactory.COURIERITALIC, font_type.builtin);
            entry.bolditalic = new FontDatabaseEntry(FontFactory.COURIERBOLDITALIC, font_type.builtin);
            this._fonts["courier"] = entry;

            // Zapf Dingbats and Symbol have only a roman entry, so getBestMatch answers bold
            // requests with roman plus fake bold and italic requests with roman.
            entry = new FontList();
            entry.roman = new FontDatabaseEntry(FontFactory.ZAPF, font_type.builtin);
            this._fonts["zapfdingbats"] = entry;

            entry = new FontList();
            entry.roman = new FontDatabaseEntry(FontFactory.SYMBOL, font_type.builtin);
            this._fonts["symbol"] = entry;

            // TrueType loads first, so a Type 1 font with the same family and style replaces the
            // TrueType entry in its slot.
            loadFontData_TrueType();
            loadFontData_Type1();
        }

        /// <summary>
        /// Picks the NT or the Win98 registry path for the requested font kind. On Win32NT the NT
        /// path is kept; on any other platform every branch sets win98, so the 98 path is used
        /// whatever the version numbers are.
        /// </summary>
        private string getRegistryKey(bool truetype)
        {
            string key = WIN_NT_TRUETYPE_FONTS_IN_REGISTRY;
            if (truetype == false)
            {
                key = WIN_NT_TYPE1_FONTS_IN_REGISTRY;
            }
            int major = System.Environment.OSVersion.Version.Major;
            int minor = System.Environment.OSVersion.Version.Minor;
            bool win98 = false;
            if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                if (major > 4)
                {
                    win98 = true;
                }
                else if ((major == 4) && (minor >= 90))
                {
                    win98 = true;
                }
                else if ((major == 4) && (minor >= 10) && (minor < 90))
                {
                    win98 = true;
                }
                else
                {
                    win98 = true;
                }
            }
            if (win98)
            {
                if (truetype)
                {
                    key = WIN_98_TRUETYPE_FONTS_IN_REGISTRY;
                }
                else
                {
                    key = WIN_98_TYPE1_FONTS_IN_REGISTRY;
                }
                // Only the Win98 path is logged.
                Logger.getLogger().info("loading fonts from " + key);
            }
            return key;
        }


        /// <summary>
        /// Created by the static field initialiser, so the registry scan runs once, when the class
        /// is first used; an exception thrown by the constructor surfaces as a
        /// TypeInitializationException.
        /// </summary>
        static FontDatabase m_instance = new FontDatabase();
        public static FontDatabase instance()
        {
            return FontDatabase.m_instance;
        }

        /// <summary>
        /// Returns the index of the first occurrence, or -1. IndexOf here is case-sensitive, so
        /// callers pass names already lowercased.
        /// </summary>
        int positionOfBold(string name)
        {
            int i = name.IndexOf("bold");
            return i;
        }

        int positionOfItalic(string name)
        {
            int i = name.IndexOf("italic");
            return i;
        }

        int positionOfOblique(string name)
        {
            int i = name.IndexOf("oblique");
            return i;
        }

        int positionOfRoman(string name)
        {
            int i = name.IndexOf("roman");
            return i;
        }

        /// <summary>
        /// Returns the live table rather than a copy; changes made through it affect all later
        /// lookups.
        /// </summary>
        public IbexSortedList getAll()
        {
            return _fonts;
        }

        /// <summary>
        /// Logs the requested style against the one used. E.g. asking for bold italic "arial" and
        /// getting a bold face logs: cannot find exact match for font "arial+bold+italic" using
        /// "arial+bold+normal".
        /// </summary>
        private void reportMismatch(string fontName, bool wantedBold, bool wantedItalic, bool satisfiedBold, bool satisfiedItalic)
        {
            StringBuilder text = new StringBuilder();
            text.Append("cannot find exact match for font \"").Append(fontName);
            if (wantedBold)
            {
                text.Append("+bold");
            }
            else
            {
                text.Append("+normal");
            }
            if (wantedItalic)
            {
                text.Append("+italic");
            }
            else
            {
                text.Append("+normal");
            }
            text.Append("\"");
            text.Append(" using \"").Append(fontName);
            if (satisfiedBold)
            {
                text.Append("+bold");
            }
            else
            {
                text.Append("+normal");
            }
            if (satisfiedItalic)
            {
                text.Append("+italic");
            }
            else
            {
                text.Append("+normal");
            }
            text.Append("\"");
            Logger.getLogger().info(text.ToString());
        }

        /// <summary>
        /// Returns null for a null name, for an unknown family, and for a bold-only or italic-only
        /// request when the family has no usable slot. Otherwise result.entry is the chosen entry,
        /// and useFakeBold says that bold must be synthesised. The name is lowercased before the
        /// lookup.
        /// </summary>
        public FontDatabaseMatchResult getBestMatch(string font_name, string font_weight, string font_style)
        {
            if (font_name == null)
            {
                return null;
            }
            FontList entry = (FontList)this._fonts[font_name.ToLower()];
            if (entry == null)
            {
                Logger.getLogger().warning("no match for font name '" + font_name + "'");
                return null;
            }
            // Only these exact, case-sensitive strings count as bold; "600", "BOLD" or a null
            // weight are treated as normal weight.
            bool bold = "bold".Equals(font_weight) || "bolder".Equals(font_weight) || "900".Equals(font_weight) || "800".Equals(font_weight) || "700".Equals(font_weight);
            FontDatabaseMatchResult result = new FontDatabaseMatchResult();
            // Only "italic" or "oblique" count as italic; any other style, including null, is
            // upright.
            bool italic = "italic".Equals(font_style) || "oblique".Equals(font_style);
            // Falls back in order: bold-italic, italic plus fake bold, bold, roman plus fake bold.
            // Each fallback is stored back into the family, so later lookups get it directly. A
            // stored fake-bold fallback is also kept in fakebolditalic, so later lookups fake bold too.
            if (bold && italic)
            {
                if (entry.bolditalic != null)
                {
                    result.entry = entry.bolditalic;
                    // Compared by reference: this is true only when the slot is the very object
                    // cached as a fake fallback, and false for a real bold-italic face.
                    result.useFakeBold = entry.bolditalic == entry.fakebolditalic;
                }
                else if (entry.italic != null)
                {
                    result.entry = entry.italic;
                    result.useFakeBold = true;
                    entry.bolditalic = entry.fakebolditalic = entry.italic;
                }
                else if (entry.bold != null)
                {
                    // A bold face is used as-is: italic is never faked, so only a mismatch is
                    // logged and useFakeBold stays false.
                    reportMismatch(font_name, bold, italic, true, false);
                    result.entry = entry.bold;
                    entry.bolditalic = entry.bold;
                }
                else
                {
                    result.entry = entry.roman;
                    result.useFakeBold = true;
                    reportMismatch(font_name, bold, italic, false, false);
                    entry.bolditalic = entry.fakebolditalic = entry.roman;
                }
            }
            else if (bold)
            {
                // A bold fallback to roman is neither logged nor cached, so every bold request for
                // such a family repeats these checks.
                if (entry.bold != null)
                {
                    result.entry = entry.bold;
                }
                else if (entry.roman != null)
                {
                    result.entry = entry.roman;
                    result.useFakeBold = true;
                }
                else if (entry.bolditalic != null)
                {
                    // Reached only when roman is null. This order prefers a bold face with
                    // unwanted italic over a plain italic face, and caches the choice in the bold
                    // slot.
                    reportMismatch(font_name, bold, italic, true, true);
                    result.entry = entry.bolditalic;
                    entry.bold = entry.bolditalic;
                }
                else if (entry.italic != null)
                {
                    reportMismatch(font_name, bold, italic, false, true);
                    result.entry = entry.italic;
                    entry.bold = entry.italic;
                }
                else
                {
                    // The family has no face in any slot, so there is no match.
                    return null;
                }
            }
            else if (italic)
            {
                // Italic is never faked. The fallbacks are bold-italic, then roman, then bold, and
                // each is logged and cached in the italic slot.
                if (entry.italic != null)
                {
                    result.entry = entry.italic;
                }
                else if (entry.bolditalic != null)
                {
                    reportMismatch(font_name, bold, italic, true, true);
                    result.entry = entry.bolditalic;
                    entry.italic = entry.bolditalic;
                }
                else if (entry.roman != null)
                {
                    reportMismatch(font_name, bold, italic, false, false);
                    result.entry = entry.roman;
                    entry.italic = entry.roman;
                }
                else if (entry.bold != null)
                {
                    reportMismatch(font_name, bold, italic, true, false);
                    result.entry = entry.bold;
                    entry.italic = entry.bold;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Normal weight and style take the roman slot with no fallback; every family
                // created in this class gets a roman entry when it is created.
                result.entry = entry.roman;
            }
            return result;
        }

        /// <summary>
        /// Makes xmlName refer to the same FontList object as fontName, so fallbacks cached through
        /// either name are shared. fontName must match an existing key exactly, because it is not
        /// lowercased here.
        /// </summary>
        public void setFontSubstitution(string xmlName, string fontName)
        {
            FontList list = (FontList)_fonts[fontName];
            if (list == null)
            {
                Logger.getLogger().warning("cannot assign font substitution for font name '" + fontName + "', cannot find this font");
                return;
            }
            _fonts[xmlName] = list;
        }


        /// <summary>
        /// Derives the Windows directory from the System folder: it lowercases the path, strips a
        /// trailing "system32" or "system", and makes sure the path ends with a separator. E.g.
        /// "C:\Windows\System32" becomes "c:\windows\". If GetFolderPath throws, %WinDir% is
        /// expanded instead.
        /// </summary>
        string getWindowsDir()
        {
            string wd = null;
            try
            {
                wd = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
            }
            catch (Exception)
            {
                wd = System.Environment.ExpandEnvironmentVariables("%WinDir%");
            }
            if (wd != null)
            {
                wd = wd.ToLower();
                if (wd.EndsWith(FontDatabase.WIN_NT_SYSTEM_DIR))
                {
                    wd = wd.Substring(0, wd.Length - FontDatabase.WIN_NT_SYSTEM_DIR.Length);
                }
                else if (wd.EndsWith(FontDatabase.WIN_98_SYSTEM_DIR))
                {
                    wd = wd.Substring(0, wd.Length - FontDatabase.WIN_98_SYSTEM_DIR.Length);
                }
                if (!wd.EndsWith(DirectorySeparatorChar))
                {
                    wd = wd + DirectorySeparatorChar;
                }
            }
            return wd;
        }

        /// <summary>
        /// Reads each value name under the TrueType fonts key of the local machine hive. Each name
        /// is lowercased word by word, the German words "fett" and "kursiv" become "bold" and
        /// "italic", and only names containing "(truetype)" are kept. The text before " (truetype)"
        /// is the face name, and the value data is the font file name.
        /// </summary>
        void loadFontData_TrueType()
        {
            // The two-letter language code is logged for cultures other than English and is passed
            // to each loader.
            string twoLetterLanguageName = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            if (twoLetterLanguageName.Equals("en")==false)
            {
                Logger.getLogger().info("culture language name is \"" + twoLetterLanguageName + "\"");
            }
            string windowsSystemDir = getWindowsDir();
            Microsoft.Win32.RegistryKey ek = Microsoft.Win32.Registry.LocalMachine;
            string key_name = getRegistryKey(true);
            // The key is opened read-only. If it is absent, nothing more is loaded and only the
            // built-in families remain.
            Microsoft.Win32.RegistryKey ek2 = ek.OpenSubKey(key_name, false);
            if (ek2 == null)
            {
                Logger.getLogger().severe("Failed to open registry key '" + key_name + "' to enumerate fonts, no such key");
                return;
            }
            string[] names = ek2.GetValueNames();
            RegexWrapper match = new RegexWrapper("\\(TrueType\\)".ToLowerInvariant());
            RegexWrapper component = new RegexWrapper("(?<base>.+) \\(TrueType\\)".ToLowerInvariant());
            foreach (string name in names)
            {
                // E.g. the value name "Arial Fett Kursiv (TrueType)" becomes "arial bold italic
                // (truetype)".
                string[] parts = name.Split(new char[] { ' ' });
                string s = "";
                for (int i = 0; i < parts.Length; i++)
                {
                    string part = parts[i].ToLowerInvariant();
                    if (part.Equals("fett"))
                    {
                        if (i != 0)
                        {
                            s = s + " ";
                        }
                        s = s + "bold";
                    }
                    else if (part.Equals("kursiv"))
                    {
                        if (i != 0)
                        {
                            s = s + " ";
                        }
                        s = s + "italic";
                    }
                    else
                    {
                        if (i != 0)
                        {
                            s = s + " ";
                        }
                        s = s + part;
                    }
                }
                if (match.getIsMatch(s))
                {
                    RegexResult x = component.execute(s);
                    // The loaders read the face name from group 1 of match 0, so both a match and
                    // more than one group are required.
                    if (x.matchCount() > 0 && x.groupCount(0) > 1)
                    {
                        // Value data that isn't a string becomes null through the as cast; null or
                        // empty file names are skipped.
                        string file_name = ek2.GetValue(name) as string;
                        if (StringHelper.empty(file_name) == false)
                        {
                            // Files ending in "ttc" are collections and go through loadTTC, which
                            // can register several faces from one file.
                            if (file_name.ToLower().EndsWith("ttc"))
                            {
                                loadTTC(x, twoLetterLanguageName, file_name, windowsSystemDir);
                            }
                            else
                            {
                                loadTTF(x, twoLetterLanguageName, file_name, windowsSystemDir);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A single-font file: the captured face name is loaded with collection index 0.
        /// </summary>
        void loadTTF(RegexResult result, string two_letter_ISO_language_name, string file_name, string windows_system_path)
        {
            string value = result.value(0, 1);
            loadOneTTFFromTTForTTC(value, two_letter_ISO_language_name, file_name, windows_system_path, 0);
        }

        /// <summary>
        /// Splits a face name into a family name and style flags, then resolves the file and files
        /// the entry. "italic" and "oblique" are stripped wherever they occur and set the italic
        /// flag. "roman" is stripped unless the name starts with "times new roman". E.g. "arial
        /// bold italic" gives family "arial" with bold and italic set.
        /// </summary>
        void loadOneTTFFromTTForTTC(string basename, string two_letter_ISO_language_name, string file_name, string windows_system_path, int index_in_ttc_file)
        {
            FontDatabaseEntry entry = new FontDatabaseEntry(font_type.truetype);
            entry.name_in_registry = basename.ToLower();
            entry.name = entry.name_in_registry;
            entry.truetype_collection_index = index_in_ttc_file;
            string matchStyle = "bold";
            int style = this.positionOfBold(entry.name);
            bool atWordStart;
            if (style > -1)
            {
                atWordStart = true;
                // "bold" counts only at index 0 or 1, or after a space or hyphen. E.g. in "arial
                // semibold" the letter before "bold" is 'i', so the name keeps "semibold" and the
                // bold flag stays false.
                if ((style > 1) && (entry.name[style - 1] != ' ') && (entry.name[style - 1] != '-'))
                {
                    atWordStart = false;
                }
                if (atWordStart)
                {
                    entry.name = entry.name.Replace(matchStyle, "");
                    entry.bold = true;
                }
            }
            matchStyle = "italic";
            style = this.positionOfItalic(entry.name);
            if (style > -1)
            {
                entry.name = entry.name.Replace(matchStyle, "");
                entry.italic_or_oblique = true;
            }
            matchStyle = "oblique";
            style = this.positionOfOblique(entry.name);
            if (style > -1)
            {
                entry.name = entry.name.Replace(matchStyle, "");
                entry.italic_or_oblique = true;
            }
            entry.name = entry.name.Trim();
            // Checked after trimming, so "times new roman" keeps "roman" in its family name while
            // other names lose the word.
            if (entry.name.StartsWith("times new roman") == false)
            {
                matchStyle = "roman";
                style = this.positionOfRoman(entry.name);
                if (style > -1)
                {
                    entry.name = entry.name.Replace(matchStyle, "");
                }
            }
            if (entry.name != null)
            {
                // Collapses the double space left by a word removed from the middle, e.g. "foo
                // bold bar" becomes "foo  bar", then "foo bar".
                entry.name = entry.name.Replace("  ", " ").Trim();
            }
            string windows_fonts_dir = windows_system_path;
            if (windows_fonts_dir == null)
            {
                Logger.getLogger().severe("GetFolderPath returned null for System folder");
                return;
            }
            string fileNameInRegistry = file_name;
            // A file name whose second character is ':' is taken as an absolute drive path.
            // Anything else is resolved under the fonts folder of the Windows directory, e.g.
            // "arial.ttf" becomes "c:\windows\fonts\arial.ttf".
            if ((fileNameInRegistry.Length > 2) && (fileNameInRegistry[1] == ':'))
            {
                windows_fonts_dir = fileNameInRegistry;
            }
            else
            {
                windows_fonts_dir = windows_fonts_dir + "fonts" + this.DirectorySeparatorChar + file_name;
            }
            if (File.Exists(windows_fonts_dir))
            {
                // Paths containing "mapsym.ttf" are skipped without a log message.
                if (windows_fonts_dir.ToLower().IndexOf("mapsym.ttf") > -1)
                {
                    return;
                }
                entry.filename = windows_fonts_dir;
                if (entry.name != null)
                {
                    entry.name = entry.name.Trim();
                }
                addFont(entry);
            }
            else
            {
                Logger.getLogger().warning("failed to find font file named in registry '" + windows_fonts_dir + "'");
            }
        }

        /// <summary>
        /// A collection's registry name lists its faces joined by '&amp;'. Each face is loaded from
        /// the same file with a 1-based index in listing order, e.g. "a &amp; b" gives "a " at
        /// index 1 and " b" at index 2, and both are trimmed later.
        /// </summary>
        void loadTTC(RegexResult result, string two_letter_ISO_language_name, string file_name, string windows_system_path)
        {
            string value = result.value(0, 1);
            char[] separator = new char[] { '&' };
            string[] fonts = value.Split(separator);
            int i = 1;
            foreach (string font in fonts)
            {
                loadOneTTFFromTTForTTC(font, two_letter_ISO_language_name, file_name, windows_system_path, i);
                i++;
            }
        }

        /// <summary>
        /// Parses names as the TrueType loader does, but takes every value name with no
        /// "(TrueType)" filter. The value data must be a string array naming the .pfb and .pfm
        /// files, and both files must exist for the font to be added. If the key is absent, the
        /// method returns without logging.
        /// </summary>
        void loadFontData_Type1()
        {
            Microsoft.Win32.RegistryKey ek = Microsoft.Win32.Registry.LocalMachine;
            string key_name = getRegistryKey(false);
            Microsoft.Win32.RegistryKey ek2 = ek.OpenSubKey(key_name, false);
            if (ek2 == null)
            {
                return;
            }
            string[] names = ek2.GetValueNames();
            string windows_system_path = getWindowsDir();
            foreach (string name in names)
            {
                FontDatabaseEntry entry = new FontDatabaseEntry(font_type.type1);
                entry.name_in_registry = name.ToLower();
                entry.name = entry.name_in_registry;
                string matchStyle = "bold";
                int style = this.positionOfBold(entry.name);
                bool atWordStart;
                if (style > -1)
                {
                    atWordStart = true;
                    if ((style > 1) && (entry.name[style - 1] != ' ') && (entry.name[style - 1] != '-'))
                    {
                        atWordStart = false;
                    }
                    if (atWordStart)
                    {
                        entry.name = entry.name.Replace(matchStyle, "");
                        entry.bold = true;
                    }
                }
                matchStyle = "italic";
                style = this.positionOfItalic(entry.name);
                if (style > -1)
                {
                    entry.name = entry.name.Replace(matchStyle, "");
                    entry.italic_or_oblique = true;
                }
                matchStyle = "oblique";
                style = this.positionOfOblique(entry.name);
                if (style > -1)
                {
                    entry.name = entry.name.Replace(matchStyle, "");
                    entry.italic_or_oblique = true;
                }
                entry.name = entry.name.Trim();
                if (entry.name.StartsWith("times new roman") == false)
                {
                    matchStyle = "roman";
                    style = this.positionOfRoman(entry.name);
                    if (style > -1)
                    {
                        entry.name = entry.name.Replace(matchStyle, "");
                    }
                }
                if (entry.name != null)
                {
                    entry.name = entry.name.Replace("  ", " ").Trim();
                }
                object entry_value = ek2.GetValue(name);
                // Data that isn't a string array is logged and the name is skipped.
                if (entry_value is string[] == false)
                {
                    Logger.getLogger().info("did not load Type 1 font details from key " + key_name + "\\" + name + " entry is not a string[]");
                    continue;
                }
                string[] file_names = (string[])entry_value;
                {
                    string pfb_file_name = null;
                    string pfm_file_name = null;
                    // If several file names share an extension, the last one wins.
                    foreach (string file_name in file_names)
                    {
                        if (file_name != null)
                        {
                            if (file_name.ToLower().EndsWith(".pfb"))
                            {
                                pfb_file_name = file_name;
                            }
                            else if (file_name.ToLower().EndsWith(".pfm"))
                            {
                                pfm_file_name = file_name;
                            }
                        }
                    }
                    if ((pfb_file_name == null) || (pfm_file_name == null))
                    {
                        StringBuilder text = new StringBuilder();
                        text.Append("cannot find pfb and pfm file name for font " + name + " from (");
                        foreach (string file_name in file_names)
                        {
                            text.Append(" ").Append(file_name);
                        }
                        text.Append(")");
                        Logger.getLogger().info(text.ToString());
                        continue;
                    }
                    string fonts_dir = windows_system_path;
                    if (fonts_dir == null)
                    {
                        Logger.getLogger().severe("GetFolderPath returned null for System folder");
                        continue;
                    }
                    string windows_fonts_dir = fonts_dir;
                    string windows_fonts_pfmdir = fonts_dir;
                    // Same drive-path test as for TrueType; names of two characters or fewer are
                    // always resolved under the fonts folder.
                    if (pfb_file_name.Length > 2)
                    {
                        if (pfb_file_name[1] == ':')
                        {
                            windows_fonts_dir = pfb_file_name;
                        }
                        else
                        {
                            windows_fonts_dir = windows_fonts_dir + "fonts" + this.DirectorySeparatorChar + pfb_file_name;
                        }
                    }
                    else
                    {
                        windows_fonts_dir = windows_fonts_dir + "fonts" + this.DirectorySeparatorChar + pfb_file_name;
                    }
                    if (pfm_file_name.Length > 2)
                    {
                        if (pfm_file_name[1] == ':')
                        {
                            windows_fonts_pfmdir = pfm_file_name;
                        }
                        else
                        {
                            windows_fonts_pfmdir = windows_fonts_pfmdir + "fonts" + this.DirectorySeparatorChar + pfm_file_name;
                        }
                    }
                    else
                    {
                        windows_fonts_pfmdir = windows_fonts_pfmdir + "fonts" + this.DirectorySeparatorChar + pfm_file_name;
                    }
                    if (File.Exists(windows_fonts_dir) && File.Exists(windows_fonts_pfmdir))
                    {
                        entry.filename = windows_fonts_dir;
                        entry.filename_pfm = windows_fonts_pfmdir;
                        if (entry.name != null)
                        {
                            entry.name = entry.name.Trim();
                        }
                        addFont(entry);
                    }
                    else
                    {
                        Logger.getLogger().warning("failed to find font file named in registry '" + fonts_dir + "'");
                    }
                }
            }
        }

        /// <summary>
        /// Files an entry in its family's slot by style, and drops entries whose name is empty. A
        /// newly created family also gets the entry as its roman face, so a family first seen
        /// through its bold face has roman pointing at the bold file until a plain face replaces
        /// it. A later entry with the same family and style overwrites the earlier one.
        /// </summary>
        public void addFont(FontDatabaseEntry entry)
        {
            if (StringHelper.empty(entry.name))
            {
                return;
            }
            FontList list = (FontList)_fonts[entry.name];
            if (list == null)
            {
                list = new FontList();
                _fonts[entry.name] = list;
                list.roman = entry;
            }
            if (entry.bold && entry.italic_or_oblique)
            {
                list.bolditalic = entry;
            }
            else if (entry.bold)
            {
                list.bold = entry;
            }
            else if (entry.italic_or_oblique)
            {
                list.italic = entry;
            }
            else
            {
                list.roman = entry;
            }
        }
    }
}
