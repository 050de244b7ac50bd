/*
 * Renders small flows on a 200 by 300pt page in 10pt Helvetica and checks where the text lands.
 * The cases cover length expressions and functions, percentages, shorthands, inheritance,
 * page-break keeps and space resolution. Placed reduces each shown word to its x, its depth below
 * the page top, its font resource, size and text, so expectations are short strings. A log
 * handler, registered once in the static constructor, collects messages so that warnings can be
 * asserted.
 */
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
    /// <summary>Expressions, shorthands, inheritance, percentages and space resolution, seen in where the text lands.</summary>
    public class PropertiesTests
    {
        /// <summary>
        /// Keeps each logged message text. publish and the reading test both lock Messages.
        /// </summary>
        class Collect : Handler
        {
            public readonly List<string> Messages = new List<string>();
            public override void publish(LogRecord r) { lock (Messages) Messages.Add(r.getMessage()); }
            public override void close() { }
        }

        /// <summary>
        /// Static, so one handler is added to the process-wide logger for the whole class.
        /// </summary>
        static readonly Collect Log = new Collect();
        static PropertiesTests() { Logger.getLogger().addHandler(Log); }

        /// <summary>The page content streams of a 200pt wide page whose flow is Helvetica 10pt.</summary>
        static string Fo(string flow) => "<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='200pt' page-height='300pt'><fo:region-body/></fo:simple-page-master></fo:layout-master-set>"
                + "<fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body' font-family='Helvetica' font-size='10pt'>" + flow + "</fo:flow></fo:page-sequence></fo:root>";

        /// <summary>
        /// The streams are joined with newlines so one pattern can search all the content.
        /// </summary>
        static string Render(string flow) => string.Join("\n", Pdf.Generate(Fo(flow)).Streams());

        /// <summary>Where each shown word is placed: "x depth-below-page-top font size word".</summary>
        static string Placed(string flow) => string.Join("; ", Regex.Matches(Render(flow), @"q 1 0 0 1 ([-\d.]+) ([-\d.]+) cm BT [^/]*/(\w+) ([\d.]+) Tf [^\[]*\[\((\w+)\)")
            .Cast<Match>().Select(m => $"{m.Groups[1]} {300 - double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture):0.###} {m.Groups[3]} {m.Groups[4]} {m.Groups[5]}"));

        /// <summary>
        /// Worked cases: (1in - 1pc) div 2 = (72 - 12) / 2 = 30. 25% of the 200pt width is 50.
        /// abs(-5) + round(2.6) + min(3, 4) = 5 + 3 + 3 = 11. 2.54cm + 1in = 144.
        /// </summary>
        [Theory]
        [InlineData("start-indent='12pt + 2mm'", "17.668 0 Helv 10 A")]
        [InlineData("start-indent='max(10pt, 2*15pt)'", "30 0 Helv 10 A")]
        [InlineData("start-indent='(1in - 1pc) div 2'", "30 0 Helv 10 A")]
        [InlineData("start-indent='25%'", "50 0 Helv 10 A")]
        [InlineData("start-indent='-(-1em) + 2pt'", "12 0 Helv 10 A")]
        [InlineData("start-indent='abs(-5pt) + round(2.6) * 1pt + min(3pt, 4pt)'", "11 0 Helv 10 A")]
        [InlineData("start-indent='from-parent(font-size) * 2'", "20 0 Helv 10 A")]
        [InlineData("start-indent='10pt - 2pt * 3 + 1pt'", "5 0 Helv 10 A")]
        [InlineData("start-indent='2.54cm + 1in'", "144 0 Helv 10 A")]
        [InlineData("start-indent='1.25em + 0pt'", "12.5 0 Helv 10 A")]
        public void ExpressionsAndPercentagesEvaluateToLengths(string attributes, string placed)
        {
            Assert.Equal(placed, Placed("<fo:block " + attributes + ">A</fo:block>"));
        }

        [Fact]
        public void ProportionalColumnWidthsShareTheTableWidth()
        {
            // Proportions 1 and 3 split 200pt into 50 and 150, so Y starts at x = 50.
            Assert.Equal("0 0 Helv 10 X; 50 0 Helv 10 Y", Placed("<fo:table width='200pt' table-layout='fixed'><fo:table-column column-width='proportional-column-width(1)'/><fo:table-column column-width='proportional-column-width(3)'/>"
                + "<fo:table-body><fo:table-row><fo:table-cell><fo:block>X</fo:block></fo:table-cell><fo:table-cell><fo:block>Y</fo:block></fo:table-cell></fo:table-row></fo:table-body></fo:table>"));
        }

        [Fact]
        public void PercentFontSizeIsOfTheParentAndIsInherited()
        {
            // 150% of 10pt is 15pt. The inner block inherits the computed 15pt rather than taking
            // 150% again, and lies 18pt lower (1.2 x 15).
            Assert.Equal("0 0 Helv 15 A; 0 18 Helv 15 B", Placed("<fo:block font-size='150%'>A<fo:block>B</fo:block></fo:block>"));
        }

        /// <summary>
        /// B's depth of 52 is the 10pt top margin, plus the 12pt line, plus the 30pt bottom margin.
        /// </summary>
        [Fact]
        public void MarginShorthandSetsTopRightBottomLeft()
        {
            // the right margin shows in where text-align end puts A (width 6.67): 200 - 20 - 40 - 6.67
            Assert.Equal("40 10 Helv 10 A; 0 52 Helv 10 B", Placed("<fo:block margin='10pt 20pt 30pt 40pt'>A</fo:block><fo:block>B</fo:block>"));
            Assert.Contains("1 0 0 1 133.33 -", Render("<fo:block margin='10pt 20pt 30pt 40pt' text-align='end'>A</fo:block>"));
        }

        [Fact]
        public void FontShorthandSetsWeightSizeAndFamily()
        {
            // The bold weight picks the bold Helvetica resource.
            Assert.Equal("0 0 HeBo 14 A", Placed("<fo:block font='bold 14pt Helvetica'>A</fo:block>"));
        }

        /// <summary>
        /// A 30pt line-height pushes B down by 30. Weight 700 selects bold Courier with a 14.4
        /// line. The B and C lines show that the shorthand does not reach sibling blocks.
        /// </summary>
        [Theory]
        [InlineData("12pt/30pt Helvetica", "0 0 Helv 12 A; 0 30 Helv 10 B; 0 42 Helv 10 C")]
        [InlineData("700 12pt Courier", "0 0 CoBo 12 A; 0 14.4 Helv 10 B; 0 26.4 Helv 10 C")]
        public void FontShorthandReadsLineHeightAndNumericWeight(string font, string placed)
        {
            Assert.Equal(placed, Placed("<fo:block font=\"" + font + "\">A</fo:block><fo:block>B</fo:block><fo:block>C</fo:block>"));
        }

        [Fact]
        public void BorderShorthandSetsWidthStyleAndColourOnEachSide()
        {
            string s = Render("<fo:block border='1pt solid red'>A</fo:block>");
            // Each side is one red path stroked at 1pt, so there are four matches.
            Assert.Equal(4, Regex.Matches(s, @"1 0 0 RG [-\d. ml]+ 1 w S").Count);
        }

        [Fact]
        public void UnknownBorderStyleWarnsAndDrawsNone()
        {
            // The invalid style leaves no red stroke at all, and the warning names both the value
            // and its 'none' replacement.
            string s = Render("<fo:block border-style='wavy' border-width='1pt' border-color='red'>A</fo:block>");
            Assert.DoesNotContain(" RG", s);
            lock (Log.Messages) Assert.Contains(Log.Messages, m => m != null && m.Contains("'wavy'") && m.Contains("using value 'none'"));
        }

        [Fact]
        public void BackgroundPositionShorthandTakesOneOrTwoLengths()
        {
            string png = System.Convert.ToBase64String(ImageTests.Pic(System.Drawing.Imaging.ImageFormat.Png));
            // Drawn pulls the image's placement matrix, which scales to 40 by 20 and then
            // translates.
            string Drawn(string position) => Regex.Match(Render("<fo:block block-progression-dimension='100pt' background-repeat='no-repeat' background-image='url(data:image/png;base64," + png + ")' background-position='" + position + "'>A</fo:block>"), @"40 0 0 20 [-\d.]+ [-\d.]+ cm").Value;
            // With two lengths, x = 10 and y is measured down from the block top: 300 - 20 - 20 =
            // 260.
            Assert.Equal("40 0 0 20 10 260 cm", Drawn("10pt 20pt"));
            // One length sets only x. The vertical position centres the image in the 100pt block:
            // (100 - 20) / 2 = 40, so 300 - 40 - 20 = 240.
            Assert.Equal("40 0 0 20 50 240 cm", Drawn("50pt"));
        }

        [Fact]
        public void PageBreakAvoidKeepsTogetherOrWithThePrevious()
        {
            // n blocks, each holding w followed by its number: Blocks("a", 2) gives a1 and a2.
            static string Blocks(string w, int n) => string.Concat(Enumerable.Range(1, n).Select(i => "<fo:block>" + w + i + "</fo:block>"));
            // 25 lines fill a page: b1-b5 fit after a20, and keeping them together does not move them with c1
            var inside = Pdf.Generate(Fo(Blocks("a", 20) + "<fo:block page-break-inside='avoid'>" + Blocks("b", 5) + "</fo:block>" + Blocks("c", 5))).PageStrings();
            Assert.Contains("b1", inside[0]);
            Assert.Contains("c1", inside[1]);
            // avoid before a block keeps b1 with a20, and the block may still break
            var before = Pdf.Generate(Fo(Blocks("a", 20) + "<fo:block page-break-before='avoid'>" + Blocks("b", 10) + "</fo:block>")).PageStrings();
            Assert.Contains("b1", before[0]);
            Assert.Contains("b10", before[1]);
        }

        /// <summary>
        /// The larger space wins, so B sits at 10 + 12 = 22 in both of the first two cases. A
        /// space-before at the region top is dropped unless retained, and retaining it moves A down
        /// 20pt.
        /// </summary>
        [Theory]
        [InlineData("<fo:block space-after='10pt'>A</fo:block><fo:block space-before='6pt'>B</fo:block>", "0 0 Helv 10 A; 0 22 Helv 10 B")]
        [InlineData("<fo:block space-after='4pt'>A</fo:block><fo:block space-before='10pt'>B</fo:block>", "0 0 Helv 10 A; 0 22 Helv 10 B")]
        [InlineData("<fo:block space-before='20pt'>A</fo:block>", "0 0 Helv 10 A")]
        [InlineData("<fo:block space-before='20pt' space-before.conditionality='retain'>A</fo:block>", "0 20 Helv 10 A")]
        public void SpacesResolveToTheLargerAndAreDiscardedAtTheTopUnlessRetained(string flow, string placed)
        {
            Assert.Equal(placed, Placed(flow));
        }
    }
}
