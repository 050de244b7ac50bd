/*
 * Renders small XSL-FO documents through Pdf.Generate and checks where tables, lists, footnotes,
 * floats, leaders, links, bookmarks, index citations, flow maps, block containers, keeps, columns,
 * borders, marginalia and turned pages put their content. Render wraps a flow in a single A4
 * master with 15mm margins and a 15mm region-before; At finds text in the content streams by the
 * cm translation and Tm x in front of its first show. Most assertions compare positions in points,
 * so 30mm is 85.04pt and the 180mm body width is 510.24pt, and they depend on the exact operator
 * text the PDF writer emits.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>Tables, lists and page-level objects, rendered through FODocument.</summary>
    public class LayoutObjectsTests
    {
        /// <summary>
        /// statics goes inside the page sequence before the flow, tree between the
        /// layout-master-set and the page sequence, more after the page sequence, and body replaces
        /// the attributes of region-body.
        /// </summary>
        static Pdf Render(string flow, string statics = "", string tree = "", string more = "", string body = "margin-top='20mm'")
        {
            string fo = "<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='210mm'"
                + " page-height='297mm' margin='15mm'><fo:region-body " + body + "/><fo:region-before extent='15mm'/></fo:simple-page-master></fo:layout-master-set>" + tree + "<fo:page-sequence master-reference='p'>" + statics
                + "<fo:flow flow-name='xsl-region-body'>" + flow + "</fo:flow></fo:page-sequence>" + more + "</fo:root>";
            return Pdf.Generate(fo);
        }

        /// <summary>Where the text object that shows s first starts: its translation plus its Tm x.</summary>
        static double[] At(Pdf pdf, string s)
        {
            // Takes the first text object whose show array opens with exactly s: group 1 is the
            // six numbers of its cm and group 2 the Tm x; the lazy [^\]]*? keeps the match from
            // running past the object's first array. If s is not found the groups are empty and
            // the parse below throws.
            Match m = Regex.Match(string.Concat(pdf.Streams()), @"q ([-\d. ]+) cm BT[^\]]*? ([-\d.]+) [-\d.]+ Tm\[\(" + Regex.Escape(s) + @"\)");
            double[] n = m.Groups[1].Value.Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            // x is the cm e translation plus the Tm x; y is the cm f translation alone, so lines
            // sharing a baseline give equal y.
            return new[] { n[4] + double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), n[5] };
        }

        /// <summary>
        /// a is spliced straight after the tag name, so it must start with a space.
        /// </summary>
        static string Cell(string s, string a = "") => "<fo:table-cell" + a + "><fo:block>" + s + "</fo:block></fo:table-cell>";

        [Fact]
        public void TableRepeatsItsHeaderAndPlacesColumnsAndSpans()
        {
            // 120 filler rows after the spanned rows push the table onto three pages.
            string rows = string.Concat(Enumerable.Range(0, 120).Select(i => "<fo:table-row>" + Cell("r" + i) + Cell("x") + Cell("y") + "</fo:table-row>"));
            var pdf = Render("<fo:table border-collapse='collapse' border='2pt solid blue'><fo:table-column column-width='30mm'/><fo:table-column column-width='proportional-column-width(1)'/>"
                + "<fo:table-column column-width='proportional-column-width(3)'/><fo:table-header><fo:table-row>" + Cell("Head") + "</fo:table-row></fo:table-header><fo:table-body>"
                + "<fo:table-row>" + Cell("RS", " number-rows-spanned='2' border='1pt solid red'") + Cell("CS", " number-columns-spanned='2'") + "</fo:table-row>"
                + "<fo:table-row>" + Cell("B2") + Cell("C2") + "</fo:table-row>" + rows + "</fo:table-body></fo:table>");
            Assert.Equal(3, pdf.PageCount);
            foreach (var p in pdf.PageStrings()) // the header row first on each page, then the rows
                Assert.InRange(p.IndexOf("Head"), 0, p.FindIndex(s => Regex.IsMatch(s, @"^r\d")) - 1);
            // a, b and c are the x of the first, second and third columns; B2 sits in the second
            // column because RS still covers the first in that row.
            double a = At(pdf, "RS")[0], b = At(pdf, "B2")[0], c = At(pdf, "C2")[0];
            Assert.Equal(85.04, b - a + 1, 1); // 30mm, less the 1pt start border of RS
            Assert.Equal((510.24 - 85.04) / 4, c - b, 1); // 1 : 3 of what is left
            Assert.Equal(At(pdf, "B2")[1], At(pdf, "C2")[1]);
            // CS spans the second and third columns, so it starts where B2 does.
            Assert.Equal(b, At(pdf, "CS")[0]);
            // RS belongs to the row above B2, so its baseline is higher on the page.
            Assert.True(At(pdf, "RS")[1] > At(pdf, "B2")[1]);
            string page1 = pdf.Streams().First(s => s.Contains("(RS)"));
            Assert.Contains("1 0 0 RG", page1); // the cell's own border
            Assert.Contains("0 0 1 RG", page1); // the table's border, collapsed onto the outer cells
        }

        [Fact]
        public void CellsOfRowsWithoutRowElementsSkipTheColumnASpanStillCovers()
        {
            // number-columns-repeated turns one 30mm column into three.
            string cols = "<fo:table-column column-width='30mm' number-columns-repeated='3'/>";
            // No table-row elements: starts-row opens the second and third rows, and SD must skip
            // the first column, which SA still covers, so it lands under SB.
            var pdf = Render("<fo:table>" + cols + "<fo:table-body>" + Cell("SA", " number-rows-spanned='2'") + Cell("SB") + Cell("SC")
                + Cell("SD", " starts-row='true'") + Cell("SE") + Cell("SF", " starts-row='true'") + "</fo:table-body></fo:table>");
            Assert.Equal(At(pdf, "SB")[0], At(pdf, "SD")[0]);
            // ends-row on C makes D open the next row, which again must skip the column A covers;
            // the check runs for header, footer and body.
            string part(string p) => Cell(p + "A", " number-rows-spanned='2'") + Cell(p + "B") + Cell(p + "C", " ends-row='true'") + Cell(p + "D");
            pdf = Render("<fo:table>" + cols + "<fo:table-header>" + part("H") + "</fo:table-header><fo:table-footer>" + part("F")
                + "</fo:table-footer><fo:table-body>" + part("B") + "</fo:table-body></fo:table>");
            foreach (string p in new[] { "H", "F", "B" })
                Assert.Equal(At(pdf, p + "B")[0], At(pdf, p + "D")[0]);
        }

        [Fact]
        public void NestedListsIndentBodiesByTheirListBlocks()
        {
            // label-end() and body-start() tie the label and body widths to the list's settings.
            string item(string label, string body, string inner = "") => "<fo:list-item><fo:list-item-label end-indent='label-end()'><fo:block>" + label
                + "</fo:block></fo:list-item-label><fo:list-item-body start-indent='body-start()'><fo:block>" + body + "</fo:block>" + inner + "</fo:list-item-body></fo:list-item>";
            var pdf = Render("<fo:list-block>" + item("*", "Outer", "<fo:list-block>" + item("1.", "Inner") + "</fo:list-block>") + "</fo:list-block>");
            double x = At(pdf, "*")[0];
            // The test expects each body 24pt right of its label; the inner list lies inside the
            // outer body, so its label lines up with Outer and its body sits 24pt further, at x +
            // 48.
            Assert.Equal(new[] { x + 24, x + 24, x + 48 }, new[] { At(pdf, "Outer")[0], At(pdf, "1.")[0], At(pdf, "Inner")[0] });
            Assert.True(At(pdf, "1.")[1] < At(pdf, "Outer")[1]);
            // 50% of the 510.24pt body width gives 255.12pt between the label start and the body
            // start.
            pdf = Render("<fo:list-block provisional-distance-between-starts='50%'>" + item("*", "Half") + "</fo:list-block>");
            Assert.Equal(At(pdf, "*")[0] + 255.12, At(pdf, "Half")[0], 1); // half the 180mm width, not of the height
        }

        [Fact]
        public void FootnoteFloatMarkerAndLeaderLandWhereTheyBelong()
        {
            // Twelve copies give enough text to run several lines beside the float.
            string text = string.Concat(Enumerable.Repeat("Body text beside the float. ", 12));
            // Page 1 holds a marker, a footnote, a dotted leader line and a start float; the block
            // with break-before opens page 2 with a second marker, and region-before retrieves
            // class m on each page.
            var pdf = Render("<fo:block><fo:marker marker-class-name='m'>MarkOne</fo:marker>Cite<fo:footnote><fo:inline>1</fo:inline><fo:footnote-body><fo:block>Note</fo:block></fo:footnote-body></fo:footnote></fo:block>"
                + "<fo:block text-align-last='justify'>Entry<fo:leader leader-pattern='dots'/>7</fo:block>"
                + "<fo:block><fo:float float='start'><fo:block-container inline-progression-dimension='30mm'><fo:block>F1</fo:block><fo:block>F2</fo:block></fo:block-container></fo:float>" + text + "</fo:block>"
                + "<fo:block break-before='page'><fo:marker marker-class-name='m'>MarkTwo</fo:marker>Two</fo:block>",
                "<fo:static-content flow-name='xsl-region-before'><fo:block><fo:retrieve-marker retrieve-class-name='m'/></fo:block></fo:static-content>");
            // Each page's text pieces are joined so Contains matches a whole word.
            var pages = pdf.PageStrings().Select(p => string.Concat(p)).ToList();
            Assert.Equal(2, pages.Count);
            Assert.Contains("MarkOne", pages[0]);
            Assert.Contains("MarkTwo", pages[1]);
            Assert.Contains("Note", pages[0]);
            Assert.InRange(At(pdf, "Note")[1], 0, 100); // at the foot of page 1
            Assert.Equal(At(pdf, "Entr")[1], At(pdf, ".")[1]); // the dots on the entry's line
            // The dots are drawn as at least twenty separate (.) shows.
            Assert.True(Regex.Matches(string.Concat(pdf.Streams()), @"\(\.\)").Count >= 20);
            Assert.Equal(At(pdf, "F1")[0] + 85.04, At(pdf, "Body")[0], 1); // lines beside the float start after its 30mm
            // The expected text is built from F2's y, so this finds a body line on F2's baseline
            // that also starts at Tm x 85.034, the float's 30mm.
            Assert.Contains(At(pdf, "F2")[1].ToString(CultureInfo.InvariantCulture) + " cm BT 0 0 0 rg /Helv 12 Tf 1 0 0 1 85.034 ", string.Concat(pdf.Streams())); // and the next
        }

        [Fact]
        public void JustifiedLeaderStopsAtItsMaximum()
        {
            var pdf = Render("<fo:block text-align-last='justify'>Aa<fo:leader leader-pattern='rule' leader-length.maximum='30mm'/>Bb Cc</fo:block>");
            // Finds a rule stroked from one x to another at the same y, the \2 back-reference.
            Match m = Regex.Match(string.Concat(pdf.Streams()), @"([\d.]+) ([-\d.]+) m ([\d.]+) \2 l");
            Assert.Equal(85.04, double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) - double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), 1); // 30mm; the rest goes to the space
        }

        [Fact]
        public void LinksBecomeAnnotationsAndBookmarksTheOutline()
        {
            // One internal link to b, one external link, bold text, and b on page 2; the bookmark
            // tree nests a bookmark to b inside one to a.
            var pdf = Render("<fo:block id='a'>Go <fo:basic-link internal-destination='b'>In</fo:basic-link> <fo:basic-link external-destination=\"url('http://example.com/x')\">Out</fo:basic-link>"
                + " <fo:inline font-weight='bold'>Bold</fo:inline></fo:block><fo:block id='b' break-before='page'>Two</fo:block>", "",
                "<fo:bookmark-tree><fo:bookmark internal-destination='a'><fo:bookmark-title>BmOne</fo:bookmark-title><fo:bookmark internal-destination='b'>"
                + "<fo:bookmark-title>BmTwo</fo:bookmark-title></fo:bookmark></fo:bookmark></fo:bookmark-tree>");
            string raw = pdf.Raw;
            // Either key order in the annotation dictionary is accepted.
            Assert.Matches(@"/Subtype /Link[^>]*/Dest \(b\)|/Dest \(b\)[^>]*/Subtype /Link", raw);
            Assert.Matches(@"/S /URI\s*/URI \(http://example.com/x\)|/URI \(http://example.com/x\)\s*/S /URI", raw);
            // The name b is followed by the number of the object holding its destination, which is
            // fetched here.
            string dest = pdf.Object(int.Parse(Regex.Match(raw, @"\(b\) (\d+) 0 R").Groups[1].Value));
            // The second reference of the last two-entry /Kids array is taken as page 2, and the
            // destination must point to it.
            Assert.Contains("/D [" + Regex.Matches(raw, @"/Kids \[(\d+) 0 R (\d+) 0 R\]").Cast<Match>().Last().Groups[2].Value + " 0 R", dest); // page 2
            // The text before the bold word must select the /HeBo font.
            Assert.Contains("/HeBo", pdf.Streams().First(st => st.Contains("(Bold)")).Split(new[] { "(Bold)" }, 2, System.StringSplitOptions.None)[0]);
            string outlines = pdf.Object(int.Parse(Regex.Match(raw, @"/Outlines (\d+) 0 R").Groups[1].Value));
            // The outline's first item is the bookmark for a, and its own first child is the
            // nested bookmark for b.
            string first = pdf.Object(int.Parse(Regex.Match(outlines, @"/First (\d+) 0 R").Groups[1].Value));
            Assert.Contains("/Dest (a)", first);
            Assert.Contains(Hex("BmOne"), first);
            Assert.Contains("/Dest (b)", pdf.Object(int.Parse(Regex.Match(first, @"/First (\d+) 0 R").Groups[1].Value)));
            Assert.Contains("/PageMode /UseOutlines", raw); // no page-mode given: bookmarks open the outline panel
        }

        [Fact]
        public void BookmarksSkippedForNoDestinationOrTitleKeepTheirSiblingsAtTheirLevel()
        {
            // The first bookmark has no destination and the second no title, so only the third,
            // Kept, should be written, and as the outline's first item.
            var pdf = Render("<fo:block id='a'>A</fo:block>", "", "<fo:bookmark-tree><fo:bookmark><fo:bookmark-title>NoDest</fo:bookmark-title></fo:bookmark>"
                + "<fo:bookmark internal-destination='a'/><fo:bookmark internal-destination='a'><fo:bookmark-title>Kept</fo:bookmark-title></fo:bookmark></fo:bookmark-tree>");
            string outlines = pdf.Object(int.Parse(Regex.Match(pdf.Raw, @"/Outlines (\d+) 0 R").Groups[1].Value));
            Assert.Contains(Hex("Kept"), pdf.Object(int.Parse(Regex.Match(outlines, @"/First (\d+) 0 R").Groups[1].Value)));
        }

        /// <summary>
        /// Outline titles are UTF-16BE hex strings led by FEFF; "Bm" becomes &lt;FEFF0042006D&gt;.
        /// </summary>
        static string Hex(string s) => "<FEFF" + string.Concat(s.Select(c => ((int)c).ToString("X4"))) + ">";

        [Fact]
        public void IndexListsThePagesOfItsKeys()
        {
            // apple is keyed on pages 1 and 3 and pear on page 2; the page sequence given as more
            // becomes page 4 with the citation list for apple.
            var pdf = Render("<fo:block index-key='apple'>A</fo:block><fo:block break-before='page' index-key='pear'>P</fo:block><fo:block break-before='page' index-key='apple'>A</fo:block>",
                more: "<fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'><fo:block>apple <fo:index-page-citation-list>"
                + "<fo:index-key-reference ref-index-key='apple'/></fo:index-page-citation-list></fo:block></fo:flow></fo:page-sequence>");
            Assert.Equal(4, pdf.PageCount);
            var last = pdf.PageStrings()[3];
            Assert.Contains("1", last);
            Assert.Contains("3", last);
            Assert.DoesNotContain("2", last); // the page of "pear"
            // The citation numbers follow the word apple on its line.
            Assert.True(At(pdf, "apple")[0] < At(pdf, "1")[0]);
        }

        [Theory]
        [InlineData("<fo:index-page-number-prefix>p.</fo:index-page-number-prefix>", "p.")]
        [InlineData("<fo:index-page-number-suffix>ff</fo:index-page-number-suffix>", "ff")]
        public void IndexKeyReferenceWithOnlyAPrefixOrSuffixShowsIt(string child, string shown)
        {
            // The key reference holds only a prefix or only a suffix child, and that text must
            // still show on page 2.
            var pdf = Render("<fo:block index-key='apple'>A</fo:block>",
                more: "<fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'><fo:block>apple <fo:index-page-citation-list>"
                + "<fo:index-key-reference ref-index-key='apple'>" + child + "</fo:index-key-reference></fo:index-page-citation-list></fo:block></fo:flow></fo:page-sequence>");
            Assert.Contains(shown, string.Concat(pdf.PageStrings()[1]));
        }

        [Fact]
        public void IndexRangeEndedInsideTextClosesItsRange()
        {
            // The range opens before page 1's block and closes inside page 3's block, with After
            // on page 4 and the citation on page 5.
            var pdf = Render("<fo:index-range-begin id='r' index-key='apple'/><fo:block>Start</fo:block><fo:block break-before='page'>Middle</fo:block>"
                + "<fo:block break-before='page'>End here<fo:index-range-end ref-id='r'/></fo:block><fo:block break-before='page'>After</fo:block>",
                more: "<fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'><fo:block>apple <fo:index-page-citation-list>"
                + "<fo:index-key-reference ref-index-key='apple'/></fo:index-page-citation-list></fo:block></fo:flow></fo:page-sequence>");
            Assert.Equal(5, pdf.PageCount);
            Assert.Contains("1-3", string.Concat(pdf.PageStrings()[4])); // the range ends on page 3, not at the end of the document
        }

        [Fact]
        public void FlowMapSendsTwoFlowsIntoOneRegion()
        {
            // Builds flow-name-specifier elements for the given flow names.
            string flows(params string[] n) => string.Concat(n.Select(f => "<fo:flow-name-specifier flow-name-reference='" + f + "'/>"));
            string assign(string from, string to) => "<fo:flow-assignment><fo:flow-source-list>" + from + "</fo:flow-source-list><fo:flow-target-list>"
                + "<fo:region-name-specifier region-name-reference='" + to + "'/></fo:flow-target-list></fo:flow-assignment>";
            // The flow map sends static contents a and b into region-before and flows x and y into
            // region-body.
            var pages = Pdf.Generate("<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='210mm' page-height='297mm'"
                + " margin='15mm'><fo:region-body margin-top='20mm'/><fo:region-before extent='15mm'/></fo:simple-page-master><fo:flow-map flow-map-name='m'>"
                + assign(flows("a", "b"), "xsl-region-before") + assign(flows("x", "y"), "xsl-region-body") + "</fo:flow-map></fo:layout-master-set>"
                + "<fo:page-sequence master-reference='p' flow-map-reference='m'><fo:static-content flow-name='a'><fo:block>HeadA</fo:block></fo:static-content>"
                + "<fo:static-content flow-name='b'><fo:block>HeadB</fo:block></fo:static-content><fo:flow flow-name='x'><fo:block>BodyX</fo:block></fo:flow>"
                + "<fo:flow flow-name='y'><fo:block break-before='page'>BodyY</fo:block></fo:flow></fo:page-sequence></fo:root>").PageStrings();
            Assert.Equal(2, pages.Count);
            // Both static contents repeat on every page, HeadA before HeadB.
            Assert.All(pages, p => Assert.Equal(new[] { "HeadA", "HeadB" }, p.Where(t => t.StartsWith("Head"))));
            Assert.Contains("BodyX", pages[0]);
            Assert.Contains("BodyY", pages[1]);
        }

        [Fact]
        public void BlockContainersArePlacedAbsolutelyAndRotated()
        {
            // The absolute container sits inside a block indented 20mm and spaced 30mm down, which
            // must not shift it; the turned container follows in the flow.
            var pdf = Render("<fo:block>Before</fo:block><fo:block start-indent='20mm' space-before='30mm'>Outer<fo:block-container absolute-position='absolute' top='100mm'"
                + " left='50mm' inline-progression-dimension='40mm' block-progression-dimension='20mm'><fo:block start-indent='0mm'>Abs</fo:block></fo:block-container></fo:block>"
                + "<fo:block-container reference-orientation='90'"
                + " inline-progression-dimension='60mm' block-progression-dimension='40mm'><fo:block>Rot</fo:block></fo:block-container><fo:block>After</fo:block>");
            double[] before = At(pdf, "Bef"), abs = At(pdf, "Abs");
            Assert.Equal(before[0] + 141.73, abs[0], 1); // left 50mm of the region, not of the block around it
            Assert.Equal(before[1] - 283.46, abs[1], 1); // top 100mm below it
            Match rot = Regex.Match(string.Concat(pdf.Streams()), @"q 0 1 -1 0 ([-\d.]+) ([-\d.]+) cm BT[^\]]*\(Rot\)"); // turned 90 degrees anticlockwise
            // top is one 14.4pt line below Outer's baseline, where the turned container's area
            // begins.
            double after = At(pdf, "After")[1], top = At(pdf, "Outer")[1] - 14.4;
            Assert.Equal(top - 170.08, after, 0); // the container is 60mm (its inline-progression-dimension) high
            Assert.InRange(double.Parse(rot.Groups[2].Value, CultureInfo.InvariantCulture), after, top); // and its text inside it
        }

        [Fact]
        public void KeepsWidowsAndOrphansMoveLinesToTheNextPage()
        {
            // Each filler is a one-line block; para is six lines L1 to L6 split by line feeds that
            // preserve keeps, and onPage2 counts how many of them land on page 2.
            string fill(int n) => string.Concat(Enumerable.Range(0, n).Select(i => "<fo:block>f" + i + "</fo:block>"));
            string para(string a) => "<fo:block linefeed-treatment='preserve' " + a + ">" + string.Join("&#10;", Enumerable.Range(1, 6).Select(i => "L" + i)) + "</fo:block>";
            int onPage2(string flow) => Render(flow).PageStrings()[1].Count(t => Regex.IsMatch(t, "^L\\d$"));
            // With 47 fillers, Heading would otherwise end page 1; keep-with-next='always' must
            // carry it over with Para.
            var keep = Render(fill(47) + "<fo:block keep-with-next='always'>Heading</fo:block><fo:block>Para</fo:block>").PageStrings();
            Assert.Contains("Heading", keep[1]);
            Assert.DoesNotContain("Heading", keep[0]);
            Assert.Equal(2, onPage2(fill(44) + para("")));  // 4 of the 6 lines fit on page 1
            // widows='4' pulls two more lines over, leaving 2 on page 1 and 4 on page 2.
            Assert.Equal(4, onPage2(fill(44) + para("widows='4'")));
            Assert.Equal(6, onPage2(fill(45) + para("orphans='4'"))); // only 3 would fit
            // keep-together='always' moves all six lines together.
            Assert.Equal(6, onPage2(fill(45) + para("keep-together='always'")));
            // The thread culture is switched, and restored in finally, so the percentage must
            // parse with a decimal point whatever the culture.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE"); // a decimal comma
            try { Assert.Equal(3, onPage2(fill(45) + para("keep-together.within-page='25.5'"))); } // 25.5% fits in the 3 lines left, so the keep gives way
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void LogicalPageOneIsOddAndTwoEven()
        {
            // Odd and even follow the page number: 1 is odd and 2 even.
            var one = new ibex4.logical.LogicalPage(null, 1, 1);
            var two = new ibex4.logical.LogicalPage(null, 2, 2);
            Assert.Equal(new[] { true, false, false, true }, new[] { one.isOddPage(), one.isEvenPage(), two.isOddPage(), two.isEvenPage() });
        }

        [Fact]
        public void TwoColumnPageFillsBothColumnsAndKeepsItsFootnote()
        {
            string para = string.Concat(Enumerable.Repeat("Words in a column. ", 30));
            // Twelve long paragraphs overflow the first column of the two-column body, while the
            // footnote anchor stays at the top of the first.
            var pdf = Render("<fo:block>Anchor<fo:footnote><fo:inline>1</fo:inline><fo:footnote-body><fo:block>Note</fo:block></fo:footnote-body></fo:footnote></fo:block>"
                + string.Concat(Enumerable.Range(0, 12).Select(i => "<fo:block>P" + i + " " + para + "</fo:block>")), body: "column-count='2' column-gap='10mm'");
            Assert.Contains("Note", pdf.PageStrings()[0]);
            Assert.InRange(At(pdf, "Note")[1], 0, 100);
            double left = At(pdf, "Anchor")[0];
            // Each column is (510.24 - 28.35) / 2 = 240.95pt wide, so the second starts 240.95 +
            // 28.35 = 269.3pt right of the first, the largest text x found.
            Assert.Equal(left + (510.24 + 28.35) / 2, Regex.Matches(string.Concat(pdf.Streams()), @"q 1 0 0 1 ([\d.]+) [\d.]+ cm BT").Cast<Match>()
                .Select(m => double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).Max(), 1); // the second column
        }

        [Fact]
        public void PositionShorthandMovesABlockRelatively()
        {
            var pdf = Render("<fo:block>Before</fo:block><fo:block>Still</fo:block><fo:block position='relative' left='20pt' top='10pt'>Moved</fo:block>");
            // left='20pt' shifts the block right of where Before starts.
            Assert.Equal(At(pdf, "Bef")[0] + 20, At(pdf, "Mo")[0], 1);
            Assert.Equal(At(pdf, "Still")[1] - 14.4 - 10, At(pdf, "Mo")[1], 1); // its own line, then 10pt down
        }

        [Fact]
        public void SeparateBordersKeepTheSpacingBetweenCells()
        {
            // Each cell has its own 1pt border; table builds a fixed two-column table with the
            // given border-spacing.
            string row(string a, string b) => "<fo:table-row>" + Cell(a, " border='1pt solid black'") + Cell(b, " border='1pt solid black'") + "</fo:table-row>";
            Pdf table(string spacing) => Render("<fo:table table-layout='fixed' border-collapse='separate' border-spacing='" + spacing + "'><fo:table-column column-width='50mm'/><fo:table-column column-width='50mm'/>"
                + "<fo:table-body>" + row("A1", "B1") + row("A2", "B2") + "</fo:table-body></fo:table>");
            var pdf = table("6pt");
            Assert.Equal(141.73 + 3, At(pdf, "B1")[0] - At(pdf, "A1")[0], 1); // 50mm, and half the gap into the second column
            Assert.Equal(2 + 14.4 + 6, At(pdf, "A1")[1] - At(pdf, "A2")[1], 1); // borders and a 14.4pt line, then the gap
            pdf = table("30pt 2pt"); // the first value between the cells of a row, the second between the rows
            // Half of the 30pt spacing goes into the second column.
            Assert.Equal(141.73 + 15, At(pdf, "B1")[0] - At(pdf, "A1")[0], 1);
            // The 2pt second value is the only gap between the rows.
            Assert.Equal(2 + 14.4 + 2, At(pdf, "A1")[1] - At(pdf, "A2")[1], 1);
        }

        [Fact]
        public void InlineDrawsItsBackgroundAndBorderOnBothLines()
        {
            // Ten copies make the bordered inline wrap onto a second line.
            string run = string.Concat(Enumerable.Repeat("marked words ", 10));
            string page = string.Concat(Render("<fo:block>Plain <fo:inline background-color='yellow' border='1pt solid red'>" + run + "</fo:inline> end.</fo:block>").Streams());
            Assert.Equal(2, Regex.Matches(page, @"1 1 0 rg [-\d. ]+ re f").Count); // one fill on each line of the run
            // The red border is stroked as 1pt lines.
            Assert.Matches(@"1 0 0 RG [-\d. ]+ m [-\d. ]+ l 1 w S", page);
        }

        [Fact]
        public void MarginaliaStandInTheExtensionRegionsBesideTheirLines()
        {
            string note(string side, string s) => "<fo:marginalia marginalia-destination-area='" + side + "'><fo:marginalia-body><fo:block>" + s + "</fo:block></fo:marginalia-body></fo:marginalia>";
            // A 300pt page with 90pt side margins on the body and 80pt extension regions in them.
            var pdf = Pdf.Generate("<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='300pt' page-height='200pt'>"
                + "<fo:region-body margin='20pt 90pt'><fo:extension-region-start extent='80pt'/><fo:extension-region-end extent='80pt'/></fo:region-body></fo:simple-page-master></fo:layout-master-set>"
                + "<fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'><fo:block>Body" + note("start", "Left") + "</fo:block>"
                + "<fo:block space-before='20pt'>Again" + note("end", "Right") + "</fo:block></fo:flow></fo:page-sequence></fo:root>");
            // The start extension region begins 90 - 80 = 10pt from the left edge.
            Assert.Equal(new[] { 10, At(pdf, "Body")[1] }, At(pdf, "Left")); // in the start margin, beside its line
            // The end extension region begins where the body ends, 300 - 90 = 210pt.
            Assert.Equal(new[] { 210, At(pdf, "Again")[1] }, At(pdf, "Right"));
        }

        [Fact]
        public void SideFloatOnALaterPageSitsBesideItsParagraph()
        {
            // The float is on page 2 under Two, inside a later paragraph.
            var pdf = Render("<fo:block>One</fo:block><fo:block break-before='page'>Two</fo:block><fo:block space-before='12pt'><fo:float float='start'>"
                + "<fo:block-container inline-progression-dimension='30mm'><fo:block>Box</fo:block></fo:block-container></fo:float>Beside it</fo:block>");
            Assert.Equal(At(pdf, "Beside")[1], At(pdf, "Bo")[1]); // on its paragraph's first line, not over "Two"
            Assert.Equal(At(pdf, "Bo")[0] + 85.04, At(pdf, "Beside")[0], 1); // and the line starts after its 30mm
        }

        [Fact]
        public void InFlowBlockContainerKeepsItsBlockProgressionDimension()
        {
            // The container keeps its full 20mm even though its one line needs less.
            var pdf = Render("<fo:block-container block-progression-dimension='20mm'><fo:block>Inside</fo:block></fo:block-container><fo:block>Below</fo:block>");
            // 20mm is 56.69pt from the inside baseline down to the next block's.
            Assert.Equal(56.69, At(pdf, "Inside")[1] - At(pdf, "Belo")[1], 1);
        }

        [Fact]
        public void BlockTooWideBesideASideFloatStartsBelowIt()
        {
            // Both float sides are checked.
            foreach (string side in new[] { "start", "end" })
            {
                // Beside a 60mm float only 120mm of the 180mm body is left, too little for the
                // 160mm block, so intrusion-displace='block' sends it below.
                var pdf = Render("<fo:block>Top <fo:float float='" + side + "'><fo:block-container inline-progression-dimension='60mm' block-progression-dimension='100pt'><fo:block>Flo</fo:block>"
                    + "</fo:block-container></fo:float>text</fo:block><fo:block intrusion-displace='block' inline-progression-dimension='160mm'>Wide block</fo:block>");
                Assert.Equal(At(pdf, "Flo")[1] - 100, At(pdf, "Wide")[1], 1); // right under the float's 100pt, not above it or further down
            }
        }

        [Fact]
        public void ASecondEndFloatOnALineNarrowsThatLineToo()
        {
            string flot(string s) => "<fo:float float='end'><fo:block-container inline-progression-dimension='50pt'><fo:block>" + s + "</fo:block></fo:block-container></fo:float>";
            // A 300pt page with 20pt margins leaves a body from x 20 to x 280, and two 50pt end
            // floats on the first line.
            var pdf = Pdf.Generate("<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='300pt' page-height='400pt' margin='20pt'>"
                + "<fo:region-body/></fo:simple-page-master></fo:layout-master-set><fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'><fo:block>Aa " + flot("FA") + "Bb " + flot("FB")
                + "one two three four five six seven eight nine ten eleven twelve</fo:block></fo:flow></fo:page-sequence></fo:root>");
            string streams = string.Concat(pdf.Streams());
            // FA takes 230 to 280 and FB the 50pt left of it, starting at 180.
            Assert.Equal(280 - 100, At(pdf, "FB")[0], 1); // FB stands left of FA at the body's end
            Assert.Matches(@"Tm\[\(six\)", streams); // the first line stops before FB: "six" would run into it
            Assert.DoesNotContain("(six)", Regex.Match(streams, @"\[\(Aa\)[^\]]*\]").Value);
        }

        [Fact]
        public void InlineContainerBorderSurroundsItsWidth()
        {
            var pdf = Render("<fo:block>Text <fo:inline-container inline-progression-dimension='25mm' border='1pt solid red'><fo:block>In</fo:block></fo:inline-container></fo:block>");
            // The container's top border is stroked at y -0.5, half its 1pt width.
            Match top = Regex.Match(string.Concat(pdf.Streams()), @"1 0 0 RG 0 -0.5 m ([\d.]+) -0.5 l");
            Assert.Equal(70.87 + 2, double.Parse(top.Groups[1].Value, CultureInfo.InvariantCulture), 1); // 25mm and the two 1pt borders
        }

        [Fact]
        public void TurnedPageSetsItsStaticRegionsBesideTheirNeighbours()
        {
            // Where a region's background is drawn from: its left edge and its top edge, up from the page foot.
            double[] From(string orientation, string precedence, string colour)
            {
                // Each outer region gets an extent, a colour and the shared precedence value.
                string region(string side, string extent, string bg) => "<fo:region-" + side + " extent='" + extent + "' background-color='" + bg + "' precedence='" + precedence + "'/>";
                // A 600 by 800pt page turned by reference-orientation, its four outer regions each
                // filled with a distinct colour.
                var pdf = Pdf.Generate("<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='600pt' page-height='800pt'"
                    + " reference-orientation='" + orientation + "'><fo:region-body margin='100pt'/>" + region("before", "40pt", "red") + region("after", "70pt", "lime") + region("start", "25pt", "blue")
                    + region("end", "50pt", "yellow") + "</fo:simple-page-master></fo:layout-master-set><fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'><fo:block>Body</fo:block>"
                    + "</fo:flow></fo:page-sequence></fo:root>");
                // Takes the translation written just before the fill in the given colour.
                Match m = Regex.Match(string.Concat(pdf.Streams()), @"q 1 0 0 1 ([-\d.]+) ([-\d.]+) cm q " + colour + " rg");
                return new[] { double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) };
            }
            // 180: after stands at the top, start at the right and end at the left
            Assert.Equal(new double[] { 575, 730 }, From("180", "true", "0 0 1")); // start starts under after
            // End is 50pt wide and stands at the left edge, x 0; both side regions top out at 730,
            // the 800pt height less after's 70pt extent, when precedence is true.
            Assert.Equal(new double[] { 0, 730 }, From("180", "true", "1 1 0")); // and so does end
            // With precedence false the side regions take the corners, so before starts after
            // end's 50pt and its top edge is its 40pt extent up from the foot.
            Assert.Equal(new double[] { 50, 40 }, From("180", "false", "1 0 0")); // before starts right of end
            // After reaches the top of the page at 800.
            Assert.Equal(new double[] { 50, 800 }, From("180", "false", "0 1 0")); // and so does after
            // 90: before at the left, after at the right, start at the foot and end at the top
            Assert.Equal(new double[] { 0, 750 }, From("90", "false", "1 0 0")); // before starts under end
            // After is 70pt wide at the right, so it starts at 600 - 70 = 530, and its top is 800
            // - 50 = 750, below end at the top.
            Assert.Equal(new double[] { 530, 750 }, From("90", "false", "0 1 0")); // and so does after
        }
    }
}
