/*
 * Writes an XSL-FO document listing the font database to the given TextWriter, one line per write.
 * The document holds a 297mm by 210mm page with a heading block, then a five-column table for each
 * family whose name contains the pattern. Each table has a header row and one row per filled style
 * slot, showing the file paths, the font shorthand to use and a sample set in that font. The
 * writer is flushed at the end but not closed.
 */
using System;
using System.IO;
using ibex4.collections;
using ibex4.constants;
using ibex4.fonts;

namespace ibex4.fontdatabase
{
	public class FontDatabaseLister
	{
        /// <summary>
        /// Owned by the caller; the lister only writes to it and flushes it.
        /// </summary>
        TextWriter _writer;

        public FontDatabaseLister(TextWriter writer)
        {
            _writer = writer;
        }

        void write(string text)
        {
            _writer.WriteLine(text);
        }

        void flush()
        {
            _writer.Flush();
        }

        /// <summary>
        /// write a simple XSL FO document that lists the available fonts in human readable page format
        /// so that the renderer can then process that document. This allows exactly the same
        /// list to be generated no matter which platform is behind the rendering.
        /// </summary>
        public void writeListTo(string pattern)
        {
            write("<fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\" >");
            write("  <fo:layout-master-set>");
            write("     <fo:simple-page-master master-name=\"page\" page-width=\"297mm\" page-height=\"210mm\" >");
            write("     \t<fo:region-body margin=\"0.5in\" region-name=\"body\"/>");
            write("     </fo:simple-page-master>");
            write("  </fo:layout-master-set>");
            write("  <fo:page-sequence master-reference=\"page\" font-family=\"arial,sans-serif\">");
            write("  <fo:flow flow-name=\"body\">");
            // A null pattern lists every family. Any non-null pattern filters by substring, and an
            // empty pattern matches every name because IndexOf of an empty string is 0.
            if (pattern != null)
            {
                write("<fo:block space-before='3mm' space-after='3mm'>fonts matching pattern '"+pattern+"' </fo:block>");
            }
            else
            {
                write("<fo:block space-before='3mm' space-after='3mm'>all available fonts</fo:block>");
            }
            FontDatabase instance = FontDatabase.instance();
            IbexSortedList all = instance.getAll();
            // Enumerates the live table of the singleton. Aliases added by setFontSubstitution are
            // separate keys, so each gets its own table.
            foreach (System.Collections.DictionaryEntry item in all)
            {
                string aname = (string)item.Key;
                // '&' is escaped so names taken from collection files stay well-formed XML. The
                // escaped name is also what the pattern is matched against and what the font
                // specifiers use.
                if (aname.IndexOf("&") > -1)
                {
                    aname = aname.Replace("&", "&amp;");
                }
                if (pattern == null || (aname != null && aname.IndexOf(pattern) > -1))
                {
                    FontList font_list = (FontList)item.Value;
                    // startTable opens the table and its body and writes the header row; both are
                    // closed here after the style rows.
                    startTable(font_list, aname);
                    writeFontRow(font_list, aname);
                    write("</fo:table-body>");
                    write("</fo:table>");
                }
            }
            write("    </fo:flow>");
            write("  </fo:page-sequence>");
            write("</fo:root>");
            flush();
        }

        /// <summary>
        /// The name cell spans five rows: the header plus at most four style rows written by
        /// writeFontRow.
        /// </summary>
        void startTable(FontList record, string name)
        {
            write("<fo:table font='10pt helvetica' border='.2pt solid black' space-after='3mm' keep-together='always'>");
            write("<fo:table-column column-width='15%'/>");
            write("<fo:table-column column-width='5%'/>");
            write("<fo:table-column column-width='30%'/>");
            write("<fo:table-column column-width='25%'/>");
            write("<fo:table-column column-width='25%'/>");
            write("<fo:table-body>");
            write("<fo:table-row keep-together='always'>");
            write("<fo:table-cell number-rows-spanned='5' display-align='center' padding='3pt'>");
            write("<fo:block text-align='center' display-align='center'>" + name + "<fo:block/>");
            write("</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell padding='2pt'>");
            write("<fo:block></fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>file(s)</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>usage</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>example</fo:block>");
            write("</fo:table-cell>");
            write("</fo:table-row>");
        }

        /// <summary>
        /// For TrueType it writes the file path, followed by the collection index in brackets when
        /// the index is non-zero (collection faces start at 1). For Type 1 it writes the .pfb and
        /// .pfm paths on two lines. Built-in fonts get an empty block.
        /// </summary>
        void writeFileNames(FontDatabaseEntry entry)
        {
            write("<fo:block>");
            switch (entry.type)
            {
                case font_type.truetype:
                    write(entry.filename);
                    if (entry.truetype_collection_index != 0)
                    {
                        write("[" + entry.truetype_collection_index + "]");
                    }
                    break;

                case font_type.type1:
                    write(entry.filename + "<fo:block/>" + entry.filename_pfm);
                    break;

                case font_type.builtin:
                    break;
            }
            write("</fo:block>");
        }

        /// <summary>
        /// Writes up to four rows, labelled r, b, i and bi. Each row shows the slot's files, a
        /// shorthand of style, 10pt and family name, and that shorthand set in itself. Names
        /// containing a space are single-quoted, e.g. "bold 10pt 'times new roman'". Slots filled
        /// by fallbacks cached in getBestMatch are listed like real faces and repeat the fallback's
        /// files.
        /// </summary>
        void writeFontRow(FontList record, string name)
        {
            string font_specifier;
            if (record.roman != null)
            {
                font_specifier = "10pt ";
                if (name.IndexOf(" ") > -1)
                {
                    font_specifier = font_specifier + "'" + name + "'";
                }
                else
                {
                    font_specifier += name;
                }
                write("<fo:table-row keep-together='always'>");
                write("<fo:table-cell font=\"italic 9pt times\" padding=\"2pt\"><fo:block text-align=\"right\">r</fo:block></fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                writeFileNames(record.roman);
                write("</fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                write("<fo:block>" + font_specifier + "</fo:block>");
                write("</fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                // The font attribute uses double quotes so the single-quoted family name can nest
                // inside it.
                write("<fo:block font=\"" + font_specifier + "\">" + font_specifier + "</fo:block>");
                write("</fo:table-cell>");
                write("</fo:table-row>");
            }
            if (record.bold != null)
            {
                write("<fo:table-row keep-together='always'>");
                string bold_specifier = "bold 10pt ";
                if (name.IndexOf(" ") > -1)
                {
                    bold_specifier = bold_specifier + "'" + name + "'";
                }
                else
                {
                    bold_specifier += name;
                }
                write("<fo:table-cell font=\"italic 9pt times\" padding=\"2pt\"><fo:block text-align=\"right\">b</fo:block></fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                writeFileNames(record.bold);
                write("</fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                write("<fo:block>" + bold_specifier + "</fo:block>");
                write("</fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                write("<fo:block font=\"" + bold_specifier + "\">" + bold_specifier + "</fo:block>");
                write("</fo:table-cell>");
                write("</fo:table-row>");
            }
            if (record.italic != null)
            {
                write("<fo:table-row keep-together='always'>");
                string italic_specifier = "italic 10pt ";
                if (name.IndexOf(" ") > -1)
                {
                    italic_specifier = italic_specifier + "'" + name + "'";
                }
                else
                {
                    italic_specifier += name;
                }
                write("<fo:table-cell font=\"italic 9pt times\" padding=\"2pt\"><fo:block text-align=\"right\">i</fo:block></fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                writeFileNames(record.italic);
                write("</fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                write("<fo:block>" + italic_specifier + "</fo:block>");
                write("</fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                write("<fo:block font=\"" + italic_specifier + "\">" + italic_specifier + "</fo:block>");
                write("</fo:table-cell>");
                write("</fo:table-row>");
            }
            if (record.bolditalic != null)
            {
                write("<fo:table-row keep-together='always'>");
                string bolditalic_specifier = "bold italic 10pt ";
                if (name.IndexOf(" ") > -1)
                {
                    bolditalic_specifier = bolditalic_specifier + "'" + name + "'";
                }
                else
                {
                    bolditalic_specifier += name;
                }
                write("<fo:table-cell font=\"italic 9pt times\" padding=\"2pt\"><fo:block text-align=\"right\">bi</fo:block></fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                writeFileNames(record.bolditalic);
                write("</fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                write("<fo:block>" + bolditalic_specifier + "</fo:block>");
                write("</fo:table-cell>");
                write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
                write("<fo:block font=\"" + bolditalic_specifier + "\">" + bolditalic_specifier + "</fo:block>");
                write("</fo:table-cell>");
                write("</fo:table-row>");
            }
        }
    }
}
