/*
 * Checks that TrueType fonts given by file path, or as bytes through a callback, are embedded
 * whole or subset, measured, kerned and written as extractable text, and that unknown or failed
 * fonts fall back to Helvetica with a log line. Run wraps a body in a 300pt-wide page with no body
 * margins in the named family; its default body is a justified Latin paragraph, a bold Greek block
 * and a Cyrillic block. The static constructor attaches a handler that copies the logger's
 * messages into Log, which tests search as text. LineWidths rebuilds each TJ line's width from the
 * font's /W array so justification can be checked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ibex4.logging;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>TrueType fonts (Debian's fonts-dejavu-core) are found, measured, embedded and subset.</summary>
    public class TrueTypeFontTests
    {
        const string Dir = "/usr/share/fonts/truetype/dejavu/";
        /// <summary>
        /// Log is static and the handler is added once, so messages from every test build up in it;
        /// assertions therefore only test for a line being present.
        /// </summary>
        static readonly MemoryStream Log = new MemoryStream();
        static TrueTypeFontTests() { Logger.getLogger().addHandler(new StreamHandler(Log)); }
        static string Logged => Encoding.UTF8.GetString(Log.ToArray());

        /// <summary>
        /// The text opens with pairs such as AV, VA, Wa and To so that kerning adjustments appear.
        /// </summary>
        const string Latin = "AVATAR Wave To. The formatter reads the document, lays out each block into lines and pages, and writes them.";
        const string Greek = "Ελληνικά κείμενο", Cyrillic = "Кириллица текст";

        /// <summary>
        /// With no body margins a justified line should measure about the full 300pt page width.
        /// </summary>
        static Pdf Run(FODocument doc, string family, string body = null)
        {
            string fo = "<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='300pt' page-height='400pt'><fo:region-body/></fo:simple-page-master></fo:layout-master-set><fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body' font-family='" + family + "' font-size='12pt'>"
                + (body ?? "<fo:block text-align='justify'>" + Latin + "</fo:block><fo:block font-weight='bold'>" + Greek + "</fo:block><fo:block>" + Cyrillic + "</fo:block>") + "</fo:flow></fo:page-sequence></fo:root>";
            return Pdf.Generate(fo, doc);
        }

        static string NoSpaces(string s) => s.Replace(" ", "");
        /// <summary>
        /// /Length1 is the length of each embedded TrueType program before stream compression.
        /// </summary>
        static IEnumerable<int> FontFileLengths(Pdf pdf) => Regex.Matches(pdf.Raw, @"/Length1 (\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value));
        /// <summary>
        /// A number with no minus sign standing between two hex strings in a TJ array counts as a
        /// kerning adjustment.
        /// </summary>
        static bool Kerned(Pdf pdf) => pdf.ContentStreams().Any(s => Regex.IsMatch(s, @"> ?\d+(\.\d+)? ?<"));

        /// <summary>The width of each text line shown in a TrueType font: its glyphs' /W widths less the TJ adjustments.</summary>
        static double[] LineWidths(Pdf pdf)
        {
            Func<string, double> num = s => double.Parse(s, CultureInfo.InvariantCulture);
            // Each match yields the font resource name, the size and the TJ array; [^\[]* lets
            // other operators sit between Tf and the array.
            return Regex.Matches(string.Concat(pdf.ContentStreams()), @"/(F-\d+) ([\d.]+) Tf[^\[]*\[(.*?)\] TJ").Cast<Match>().Select(m =>
            {
                string font = pdf.Object(int.Parse(Regex.Match(pdf.Raw, "/" + m.Groups[1].Value + @"\s+(\d+) 0 R").Groups[1].Value));
                // The Type 0 font leads to its descendant font, whose first /W run, starting at
                // glyph 0, gives w[i] as the width of glyph id i.
                double[] w = Regex.Match(pdf.Object(int.Parse(Regex.Match(font, @"/DescendantFonts \[(\d+) 0 R").Groups[1].Value)), @"/W \[0 \[([^\]]*)\]")
                    .Groups[1].Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(num).ToArray();
                // Each four hex digits are one glyph id; numbers are subtracted because a positive
                // adjustment pulls the next glyph back. The thousandths are then scaled by size,
                // so 25000 at 12pt gives 300pt.
                return Regex.Matches(m.Groups[3].Value, @"<([0-9A-F]+)>|(-?[\d.]+)").Cast<Match>().Sum(t => t.Groups[1].Success
                    ? Enumerable.Range(0, t.Groups[1].Length / 4).Sum(i => w[Convert.ToInt32(t.Groups[1].Value.Substring(i * 4, 4), 16)])
                    : -num(t.Groups[2].Value)) * num(m.Groups[2].Value) / 1000;
            }).ToArray();
        }

        [Fact]
        public void FontFromPathIsEmbeddedSubsetMeasuredKernedAndExtractable()
        {
            var doc = new FODocument();
            doc.setNonRegistryFontIdentifier("J13 Path Sans", false, false, true, Dir + "DejaVuSans.ttf");
            // Registering the Bold file under the same family serves the font-weight='bold' Greek
            // block.
            doc.setNonRegistryFontIdentifier("J13 Path Sans", true, false, true, Dir + "DejaVuSans-Bold.ttf");
            var pdf = Run(doc, "J13 Path Sans");
            Assert.Contains("/BaseFont /SUBSET+DejaVuSans ", pdf.Raw);
            Assert.Contains("/BaseFont /SUBSET+DejaVuSansBold ", pdf.Raw);
            Assert.Equal(2, Regex.Matches(pdf.Raw, "/FontFile2 ").Count);
            Assert.All(FontFileLengths(pdf), n => Assert.InRange(n, 1000, 30000));
            // The extracted hex text is compared with spaces stripped from all three blocks.
            Assert.Equal(NoSpaces(Latin + Greek + Cyrillic), pdf.HexText);
            Assert.True(Kerned(pdf));
            double[] lines = LineWidths(pdf);
            Assert.True(lines.Length > 3);
            // The last three lines are left out: the paragraph's final line and the one-line Greek
            // and Cyrillic blocks are not justified.
            Assert.All(lines.Take(lines.Length - 3), w => Assert.InRange(w, 299, 300.01)); // justified lines end flush
        }

        [Fact]
        public void SubsetFontHasAValidTableDirectoryHeader()
        {
            var doc = new FODocument();
            doc.setNonRegistryFontIdentifier("J13 Header Sans", false, false, true, Dir + "DejaVuSans.ttf");
            var pdf = Run(doc, "J13 Header Sans", "<fo:block>Header</fo:block>");
            // ISO-8859-1 turns each char of the stream back into one byte, giving the font
            // program's bytes.
            byte[] ttf = Encoding.GetEncoding("ISO-8859-1").GetBytes(Pdf.StreamOf(pdf.Object(int.Parse(Regex.Match(pdf.Raw, @"/FontFile2 (\d+) 0 R").Groups[1].Value))));
            int U(int at) => ttf[at] << 8 | ttf[at + 1];
            // n is numTables at offset 4, and the loop leaves log at floor(log2 n); for 20 tables
            // it stops at 4, since 2 << 4 = 32 > 20.
            int n = U(4), log = 0;
            while (2 << log <= n) log++;
            // searchRange is 16 · 2^log, entrySelector is log and rangeShift is 16n − searchRange;
            // for 20 tables these are 256, 4 and 64.
            Assert.Equal(new[] { 16 << log, log, n * 16 - (16 << log) }, new[] { U(6), U(8), U(10) });
        }

        [Fact]
        public void JustifiedHebrewParagraphLeavesItsLastLineUnstretched()
        {
            var doc = new FODocument();
            doc.setNonRegistryFontIdentifier("J13 Path Sans", false, false, true, Dir + "DejaVuSans.ttf");
            // The 28 Hebrew words make a paragraph long enough to wrap.
            string hebrew = string.Join(" ", Enumerable.Repeat("\u05e9\u05dc\u05d5\u05dd \u05e2\u05d5\u05dc\u05dd", 14));
            double[] lines = LineWidths(Run(doc, "J13 Path Sans", "<fo:block text-align='justify'>" + hebrew + "</fo:block>"));
            Assert.Equal(3, lines.Length); // reordered by the bidi algorithm into new lines
            Assert.All(lines.Take(2), w => Assert.InRange(w, 299, 300.01));
            Assert.InRange(lines[2], 200, 280); // the last line keeps its own word spaces
        }

        [Fact]
        public void WholeFontWhenSubsettingIsOffAndNoKerningWhenDisabled()
        {
            var doc = new FODocument();
            // With subsetting off, the font keeps its own name without the SUBSET+ prefix, and
            // /Length1 equals the size of the file on disk.
            doc.Settings.SubsetFonts = false;
            doc.setNonRegistryFontIdentifier("J13 Whole Sans", false, false, true, Dir + "DejaVuSans.ttf");
            var pdf = Run(doc, "J13 Whole Sans", "<fo:block>" + Greek + "</fo:block>");
            Assert.Contains("/BaseFont /DejaVuSans ", pdf.Raw);
            Assert.Equal(new FileInfo(Dir + "DejaVuSans.ttf").Length, FontFileLengths(pdf).Single());
            Assert.Equal(NoSpaces(Greek), pdf.HexText);

            // The kerning setting is tried on a new document, with the family registered again.
            doc = new FODocument();
            doc.Settings.DisableKerning = true;
            doc.setNonRegistryFontIdentifier("J13 Whole Sans", false, false, true, Dir + "DejaVuSans.ttf");
            pdf = Run(doc, "J13 Whole Sans", "<fo:block>" + Latin + "</fo:block>");
            // With kerning off no adjustment appears between glyph runs, yet the text still
            // extracts in full.
            Assert.False(Kerned(pdf));
            Assert.Equal(NoSpaces(Latin), pdf.HexText);
        }

        /// <summary>
        /// Fonts records every id it is asked for and returns bytes only for "dejavu-bytes"; any
        /// other id gets null, the failed load.
        /// </summary>
        class Fonts : IFontCallback
        {
            public readonly List<string> Asked = new List<string>();
            public byte[] getFont(string id) { Asked.Add(id); return id == "dejavu-bytes" ? File.ReadAllBytes(Dir + "DejaVuSans.ttf") : null; }
        }

        [Fact]
        public void CallbackGivesTheBytesAndAFailedLoadFallsBackToHelvetica()
        {
            var doc = new FODocument();
            var fonts = new Fonts();
            doc.setFontCallback(fonts);
            doc.setNonRegistryFontIdentifier("J13 Callback Sans", false, false, true, "dejavu-bytes");
            doc.setNonRegistryFontIdentifier("J13 Callback Broken", false, false, true, "no-bytes");
            var pdf = Run(doc, "J13 Callback Sans", "<fo:block>" + Cyrillic + "</fo:block><fo:block font-family='J13 Callback Broken'>Plain</fo:block>");
            // Each registered id is asked for exactly once, in registration order.
            Assert.Equal(new[] { "dejavu-bytes", "no-bytes" }, fonts.Asked);
            Assert.Contains("/BaseFont /SUBSET+DejaVuSans ", pdf.Raw);
            Assert.Equal(NoSpaces(Cyrillic), pdf.HexText);
            Assert.Contains("/BaseFont /Helvetica ", pdf.Raw);
            Assert.Contains("Plain", pdf.Text);
            // The log line names the lowercased family with weight and style joined by "+" and
            // gives the id as the file.
            Assert.Contains("Failed to load truetype font j13 callback broken+normal+normal from file no-bytes using Helvetica", Logged);
        }

        [Fact]
        public void BoldItalicWithOnlyAnItalicFaceIsFakeBoldInEveryDocument()
        {
            for (int i = 0; i < 2; i++) // the font database is process-wide and keeps the fallback
            {
                var doc = new FODocument();
                doc.setNonRegistryFontIdentifier("J35 Fake Bold Sans", false, false, true, Dir + "DejaVuSans.ttf");
                // Only regular and italic faces exist, so a bold italic request gets the oblique
                // file with bold simulated.
                doc.setNonRegistryFontIdentifier("J35 Fake Bold Sans", false, true, true, Dir + "DejaVuSans-Oblique.ttf");
                var pdf = Run(doc, "J35 Fake Bold Sans", "<fo:block font-weight='bold' font-style='italic'>Both</fo:block>");
                Assert.Contains("/BaseFont /SUBSET+DejaVuSansOblique ", pdf.Raw);
                // " 2 Tr" sets text rendering mode 2, fill then stroke, which thickens the oblique
                // glyphs.
                Assert.Contains(" 2 Tr", string.Concat(pdf.ContentStreams()));
            }
        }

        [Fact]
        public void UnknownFamilyFallsBackToHelveticaWithItsLogLine()
        {
            var doc = new FODocument();
            doc.setNonRegistryFontIdentifier("J13 Known Sans", false, false, true, Dir + "DejaVuSans.ttf");
            // An unknown family at normal and bold weight falls back to Helvetica and
            // Helvetica-Bold; the third block lists a known family second.
            var pdf = Run(doc, "J13 Unknown", "<fo:block>Plain</fo:block><fo:block font-weight='bold'>Bold</fo:block><fo:block font-family='J13 Unknown, J13 Known Sans'>Ab " + Greek + "</fo:block>");
            Assert.Contains("no font found for name='j13 unknown' weight='normal' style='normal'", Logged);
            Assert.Contains("/BaseFont /Helvetica ", pdf.Raw);
            Assert.Contains("/BaseFont /Helvetica-Bold ", pdf.Raw);
            // "Ab" from the third block stays in Helvetica, since the hex text holds only the
            // Greek.
            Assert.Contains("PlainBoldAb", NoSpaces(pdf.Text));
            Assert.Equal(NoSpaces(Greek), pdf.HexText); // letters Helvetica lacks come from the next family in the list
        }
    }
}
