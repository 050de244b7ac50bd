/*
 * Each test renders a small FO document through a public call of FODocument and reads back what
 * that call changed: page counts, raw PDF text, extracted text or the values a Recorder collected.
 * Fo wraps a flow body in a fixed 200pt square page master, Pages makes numbered blocks that each
 * end with a page break, and Xsl wraps a template in a stylesheet so the same FO can also be
 * reached through an XSLT transform. Settings, base URIs and callbacks are set on a new FODocument
 * before its one generation, because the assertions read what that single run produced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>Each public call of FODocument as a caller uses it, read back from the PDF or the callback.</summary>
    public class FODocumentCallsTests
    {
        /// <summary>
        /// The fo namespace is declared on both the FO root and the stylesheet, so fo: elements
        /// inside an xsl:template come out as literal result elements in the FO namespace.
        /// </summary>
        const string FoNs = "xmlns:fo='http://www.w3.org/1999/XSL/Format'";
        /// <summary>
        /// Font file read by Recorder.getFont and by the subsetting test; those tests need it to
        /// exist on the machine.
        /// </summary>
        const string DejaVu = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        /// <summary>
        /// seq is spliced into the fo:page-sequence start tag, so it has to begin with a space, as
        /// in " format='i'" in the page-number test.
        /// </summary>
        static string Fo(string body, string seq = "") => "<fo:root " + FoNs + "><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='200pt' page-height='200pt'><fo:region-body/></fo:simple-page-master></fo:layout-master-set><fo:page-sequence master-reference='p'" + seq + "><fo:flow flow-name='xsl-region-body'>" + body + "</fo:flow></fo:page-sequence></fo:root>";
        /// <summary>
        /// Pages(3) gives blocks Page1, Page2 and Page3, each with break-after='page'; the tests
        /// expect exactly 3 pages from it, so the last break adds no empty page.
        /// </summary>
        static string Pages(int n) => string.Concat(Enumerable.Range(1, n).Select(i => "<fo:block break-after='page'>Page" + i + "</fo:block>"));
        /// <summary>
        /// top goes before the single template that matches the root, which is where xsl:param and
        /// xsl:include sit.
        /// </summary>
        static string Xsl(string top, string template) => "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' " + FoNs + ">" + top + "<xsl:template match='/'>" + template + "</xsl:template></xsl:stylesheet>";
        static Stream S(string s) => new MemoryStream(Encoding.UTF8.GetBytes(s));
        /// <summary>
        /// The trailing slash is there because callers append file names directly, as in dir +
        /// "img.png" and Dir + "t" + n.
        /// </summary>
        static string TempDir() { var d = Path.Combine(Path.GetTempPath(), "fodoc-" + Guid.NewGuid().ToString("N")); Directory.CreateDirectory(d); return d + "/"; }

        static Pdf Run(FODocument doc, string fo) => Pdf.Generate(fo, doc);

        /// <summary>
        /// One type implements all four callback interfaces, so any setter under test can take it;
        /// every callback appends to Got, which keeps the calls in order.
        /// </summary>
        class Recorder : ITemporaryFileManager, IProgressCallback, IPageNumberFormatCallback, IFontCallback
        {
            public string Dir;
            public readonly List<string> Got = new List<string>();
            /// <summary>
            /// With Dir null the name comes from DefaultTemporaryFileManager; otherwise the names
            /// are Dir + "t0", "t1" and so on, numbered by Got.Count, so a test can predict that
            /// the second name asked for is t1.
            /// </summary>
            public string getFileName() { var f = Dir == null ? new DefaultTemporaryFileManager().getFileName() : Dir + "t" + Got.Count; Got.Add(f); return f; }
            public void Report(float percent) => Got.Add(percent.ToString());
            /// <summary>
            /// Returns the page number in angle brackets, so "&lt;1&gt;" in the text shows where
            /// the library used this callback's result.
            /// </summary>
            public string Format(string format, int page) { Got.Add(format); return "<" + page + ">"; }
            /// <summary>
            /// Returns the same font bytes whatever id is asked for, so the font seen in the PDF
            /// shows the callback was used.
            /// </summary>
            public byte[] getFont(string id) { Got.Add(id); return File.ReadAllBytes(DejaVu); }
        }

        [Fact]
        public void StreamsGenerateAndCountPagesClosingOutputOnlyWhenAsked()
        {
            var doc = new FODocument();
            var open = new MemoryStream();
            // false leaves the output stream open (CanWrite stays true); the two-argument overload
            // at the end of this test closes it.
            doc.generate(S(Fo(Pages(2))), open, false);
            Assert.True(open.CanWrite);
            var pdf = new Pdf(open.ToArray());
            Assert.Equal(2, doc.getPageCount());
            Assert.Equal(2, pdf.PageCount);
            Assert.Contains("Page1", pdf.Text);
            var closed = new MemoryStream();
            new FODocument().generate(S(Fo(Pages(1))), closed);
            Assert.False(closed.CanWrite);
        }

        [Fact]
        public void XsltTurnsXmlIntoPdfWithParams()
        {
            var doc = new FODocument();
            var ms = new MemoryStream();
            var xsl = Xsl("<xsl:param name='who' select=\"'nobody'\"/>", Fo("<fo:block><xsl:value-of select='/d/t'/>|<xsl:value-of select='$who'/></fo:block>"));
            // The Hashtable entry overrides the default 'nobody' of xsl:param who; this overload
            // also closes the output stream.
            doc.generate(S("<d><t>Xmltext</t></d>"), S(xsl), ms, new Hashtable { { "who", "Paramtext" } });
            Assert.False(ms.CanWrite);
            Assert.Contains("Xmltext|Paramtext", new Pdf(ms.ToArray()).Text);
            Assert.Equal(1, doc.getPageCount());
        }

        [Fact]
        public void XsltErrorThrowsOnlyWhenSettingsSaySo()
        {
            var bad = Xsl("", "<xsl:bogus/>");
            var doc = new FODocument();
            // With default settings an invalid XSLT instruction gives no pages and no exception;
            // ThrowExceptionOnXSTLException makes the same input throw.
            doc.generate(S("<d/>"), S(bad), new MemoryStream(), false);
            Assert.Equal(0, doc.getPageCount());
            doc = new FODocument();
            doc.Settings.ThrowExceptionOnXSTLException = true;
            Assert.ThrowsAny<System.Xml.Xsl.XsltException>(() => doc.generate(S("<d/>"), S(bad), new MemoryStream(), false));
        }

        [Fact]
        public void BaseUrisResolveImagesAndIncludes()
        {
            string dir = TempDir();
            using (var bmp = new System.Drawing.Bitmap(4, 4)) bmp.Save(dir + "img.png", System.Drawing.Imaging.ImageFormat.Png);
            // inc.xsl is built from Xsl by making its template match t and emit a block, so
            // "Included" can only appear if the include was resolved against the base URI.
            File.WriteAllText(dir + "inc.xsl", Xsl("", "").Replace("match='/'", "match='t'").Replace("</xsl:template>", "<fo:block>Included</fo:block></xsl:template>"));
            var xsl = Xsl("<xsl:include href='inc.xsl'/>", Fo("<fo:block><fo:external-graphic src='url(img.png)'/></fo:block><xsl:apply-templates select='d/t'/>"));
            // Both the Settings properties and the setter methods must make the relative image and
            // include resolve to dir.
            foreach (bool bySettings in new[] { false, true })
            {
                var doc = new FODocument();
                if (bySettings) { doc.Settings.BaseURI_XML = dir; doc.Settings.BaseURI_XSL = dir; }
                else { doc.setBaseURI_XML(dir); doc.setBaseURI_XSL(dir); }
                var ms = new MemoryStream();
                doc.generate(S("<d><t/></d>"), S(xsl), ms, false);
                var pdf = new Pdf(ms.ToArray());
                Assert.Contains("/Subtype /Image", pdf.Raw);
                Assert.Contains("Included", pdf.Text);
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ForcedPdfVersionIsInTheHeader()
        {
            var doc = new FODocument();
            doc.ForcePDFVersion("1.6");
            Assert.StartsWith("%PDF-1.6", Run(doc, Fo(Pages(1))).Raw);
        }

        [Fact]
        public void SettingsTakeEffectWhenSetBeforeGeneration()
        {
            var doc = new FODocument();
            // Three page-breaking blocks with MaxPages = 2 must give exactly 2 pages.
            doc.Settings.MaxPages = 2;
            Assert.Equal(2, Run(doc, Fo(Pages(3))).PageCount);
            doc = new FODocument();
            doc.Settings.DefaultFontFamily = "courier";
            Assert.Contains("/BaseFont /Courier", Run(doc, Fo("<fo:block>x</fo:block>")).Raw);
            doc = new FODocument();
            doc.Settings.LinkShowBorders = true;
            Assert.Contains("/Border [255 1 1]", Run(doc, Fo("<fo:block><fo:basic-link internal-destination='t'>Go</fo:basic-link></fo:block><fo:block id='t'>T</fo:block>")).Raw);
            // The subset font name carries a tag before '+', so "+DejaVuSans" appears only when
            // SubsetFonts is on.
            foreach (bool subset in new[] { true, false })
            {
                doc = new FODocument();
                doc.Settings.SubsetFonts = subset;
                doc.setNonRegistryFontIdentifier("dv", false, false, true, DejaVu);
                Assert.Equal(subset, Run(doc, Fo("<fo:block font-family='dv'>x</fo:block>")).Raw.Contains("+DejaVuSans"));
            }
        }

        [Fact]
        public void CallbacksReceiveProgressPageNumbersAndFonts()
        {
            var doc = new FODocument();
            var progress = new Recorder();
            doc.setProgressCallback(progress);
            Run(doc, Fo(Pages(14)));
            Assert.NotEmpty(progress.Got);
            // Report stored each value as a string; every value parsed back must lie between 1 and
            // 100.
            Assert.All(progress.Got, p => Assert.InRange(float.Parse(p), 1f, 100f));

            doc = new FODocument();
            var numbers = new Recorder();
            doc.setPageNumberFormatCallback(numbers);
            // break-before puts block z on page 2, so the callback's result shows up as <1> for
            // fo:page-number and as <2> for the citation, and it receives the sequence's format
            // 'i'.
            var text = Run(doc, Fo("<fo:block>A<fo:page-number/>B<fo:page-number-citation ref-id='z'/></fo:block><fo:block id='z' break-before='page'>C</fo:block>", " format='i'")).Text;
            Assert.Contains("<1>", text);
            Assert.Contains("<2>", text);
            Assert.Contains("i", numbers.Got);

            doc = new FODocument();
            var fonts = new Recorder();
            doc.setFontCallback(fonts);
            // The last argument here is an id rather than a file, so the font can only come from
            // the callback, which must be asked for that id.
            doc.setNonRegistryFontIdentifier("dv", false, false, true, "font-id");
            Assert.Contains("DejaVuSans", Run(doc, Fo("<fo:block font-family='dv'>x</fo:block>")).Raw);
            Assert.Contains("font-id", fonts.Got);
        }

        [Fact]
        public void TemporaryFilesGoWhereTheManagerSaysAndAreRemoved()
        {
            string dir = TempDir();
            // One manager names files inside dir, the other delegates to the default names; both
            // are checked in the same way.
            foreach (var manager in new[] { new Recorder { Dir = dir }, new Recorder() })
            {
                var doc = new FODocument();
                doc.setTemporaryFileManager(manager);
                var ms = new MemoryStream();
                doc.generate(S("<d/>"), S(Xsl("", Fo(Pages(1)))), ms, false);
                Assert.Equal(1, new Pdf(ms.ToArray()).PageCount);
                // A generation through XSLT asks for two temporary names, and neither file may
                // still exist afterwards.
                Assert.Equal(2, manager.Got.Count);
                Assert.All(manager.Got, f => Assert.False(File.Exists(f)));
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DefaultTemporaryFileNameCanBeCreatedNew()
        {
            string f = new DefaultTemporaryFileManager().getFileName();
            // FileMode.CreateNew throws if the file exists, so this checks that the default name
            // points to no existing file.
            new FileStream(f, FileMode.CreateNew).Close();
            File.Delete(f);
        }

        [Fact]
        public void DeferredLinesStayInMemoryWhenTheirSwapFileCannotBeCreated()
        {
            string dir = TempDir();
            Directory.CreateDirectory(dir + "t1"); // the second name, asked for the deferred lines, is a folder
            var doc = new FODocument();
            doc.setTemporaryFileManager(new Recorder { Dir = dir });
            // 120 blocks that each cite the later block z cannot be finished until z is laid out;
            // L119 must still reach the output although the file for them could not be created.
            var text = Run(doc, Fo(string.Concat(Enumerable.Range(0, 120).Select(i => "<fo:block>L" + i + " <fo:page-number-citation ref-id='z'/></fo:block>")) + "<fo:block id='z'>Z</fo:block>")).Text;
            Assert.Contains("L119", text);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void InvalidLicenceFileKeepsEvaluation()
        {
            string lic = Path.GetTempFileName();
            File.WriteAllText(lic, "<license email='a@b.c' number='1'/><signature value='00'/>");
            // LicenseFileLocation is static, so it applies to every FODocument generated after
            // this line in the same process.
            ibex4.licensing.Generator.LicenseFileLocation = lic;
            var pdf = Run(new FODocument(), Fo(Pages(1)));
            // A licence that does not verify leaves the evaluation mark both in the PDF structure
            // and in the visible text.
            Assert.Contains("/Evaluation", pdf.Raw);
            Assert.Contains("evaluation", pdf.Text);
            File.Delete(lic);
        }
    }
}
