/*
 * Renders a sample FO file and checks its pages, text order and content streams. It also runs the
 * command-line program through reflection, checks runtime-key handling, and checks that bad or
 * unknown markup throws or is logged. All tests share one temporary folder and one in-memory log,
 * which the static constructor attaches to the logger once.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ibex4.exceptions;
using ibex4.licensing;
using ibex4.logging;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>FORender and FODocument.generate(file, file) render the README's example.fo.</summary>
    public class FORenderTests
    {
        static readonly MemoryStream Log = new MemoryStream();
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "forender-" + Guid.NewGuid().ToString("N"))).FullName;
        static FORenderTests() { Logger.getLogger().addHandler(new StreamHandler(Log)); }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so the sample is found
        /// two folders up under FORender. The source tree must therefore be present where the tests
        /// run.
        /// </summary>
        static string Example([CallerFilePath] string here = "") => Path.Combine(Path.GetDirectoryName(here), "..", "..", "FORender", "example.fo");

        [Fact]
        public void ExampleHasThreePagesNumberedWithCitationNoticeAndText()
        {
            string file = Path.Combine(Dir, "example.pdf");
            new FODocument().generate(Example(), file);
            var pdf = Pdf.Load(file);
            var pages = pdf.PageStrings();
            Assert.Equal(3, pdf.PageCount);
            for (int i = 0; i < 3; i++)
            {
                string text = string.Concat(pages[i]);
                Assert.Contains("ExampleReport,page", text);
                Assert.Contains("Footerpage", text);
                // The page number, for example "2" on page two, must appear as exactly two whole
                // strings on its page.
                Assert.Equal(2, pages[i].Count(s => s == (i + 1).ToString()));
                Assert.Contains("createdwithanevaluationcopy", text);
            }
            Assert.Single(pages[0], "3"); // the citation of the summary's page
            string all = string.Concat(pages.Select(p => string.Concat(p)));
            int at = 0;
            // at keeps the start of the last match, so each string must be found at or after the
            // previous one. The trailing dots stop "Paragraph1." from matching inside
            // "Paragraph10.".
            foreach (string s in Enumerable.Range(1, 10).Select(n => "Paragraph" + n + ".").Concat(new[] { "Summary", "Theendoftheexample." }))
                Assert.True((at = all.IndexOf(s, at, StringComparison.Ordinal)) >= 0, s);
            Assert.Contains("Summary", string.Concat(pages[2]));
            // drawn inside the page (the viewport is moved to the page top), with q/Q balanced
            foreach (Match m in Regex.Matches(string.Concat(pdf.Streams()), @" (-?[\d.]+) cm\b"))
                Assert.InRange(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), 0, 842);
            // Only streams with text objects are checked. Literal strings in parentheses, escapes
            // included, are removed first so a q or Q inside text is not counted. Then the
            // standalone q and Q operators must match in number.
            foreach (string ops in pdf.Streams().Where(s => s.Contains(" BT ")).Select(s => Regex.Replace(s, @"\((?:\\.|[^\\)])*\)", "")))
                Assert.Equal(Regex.Matches(ops, @"(?<!\S)q(?!\S)").Count, Regex.Matches(ops, @"(?<!\S)Q(?!\S)").Count);
            // An ICC profile header carries the signature acsp at bytes 36 to 39, and the length
            // check keeps Substring in range.
            Assert.Contains(pdf.Streams(), s => s.Length > 128 && s.Substring(36, 4) == "acsp"); // the sRGB profile
            Assert.DoesNotContain("<FEFF0030>", pdf.Raw); // no Creator/Subject/Keywords "0"
            Assert.Contains("/Evaluation)", pdf.Raw);
        }

        [Fact]
        public void FORenderWritesTempPdfInTheFolderOrPrintsTheMessage()
        {
            MethodInfo main = Type.GetType("FORender.Program, FORender").GetMethod("Main");
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            // With only the input path, Main prints its usage message. Console.Out is restored in
            // finally even if Invoke throws.
            try { main.Invoke(null, new object[] { new[] { Example() } }); }
            finally { Console.SetOut(console); }
            Assert.Contains("No file to render or no path output!", output.ToString());
            string folder = Directory.CreateDirectory(Path.Combine(Dir, "out")).FullName;
            main.Invoke(null, new object[] { new[] { Example(), folder } });
            Assert.Equal(3, Pdf.Load(Path.Combine(folder, "temp.pdf")).PageCount);
        }

        [Fact]
        public void PlaceholderKeyStaysEvaluationAndAStandardEditionKeyThrows()
        {
            Assert.Matches(@"^\d+(\.\d+)+$", Generator.GetVersion());
            Generator.setRuntimeKey("YOUR-IBEX-RUNTIME-KEY");
            Assert.False(OldGenerator.getRuntimeLicensed());
            // This key must be refused with IncorrectEditionKeyException, and the placeholder key
            // is then set again.
            Assert.Throws<IncorrectEditionKeyException>(() => Generator.setRuntimeKey("001" + new string('0', 40)));
            Generator.setRuntimeKey("YOUR-IBEX-RUNTIME-KEY");
        }

        [Fact]
        public void MalformedXmlAndUnknownElementsEndWithTheCodesOwnLines()
        {
            string bad = Path.Combine(Dir, "bad.fo"), unknown = Path.Combine(Dir, "unknown.fo");
            File.WriteAllText(bad, "<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set>");
            // The file stops after opening two elements, so the XML reader throws out of generate.
            Assert.Throws<XmlException>(() => new FODocument().generate(bad, bad + ".pdf"));
            File.WriteAllText(unknown, "<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p'><fo:region-body/></fo:simple-page-master></fo:layout-master-set>"
                + "<fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'><fo:block>Kept <fo:bogus-thing>x</fo:bogus-thing></fo:block></fo:flow></fo:page-sequence></fo:root>");
            // An unsupported element inside a block is skipped without failing the run, and the
            // text around it still reaches the PDF.
            new FODocument().generate(unknown, unknown + ".pdf");
            Assert.Contains("Kept", Pdf.Load(unknown + ".pdf").Text);
            // Log holds the output of every test in this class run so far, not only this one.
            string log = Encoding.UTF8.GetString(Log.ToArray());
            Assert.Contains("XML Exception ", log);
            Assert.Contains("element 'bogus-thing' is not a supported XSL-FO element and will be skipped", log);
        }

        [Fact]
        public void TraceHandlerWritesEachRecordToTheTraceListeners()
        {
            var trace = new StringWriter();
            var listener = new TextWriterTraceListener(trace);
            Trace.Listeners.Add(listener);
            // The TraceHandler stays on the shared logger after the test; only the listener is
            // removed in finally.
            Logger.getLogger().addHandler(new TraceHandler());
            try { Pdf.Generate("<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p'><fo:region-body/></fo:simple-page-master></fo:layout-master-set>"
                + "<fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'><fo:block><fo:traced-thing/></fo:block></fo:flow></fo:page-sequence></fo:root>"); }
            finally { Trace.Listeners.Remove(listener); }
            Assert.Contains("element 'traced-thing' is not a supported XSL-FO element", trace.ToString());
        }
    }
}
