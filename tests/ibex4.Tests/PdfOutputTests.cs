/*
 * Checks the PDF writer's low-level output: zlib streams, the cross-reference table, TrueType and
 * built-in font metrics, change-bar placement, escapes for letters beyond Latin-1, a shading
 * dictionary default and rgb-icc colour fallback. Render wraps a flow in a 200pt page whose body
 * has 50pt side margins, so drawn positions can be checked against the body edges at x 50 and 150.
 * Most tests build a document and then search its raw bytes, streams or extracted text through the
 * Pdf helper.
 */
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ibex4.destinations.pdf;
using ibex4.fonts;
using ibex4.interfaces;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>Flate streams, the cross-reference table, TrueType files, the built-in font metrics, change bars, colours and shadings.</summary>
    public class PdfOutputTests
    {
        /// <summary>The streams of a 200pt wide page whose body runs from x 50 to 150.</summary>
        static string Render(string flow) => string.Join("\n", Pdf.Generate("<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='200pt' page-height='300pt'><fo:region-body margin-left='50pt' margin-right='50pt'/></fo:simple-page-master></fo:layout-master-set>"
            + "<fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body' font-family='Helvetica'>" + flow + "</fo:flow></fo:page-sequence></fo:root>").Streams());

        [Fact]
        public void FlateStreamsAreZlibThatInflatesBack()
        {
            // Five hundred similar operator lines give the compressor repetition to work on; only
            // the bytes matter for the round trip.
            byte[] data = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Range(0, 500).Select(i => "BT " + i + " Tj ET\n")));
            byte[] z = Flate.compress(data);
            // A zlib header starts with 0x78, deflate with a 32K window, and its two bytes read as
            // one big-endian number must be a multiple of 31.
            Assert.Equal(0x78, z[0]);
            Assert.Equal(0, (z[0] * 256 + z[1]) % 31);
            var output = new MemoryStream();
            // Skipping the 2-byte header and the 4-byte trailer leaves the bare deflate data that
            // DeflateStream reads.
            using (var d = new DeflateStream(new MemoryStream(z, 2, z.Length - 6), CompressionMode.Decompress)) d.CopyTo(output);
            Assert.Equal(data, output.ToArray());
            // This is Adler-32 over the uncompressed bytes: a starts at 1, both sums are taken
            // modulo 65521, and b goes in the high 16 bits.
            uint a = 1, b = 0;
            foreach (byte x in data) { a = (a + x) % 65521; b = (b + a) % 65521; }
            // zlib stores the checksum big-endian in the last four bytes.
            Assert.Equal(b << 16 | a, (uint)(z[z.Length - 4] << 24 | z[z.Length - 3] << 16 | z[z.Length - 2] << 8 | z[z.Length - 1]));
        }

        [Fact]
        public void CrossReferenceOffsetsPointAtTheirObjects()
        {
            string fo = "<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='200pt' page-height='300pt'><fo:region-body/></fo:simple-page-master></fo:layout-master-set>"
                + "<fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'><fo:block>One</fo:block><fo:block break-before='page'>Two</fo:block></fo:flow></fo:page-sequence></fo:root>";
            var pdf = new MemoryStream();
            new FODocument().generate(new MemoryStream(Encoding.UTF8.GetBytes(fo)), pdf, false);
            string raw = new Pdf(pdf.ToArray()).Raw;
            // The number after startxref at the end of the file is the byte offset of the xref
            // table.
            int xref = int.Parse(Regex.Match(raw, @"startxref\s+(\d+)\s+%%EOF\s*$").Groups[1].Value);
            // The table must begin exactly at that offset with a single subsection from object 0,
            // each entry a 10-digit offset, a 5-digit generation and f or n.
            Match table = Regex.Match(raw.Substring(xref), @"^xref\r?\n0 (\d+)\s*\r?\n((?:\d{10} \d{5} [fn]\s?\r?\n)+)trailer");
            Assert.True(table.Success);
            var entries = Regex.Matches(table.Groups[2].Value, @"(\d{10}) \d{5} ([fn])").Cast<Match>().ToList();
            Assert.Equal(int.Parse(table.Groups[1].Value), entries.Count);
            Assert.Contains("/Size " + entries.Count, raw.Substring(xref));
            // Entry 0 is the head of the free list, so it is marked f.
            Assert.Equal("f", entries[0].Groups[2].Value);
            // Each in-use entry must land exactly on "i 0 obj", so one miscounted byte in any
            // earlier object shifts the offsets and fails this loop.
            for (int i = 1; i < entries.Count; i++)
                Assert.StartsWith(i + " 0 obj", raw.Substring(int.Parse(entries[i].Groups[1].Value)));
        }

        [Fact]
        public void TrueTypeFileGivesNameUnitsAndGlyphWidths()
        {
            var reader = new TTFFileReader();
            reader.load(null, "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", TTFFileReader.TTC_NOT_A_COLLECTION);
            LogicalCompositeFont f = reader.makeUnicodeFont(null);
            Assert.Equal("DejaVuSans", f.getBaseFont());
            // DejaVu Sans has 2048 units per em, which scale to PDF's 1000; the A's advance of
            // 1401 becomes 1401 × 1000 / 2048 = 684.08, kept as 684.
            Assert.Equal(1000, f.getSource().getHeadTable().convertTTFToPDF(2048));
            Assert.Equal(684, f.getWidthOf('A', 0, 1)); // advance 1401 of 2048
            Assert.True(f.getSupportsCodePoint('€'));
        }

        [Theory]
        [InlineData("HELVETICA", 'A', 667)]
        [InlineData("HELVETICABOLD", 'A', 722)]
        [InlineData("COURIER", 'i', 600)]
        [InlineData("HELVETICA", 'i', 222)]
        public void BuiltInFontsMeasureByTheirMetrics(string font, char c, int width)
        {
            // Reflection reads the static FontFactory field named by each InlineData row.
            var f = (ILogicalFont)typeof(FontFactory).GetField(font).GetValue(null);
            Assert.Equal(width, f.getWidthOf(c, 0, 1));
            // The width scales linearly with the last argument, so 667 at 1 becomes 8004 at 12.
            Assert.Equal(width * 12, f.getWidthOf(c, 0, 12));
        }

        [Fact]
        public void BuiltInHelveticaKernsPairs()
        {
            // A followed by V is a kerned pair worth -70 thousandths, while a pair with no entry
            // gives 0.
            Assert.Equal(-70, FontFactory.HELVETICA.getKerningX('A', 'V'));
            Assert.Equal(0, FontFactory.HELVETICA.getKerningX('A', 'B'));
        }

        [Fact]
        public void ChangeBarsStandOnTheStartAndEndSidesOfLrTbText()
        {
            // {0} sets both the class and the colour, so each bar can be found by its fill
            // operator; {1} is the placement.
            string bar = "<fo:block><fo:change-bar-begin change-bar-class='{0}' change-bar-style='solid' change-bar-color='{0}' change-bar-width='2pt' change-bar-offset='4pt' change-bar-placement='{1}'/>A<fo:change-bar-end change-bar-class='{0}'/></fo:block>";
            string s = Render(string.Format(bar, "red", "start") + string.Format(bar, "blue", "end"));
            // The red start bar's x translation, taken from the cm before its 1 0 0 rg fill, must
            // fall in the left margin, and the blue end bar's in the right margin.
            Assert.InRange(double.Parse(Regex.Match(s, @"([-\d.]+) [-\d.]+ cm q 1 0 0 rg").Groups[1].Value, CultureInfo.InvariantCulture), 0, 50);
            Assert.InRange(double.Parse(Regex.Match(s, @"([-\d.]+) [-\d.]+ cm q 0 0 1 rg").Groups[1].Value, CultureInfo.InvariantCulture), 150, 200);
        }

        [Fact]
        public void LettersAbove255InABuiltInFontAreWrittenAsTheirTwoBytesInThreeDigitCodes()
        {
            // é is in Latin-1 and is written as octal 351; U+0105 and U+0141 are above 255 and are
            // written as their high and low bytes, \001\005 and \001\101.
            Assert.Contains("(A\\351\\001\\005\\001\\101B)", Render("<fo:block>A\u00e9\u0105\u0141B</fo:block>"));
        }

        class FunctionShading : ibex4.destinations.pdf.maths.shading.FunctionBasedShadingPattern
        {
            /// <summary>
            /// The constructor fills the dictionary with addEntries straight away so the test can
            /// query it.
            /// </summary>
            public FunctionShading() : base(null, null, false, null, null, null) { addEntries(null); }
        }

        [Fact]
        public void FunctionShadingWithoutADomainLeavesItToTheDefault()
        {
            Assert.False(new FunctionShading().contains(Names.DOMAIN)); // a type 1 domain has four numbers, not the [0 1] of types 2 and 3
        }

        [Fact]
        public void RgbIccColoursUseTheirRgbFallbackInAnRgbDocument()
        {
            string s = Render("<fo:block color='rgb-icc(0,128,0,rgb,0,0.5,0)'>A<fo:instream-foreign-object><svg xmlns='http://www.w3.org/2000/svg' width='9' height='9'><rect width='9' height='9' fill='rgb-icc(255,0,255,rgb,1,0,1)'/></svg></fo:instream-foreign-object></fo:block>");
            // Both colours come from their first three 0–255 numbers: 128 / 255 = 0.50196, written
            // as 0.502, and not the 0.5 given after "rgb".
            Assert.Contains("0 0.502 0 rg /Helv", s);
            Assert.Contains("1 0 1 rg 0 0 m", s);
        }
    }
}
