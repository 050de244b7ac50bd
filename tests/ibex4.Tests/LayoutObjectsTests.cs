using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>Issue 10: tables, lists and page-level objects, rendered through FODocument.</summary>
    public class LayoutObjectsTests
    {
        const string Master = "<fo:layout-master-set><fo:simple-page-master master-name='p' page-width='210mm' page-height='297mm' margin='15mm'>"
            + "<fo:region-body margin-top='20mm'/><fo:region-before extent='15mm'/></fo:simple-page-master></fo:layout-master-set>";

        static Pdf Render(string flow, string statics = "", string tree = "", string more = "")
        {
            string fo = "<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'>" + Master + tree + "<fo:page-sequence master-reference='p'>" + statics
                + "<fo:flow flow-name='xsl-region-body'>" + flow + "</fo:flow></fo:page-sequence>" + more + "</fo:root>";
            var pdf = new MemoryStream();
            new FODocument().generate(new MemoryStream(Encoding.UTF8.GetBytes(fo)), pdf, false);
            return new Pdf(pdf.ToArray());
        }

        /// <summary>The translation (x, y) of the text object that shows s first.</summary>
        static double[] At(Pdf pdf, string s)
        {
            Match m = Regex.Match(string.Concat(pdf.Streams()), @"q ([-\d. ]+) cm BT[^\]]*?\[\(" + Regex.Escape(s) + @"\)");
            string[] n = m.Groups[1].Value.Split(' ');
            return new[] { double.Parse(n[4], CultureInfo.InvariantCulture), double.Parse(n[5], CultureInfo.InvariantCulture) };
        }

        static string Cell(string s, string a = "") => "<fo:table-cell" + a + "><fo:block>" + s + "</fo:block></fo:table-cell>";

        [Fact]
        public void TableRepeatsItsHeaderAndPlacesColumnsAndSpans()
        {
            string rows = string.Concat(Enumerable.Range(0, 120).Select(i => "<fo:table-row>" + Cell("r" + i) + Cell("x") + Cell("y") + "</fo:table-row>"));
            var pdf = Render("<fo:table border-collapse='collapse'><fo:table-column column-width='30mm'/><fo:table-column column-width='proportional-column-width(1)'/>"
                + "<fo:table-column column-width='proportional-column-width(3)'/><fo:table-header><fo:table-row>" + Cell("Head") + "</fo:table-row></fo:table-header><fo:table-body>"
                + "<fo:table-row>" + Cell("RS", " number-rows-spanned='2' border='1pt solid red'") + Cell("CS", " number-columns-spanned='2'") + "</fo:table-row>"
                + "<fo:table-row>" + Cell("B2") + Cell("C2") + "</fo:table-row>" + rows + "</fo:table-body></fo:table>");
            Assert.Equal(3, pdf.PageCount);
            foreach (var p in pdf.PageStrings()) // the header row first on each page, then the rows
                Assert.InRange(p.IndexOf("Head"), 0, p.FindIndex(s => Regex.IsMatch(s, @"^r\d")) - 1);
            double a = At(pdf, "RS")[0], b = At(pdf, "B2")[0], c = At(pdf, "C2")[0];
            Assert.Equal(85.04, b - a + 1, 1); // 30mm, less the 1pt start border of RS
            Assert.Equal((510.24 - 85.04) / 4, c - b, 1); // 1 : 3 of what is left
            Assert.Equal(At(pdf, "B2")[1], At(pdf, "C2")[1]);
            Assert.Equal(b, At(pdf, "CS")[0]);
            Assert.True(At(pdf, "RS")[1] > At(pdf, "B2")[1]);
            Assert.Contains("1 0 0 RG", pdf.Streams().First(s => s.Contains("(RS)")));
        }

        [Fact]
        public void NestedListsIndentBodiesByTheirListBlocks()
        {
            string item(string label, string body, string inner = "") => "<fo:list-item><fo:list-item-label end-indent='label-end()'><fo:block>" + label
                + "</fo:block></fo:list-item-label><fo:list-item-body start-indent='body-start()'><fo:block>" + body + "</fo:block>" + inner + "</fo:list-item-body></fo:list-item>";
            var pdf = Render("<fo:list-block>" + item("*", "Outer", "<fo:list-block>" + item("1.", "Inner") + "</fo:list-block>") + "</fo:list-block>");
            double x = At(pdf, "*")[0];
            Assert.Equal(new[] { x + 24, x + 24, x + 48 }, new[] { At(pdf, "Outer")[0], At(pdf, "1.")[0], At(pdf, "Inner")[0] });
            Assert.True(At(pdf, "1.")[1] < At(pdf, "Outer")[1]);
        }
    }
}
