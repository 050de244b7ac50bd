/*
 * Writes an XSL-FO document to a caller-supplied TextWriter that lists fonts as a printable
 * catalogue, with one table per font family. writeListTo emits the page setup, then tables for the
 * built-in PDF fonts, then a rule if any of them matched, then tables for every entry the
 * FontDatabase singleton returns, all filtered by an optional substring pattern. startTable opens
 * each table, writeFontRow fills it and writeListTo closes it, so the three must run in that
 * order. The output is flushed at the end, but the writer is not closed.
 */
using System;
using System.IO;
using System.Collections;

using torbera.fonts;

namespace xslfo {
   public class FontDatabaseLister {
      /// <summary>
      /// The caller owns this writer; this class only writes lines to it and flushes it.
      /// </summary>
      private TextWriter _writer;
      public FontDatabaseLister(TextWriter writer) {
         _writer=writer;
      }
      private void write(string text) {
         _writer.WriteLine(text);
      }

      private void flush() {
         _writer.Flush();
      }
         
      /// <summary>
      /// A null pattern lists everything; otherwise a font is listed only if its name contains the
      /// pattern as a case-sensitive substring, so "Times" does not match "times".
      /// </summary>
      public void writeListTo(string pattern) {
         write("<fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\" >");
         write("  <fo:layout-master-set>");
         write("     <fo:simple-page-master master-name=\"page\">");
         write("     \t<fo:region-body margin=\"0.5in\" region-name=\"body\"/>");
         write("     </fo:simple-page-master>");
         write("  </fo:layout-master-set>");
         write("  <fo:page-sequence master-reference=\"page\" font-family=\"arial,sans-serif\">");
         write("  <fo:flow flow-name=\"body\">");
         if (pattern != null) {
            write("<fo:block space-before='3mm' space-after='3mm'>fonts matching pattern '" + pattern + "' </fo:block>");
         } else {
            write("<fo:block space-before='3mm' space-after='3mm'>all available fonts</fo:block>");
         }
         bool foundstandard = false;
         // These are listed even though they are not in the font database; their tables are built
         // from a fresh FontDatabaseEntry.
         string[] builtinfonts = {
            "times", "helvetica", "courier",
            "symbol", "zapfdingbats" };
         FontListRecord flr;
         foreach (string fontname in builtinfonts) {
            if ((pattern == null) || (fontname.IndexOf(pattern) != -1)) {
               startTable(fontname);
               flr = new FontListRecord();
               flr.roman = new FontDatabaseEntry();
               // Symbol and zapfdingbats get only a roman row; the other three reuse the same
               // entry for bold, italic and bold italic, which gives four rows each.
               if (!fontname.Equals("symbol") && !fontname.Equals("zapfdingbats")) {
                  flr.bold = flr.bolditalic = flr.italic = flr.roman;
               }        
               writeFontRow(flr, fontname);
               write("</fo:table-body>");
               write("</fo:table>");
               foundstandard=true;
            }
         }
         // The rule that separates built-in fonts from database fonts appears only when at least
         // one built-in font matched.
         if (foundstandard) {
            write("<fo:block space-after='3mm'><fo:leader  rule-thickness=\"5pt\" leader-length=\"100%\" leader-pattern=\"rule\"/></fo:block>");
         }
         FontDatabase fontDatabase = FontDatabase.instance();
         SortedList list = fontDatabase.getAll();
         foreach (DictionaryEntry dicentry in list) {
            string fontname = (string)dicentry.Key;
            // Ampersands are escaped before matching and output, so a key A&B is matched as
            // A&amp;B: the pattern "&B" no longer matches, while "&" still does.
            if (fontname.IndexOf("&") != -1) {
               fontname = fontname.Replace("&", "&amp;");
            }
            if ((pattern == null) || ((fontname != null) && (fontname.IndexOf(pattern) != -1))) {
               startTable(fontname);
               // Database values must be FontListRecord objects; the cast throws otherwise.
               flr = (FontListRecord)dicentry.Value;
               writeFontRow(flr, fontname);
               write("</fo:table-body>");
               write("</fo:table>");
            }
         }
         write("    </fo:flow>");
         write("  </fo:page-sequence>");
         write("</fo:root>");
         // Flushing makes sure buffered output reaches the underlying stream before the caller
         // reads or closes it.
         flush();
      }

      /// <summary>
      /// Opens a four-column table and writes its header row; the table-body is left open for
      /// writeFontRow, and the caller closes it.
      /// </summary>
      private void startTable(string name) {
         write("<fo:table font='10pt helvetica' border='.2pt solid black' space-after='3mm' keep-together='always'>");
         write("<fo:table-column column-width='20%'/>");
         write("<fo:table-column column-width='30%'/>");
         write("<fo:table-column column-width='25%'/>");
         write("<fo:table-column column-width='25%'/>");
         write("<fo:table-body>");
         write("<fo:table-row keep-together='always'>");
         // Spans five rows: the header row plus at most four style rows from writeFontRow.
         write("<fo:table-cell number-rows-spanned='5' display-align='center' padding='3pt'>");
         write("<fo:block text-align='center' display-align='center'>" + name + "</fo:block>");
         write("</fo:table-cell>");
         write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
         write("<fo:block>file</fo:block>");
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
      /// Writes one row for each non-null style, in the order roman, bold, italic, bold italic.
      /// Each row shows the file name, the font shorthand and a sample set in that shorthand.
      /// </summary>
      private void writeFontRow(FontListRecord record, string name) {
         if (record.roman != null) {
            write("<fo:table-row keep-together='always'>");
            // Names that contain a space are quoted so the shorthand parses; for example, Times
            // New Roman gives 10pt 'Times New Roman', while arial gives 10pt arial.
            string fontdesig="10pt ";
            if (name.IndexOf(" ") > -1) {
               fontdesig=fontdesig + "'" + name + "'";
            } else {
               fontdesig=fontdesig + name;
            }
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>" + record.roman.filename + "</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>" + fontdesig + "</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            // The sample block uses the shorthand as its own font property, so the example text
            // renders in the font being listed.
            write("<fo:block font=\"" + fontdesig + "\">" + fontdesig + "</fo:block>");
            write("</fo:table-cell>");
            write("</fo:table-row>");
         }
         if (record.bold != null) {
            write("<fo:table-row keep-together='always'>");
            string fontdesig="bold 10pt ";
            if (name.IndexOf(" ") > -1) {
               fontdesig=fontdesig + "'" + name + "'";
            } else {
               fontdesig=fontdesig + name;
            }
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>" + record.bold.filename + "</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>" + fontdesig + "</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block font=\"" + fontdesig + "\">" + fontdesig + "</fo:block>");
            write("</fo:table-cell>");
            write("</fo:table-row>");
         }
         if (record.italic != null) {
            write("<fo:table-row keep-together='always'>");
            string fontdesig="italic 10pt ";
            if (name.IndexOf(" ") > -1) {
               fontdesig=fontdesig + "'" + name + "'";
            } else {
               fontdesig=fontdesig + name;
            }
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>" + record.italic.filename + "</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>" + fontdesig + "</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block font=\"" + fontdesig + "\">" + fontdesig + "</fo:block>");
            write("</fo:table-cell>");
            write("</fo:table-row>");
         }
         if (record.bolditalic != null) {
            write("<fo:table-row keep-together='always'>");
            // Bold and italic combine in one prefix, giving for example bold italic 10pt courier.
            string fontdesig="bold italic 10pt ";
            if (name.IndexOf(" ") > -1) {
               fontdesig=fontdesig + "'" + name + "'";
            } else {
               fontdesig=fontdesig + name;
            }
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>" + record.bolditalic.filename + "</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block>" + fontdesig + "</fo:block>");
            write("</fo:table-cell>");
            write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
            write("<fo:block font=\"" + fontdesig + "\">" + fontdesig + "</fo:block>");
            write("</fo:table-cell>");
            write("</fo:table-row>");
         }
      }
   }
}
