/*
 * Generates small XSL-FO documents that use the library's ibex extension elements and attributes,
 * renders each to an in-memory PDF, and checks the result by searching the raw PDF text with
 * regular expressions. Obj follows an indirect reference "/key N 0 R" to the body of object N, so
 * the catalog, Info, Encrypt and similar dictionaries can be inspected. For encrypted output the
 * tests derive the file key themselves with MD5 and their own RC4, then decrypt and inflate the
 * streams. Files that the library must read, such as profiles, attachments and images, are written
 * to the temp directory and deleted by the test that created them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>The library's own namespace extensions (properties, security, pdfa, pdfx, attachments, ...), read back from the PDF.</summary>
    public class IbexExtensionsTests
    {
        /// <summary>
        /// Builds a complete fo:root with one 300pt square page master and one page sequence. The
        /// top argument goes before the layout-master-set, for extension elements and declarations,
        /// and body goes inside the flow. The master argument is spliced into the
        /// simple-page-master start tag as extra attributes, so it must begin with a space.
        /// </summary>
        static string Fo(string top, string body, string master = "") =>
            "<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format' xmlns:ibex='http://www.torbera.com/2003/ibex/Format'>" + top +
            "<fo:layout-master-set><fo:simple-page-master master-name='p' page-width='300pt' page-height='300pt'" + master +
            "><fo:region-body margin='20pt'/></fo:simple-page-master></fo:layout-master-set><fo:page-sequence master-reference='p'>" +
            "<fo:flow flow-name='xsl-region-body'>" + body + "</fo:flow></fo:page-sequence></fo:root>";

        /// <summary>
        /// Passes no document, so Pdf.Generate uses a new FODocument for every run.
        /// </summary>
        static Pdf Run(string fo) => Pdf.Generate(fo);

        static string Temp(string ext, byte[] data)
        {
            // The GUID in N format is 32 hex digits without hyphens, so repeated runs do not
            // collide. The extension is kept because each test needs a particular file type.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>A Unicode text string as the library writes it: UTF-16BE hex with a byte order mark.</summary>
        static string U(string s) => "<FEFF" + string.Concat(s.Select(c => ((int)c).ToString("X4"))) + ">";

        /// <summary>The body of the object that the entry /key refers to, in within (default: the whole file).</summary>
        static string Obj(Pdf pdf, string key, string within = null) => Regex.Match(pdf.Raw, @"(?<!\d)" +
            Regex.Match(within ?? pdf.Raw, "/" + key + @" (\d+) 0 R").Groups[1].Value + @" 0 obj(.*?)endobj", RegexOptions.Singleline).Groups[1].Value;

        /// <summary>
        /// Returns the first capture group of the first match, or an empty string when the pattern
        /// does not match.
        /// </summary>
        static string Get(string s, string pattern) => Regex.Match(s, pattern).Groups[1].Value;

        /// <summary>
        /// Turns pairs of hex digits into bytes: "28BF" gives 0x28, 0xBF. An odd last digit is
        /// dropped because Length / 2 rounds down.
        /// </summary>
        static byte[] Hex(string h) => Enumerable.Range(0, h.Length / 2).Select(i => Convert.ToByte(h.Substring(2 * i, 2), 16)).ToArray();

        /// <summary>
        /// RC4. The first loop permutes s under the key, repeated cyclically. The second XORs one
        /// keystream byte into each data byte. Encrypting and decrypting are the same call, which
        /// both UserKey and the stream decryption rely on.
        /// </summary>
        static byte[] Rc4(byte[] key, byte[] data)
        {
            var s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            for (int i = 0, j = 0; i < 256; i++) { j = (j + s[i] + key[i % key.Length]) & 255; var t = s[i]; s[i] = s[j]; s[j] = t; }
            var o = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++) { i = (i + 1) & 255; j = (j + s[i]) & 255; var t = s[i]; s[i] = s[j]; s[j] = t; o[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 255]); }
            return o;
        }

        /// <summary>
        /// The fixed 32 bytes that UserKey appends to the password and encrypts again to rebuild
        /// /U.
        /// </summary>
        static readonly byte[] Pad = Hex("28BF4E5E4E758A4164004E56FFFA01082E2E00B6D0683E802F0CA9FE6453697A");

        /// <summary>The standard security handler's user password check (PDF 1.7, algorithms 3.2, 3.4, 3.5): the file key, or null.</summary>
        static byte[] UserKey(Pdf pdf, string enc, string password)
        {
            // Reads /O and /U from the encryption dictionary and the first string of the trailer's
            // /ID array.
            byte[] o = Hex(Get(enc, @"/O <(\w+)>")), u = Hex(Get(enc, @"/U <(\w+)>")), id = Hex(Get(pdf.Raw, @"/ID \[<(\w+)>"));
            // /P is a signed permissions word and /R is a single-digit revision. n is the key
            // length in bytes, so /Length 40 gives 5 and /Length 128 gives 16.
            int p = int.Parse(Get(enc, @"/P (-?\d+)")), r = int.Parse(Get(enc, @"/R (\d)")), n = int.Parse(Get(enc, @"/Length (\d+)")) / 8;
            var md5 = MD5.Create();
            // The password is padded or cut to exactly 32 bytes with Pad. It is then followed by
            // /O, /P as four bytes in the machine's byte order, and the ID.
            byte[] h = md5.ComputeHash(Encoding.ASCII.GetBytes(password).Concat(Pad).Take(32).Concat(o).Concat(BitConverter.GetBytes(p)).Concat(id).ToArray());
            // From revision 3 on, the first n bytes are hashed again 50 times. Revision 2 keeps
            // the single hash.
            for (int i = 0; r >= 3 && i < 50; i++) h = md5.ComputeHash(h.Take(n).ToArray());
            // Revision 2 encrypts Pad itself. Revision 3 encrypts the MD5 of Pad followed by the
            // ID.
            byte[] key = h.Take(n).ToArray(), x = Rc4(key, r == 2 ? Pad : md5.ComputeHash(Pad.Concat(id).ToArray()));
            // Revision 3 adds 19 more passes, each with every key byte XORed with the pass number
            // 1 to 19.
            for (int i = 1; r >= 3 && i < 20; i++) x = Rc4(key.Select(b => (byte)(b ^ i)).ToArray(), x);
            // Only x.Length bytes of /U are compared: 32 for revision 2, 16 for revision 3. On a
            // match the password yields the file key.
            return x.SequenceEqual(u.Take(x.Length)) ? key : null;
        }

        [Fact]
        public void PropertiesFillTheInfoDictionary()
        {
            // Besides the standard fields, the custom name/value pair also lands in Info, and
            // page-mode is written to the catalog.
            var pdf = Run(Fo("<ibex:properties title='The Title' author='Ann Author' subject='The Subject' keywords='k1, k2' creator='The Creator' page-mode='thumbs'>" +
                "<ibex:custom name='Client' value='ACME'/></ibex:properties>", "<fo:block>Hello</fo:block>"));
            string info = Obj(pdf, "Info");
            // Each expected pair is split at its first space, so "Keywords k1, k2" must appear as
            // /Keywords followed by U("k1, k2").
            foreach (var e in new[] { "Title The Title", "Author Ann Author", "Subject The Subject", "Keywords k1, k2", "Creator The Creator", "Client ACME" })
                Assert.Contains("/" + e.Substring(0, e.IndexOf(' ') + 1) + U(e.Substring(e.IndexOf(' ') + 1)), info);   // Subject etc. need j9's Info fix
            Assert.Contains("/PageMode /UseThumbs", Obj(pdf, "Root"));
        }

        [Fact]
        public void SecurityEncryptsSoThatTheUserPasswordOpensIt()
        {
            // Passwords alone, with no deny-* permission, are enough to encrypt (40-bit RC4, revision 2).
            var pdf = Run(Fo("<ibex:security user-password='upw' owner-password='opw'/>", "<fo:block>Secret</fo:block>"));
            string enc = Obj(pdf, "Encrypt");
            Assert.Contains("/Filter /Standard", enc);
            Assert.Contains("/R 2", enc);
            // The empty password must fail, which shows that a user password is in force.
            Assert.Null(UserKey(pdf, enc, ""));
            byte[] key = UserKey(pdf, enc, "upw");
            // With that key the streams decrypt, and the page content holds the text.
            string text = "";
            // Captures the number of each object whose dictionary is followed by the stream
            // keyword. The tempered pattern stops at the first ">> stream" or endobj, so one match
            // cannot span two objects.
            foreach (Match m in Regex.Matches(pdf.Raw, @"(\d+) 0 obj\s*<<(?:(?!>>\s*stream|endobj).)*?>>\s*stream\r?\n", RegexOptions.Singleline))
            {
                int start = m.Index + m.Length, n = int.Parse(m.Groups[1].Value);
                // Raw is the ISO-8859-1 decoding of Bytes, one char per byte, so string offsets
                // are also byte offsets.
                byte[] data = pdf.Bytes.Skip(start).Take(pdf.Raw.IndexOf("endstream", start) - start).ToArray();
                // The per-object key is the MD5 of the file key, the object number's low three
                // bytes and a zero two-byte generation, cut to 10 bytes. For example, object 12
                // appends 0C 00 00 00 00.
                byte[] objKey = MD5.Create().ComputeHash(key.Concat(new byte[] { (byte)n, (byte)(n >> 8), (byte)(n >> 16), 0, 0 }).ToArray()).Take(10).ToArray();
                // Every stream is inflated. Inflate skips the two-byte zlib header and keeps
                // whatever it could decode, so non-text streams only add noise to text.
                text += Encoding.GetEncoding("ISO-8859-1").GetString(Pdf.Inflate(Rc4(objKey, data)));
            }
            Assert.Contains("(Secret)", text);
        }

        [Fact]
        public void SecurityPermissionsAndBitsChooseTheHandler()
        {
            var pdf = Run(Fo("<ibex:security user-password='upw' owner-password='opw' deny-print='true' bits='128'/>", "<fo:block>Secret</fo:block>"));
            string enc = Obj(pdf, "Encrypt");
            // The dictionary entries may come in either order, so both orders are accepted.
            Assert.Matches(@"/R 3[\s\S]*/V 2|/V 2[\s\S]*/R 3", enc);
            Assert.Contains("/Length 128", enc);
            // The value 4 is the print permission bit. Masking works on a negative /P too.
            Assert.Equal(0, int.Parse(Get(enc, @"/P (-?\d+)")) & 4);   // print bit cleared
            Assert.NotNull(UserKey(pdf, enc, "upw"));
            // The owner password run through the user-password algorithm must not give the key.
            Assert.Null(UserKey(pdf, enc, "opw"));
            // A security element with no passwords or permissions leaves the output unencrypted.
            Assert.DoesNotContain("/Encrypt", Run(Fo("<ibex:security/>", "<fo:block>Open</fo:block>")).Raw);
        }

        [Fact]
        public void PdfaWritesOutputIntentAndXmpMetadata()
        {
            // The pdfa element carries both attributes and XMP children, and a title is given both
            // in ibex:properties and in the XMP dc:title.
            var pdf = Run(Fo("<ibex:properties title='Info Title'/><ibex:pdfa output-condition='Screen' info='sRGB'><x:xmpmeta xmlns:x='adobe:ns:meta/'>" +
                "<rdf:RDF xmlns:rdf='http://www.w3.org/1999/02/22-rdf-syntax-ns#'><rdf:Description rdf:about='' xmlns:pdfaid='http://www.aiim.org/pdfa/ns/id/'>" +
                "<pdfaid:part>1</pdfaid:part></rdf:Description><rdf:Description rdf:about='' xmlns:dc='http://purl.org/dc/elements/1.1/'>" +
                "<dc:title><rdf:Alt><rdf:li xml:lang='x-default'>XMP Title</rdf:li></rdf:Alt></dc:title></rdf:Description></rdf:RDF></x:xmpmeta></ibex:pdfa>", "<fo:block>Archive</fo:block>"));
            // Metadata is looked up within the catalog body, so it is the catalog's /Metadata
            // reference that is followed.
            string catalog = Obj(pdf, "Root"), xmp = Obj(pdf, "Metadata", catalog);
            Assert.Contains("/S /GTS_PDFA1", catalog);
            // The pdfa element's own attributes survive the reading of its XMP children.
            Assert.Contains("/OutputCondition (Screen)", catalog);
            Assert.Contains("/Info (sRGB)", catalog);
            Assert.Contains("/MarkInfo", catalog);
            Assert.Contains("<pdfaid:part>1</pdfaid:part>", xmp);
            // Neither the creation date nor the closing packet trailer is in the input XMP; the
            // library adds both.
            Assert.Contains("<xmp:CreateDate", xmp);
            Assert.Contains("<?xpacket end=\"w\"?>", xmp);
            // The output profile is the default sRGB profile (needs the resource j9 ships).
            Assert.Contains("/N 3", Obj(pdf, "DestOutputProfile", catalog));
            // "acsp" is the signature in every ICC profile header, so finding it shows that the
            // profile data is embedded.
            Assert.Contains("acsp", string.Concat(pdf.Streams()));
            // A title given in the XMP is not overridden by the Info dictionary's.
            Assert.Contains("XMP Title", xmp);
            Assert.DoesNotContain("/Title", Obj(pdf, "Info"));
        }

        [Fact]
        public void PdfxWritesOutputIntentWithTheGivenProfile()
        {
            // ASCII bytes let the test find the profile content again among the streams.
            string icc = Temp(".icc", Encoding.ASCII.GetBytes("CMYK-PROFILE-BYTES"));
            var pdf = Run(Fo("<ibex:pdfx color-profile-file-name='" + icc + "' output-condition='Coated' output-condition-identifier='FOGRA39'/>",
                "<fo:block color='red'>Print</fo:block>"));
            string catalog = Obj(pdf, "Root"), info = Obj(pdf, "Info");
            Assert.Contains("/S /GTS_PDFX", catalog);
            Assert.Contains("/OutputConditionIdentifier (FOGRA39)", catalog);
            Assert.Contains("/OutputCondition (Coated)", catalog);
            Assert.Contains("/RegistryName (http://www.color.org)", catalog);
            Assert.Contains("/N 4", Obj(pdf, "DestOutputProfile", catalog));
            // Assert.Contains on a collection tests element equality, so one whole stream must
            // equal the file content.
            Assert.Contains("CMYK-PROFILE-BYTES", pdf.Streams());
            Assert.Contains("/GTS_PDFXVersion (PDF/X-1a:2001)", info);
            // The document sets no title, so PDF/X output supplies one, written as a UTF-16BE
            // string.
            Assert.Contains("/Title " + U("required-pdfx-title"), info);
            // color='red' becomes the CMYK fill 0 1 1 0 k rather than an RGB fill.
            Assert.Contains("0 1 1 0 k", string.Concat(pdf.Streams()));   // the document is CMYK
            // Without a profile file the document stays plain PDF.
            Assert.DoesNotContain("/OutputIntents", Run(Fo("<ibex:pdfx/>", "<fo:block>Print</fo:block>")).Raw);
            File.Delete(icc);
        }

        [Fact]
        public void CmykColorProfileDeclarationMakesColoursCmyk()
        {
            // The profile's src is only a name; the test creates no such file.
            string content = string.Concat(Run(Fo("<fo:declarations><fo:color-profile color-profile-name='cmyk' src='x.icc'/></fo:declarations>",
                "<fo:block color='red'>Ink</fo:block>")).Streams());
            // The CMYK fill must come before the font selection and the shown string in the same
            // text run.
            Assert.Matches(@"0 1 1 0 k /Helv 12 Tf[^\]]*\(Ink\)", content);
            Assert.DoesNotContain(" rg ", content);
        }

        [Fact]
        public void AttachmentsAreEmbeddedFiles()
        {
            // The same file backs one attachment, while a second one points at a name that does
            // not exist.
            string file = Temp(".txt", Encoding.ASCII.GetBytes("attached file content"));
            var pdf = Run(Fo("<ibex:attachments><ibex:attachment src='" + file + "' name='notes.txt' description='Some notes'/>" +
                "<ibex:attachment src='" + file + ".missing'/></ibex:attachments>", "<fo:block>Attach</fo:block>"));
            Assert.Contains("/Names [" + U("notes.txt"), Obj(pdf, "EmbeddedFiles"));
            Assert.Single(Regex.Matches(pdf.Raw, "/Type /Filespec").Cast<Match>());   // the missing file is skipped
            Assert.Contains("/UF (notes.txt)", pdf.Raw);
            Assert.Contains("/Desc (Some notes)", pdf.Raw);
            // /Size is the uncompressed length: "attached file content" is 21 ASCII bytes.
            Assert.Contains("/Size 21", pdf.Raw);
            // Compressed once: the stream inflates to the file itself.
            Assert.Contains("attached file content", pdf.Streams());
            File.Delete(file);
        }

        [Fact]
        public void ViewerPreferencesAndScriptGoInTheCatalog()
        {
            // center-window='false' checks that a false value is left out rather than written as
            // false.
            var pdf = Run(Fo("<ibex:viewer-preferences hide-toolbar='true' hide-menubar='true' hide-window-ui='true' fit-window='true' center-window='false' display-doc-title='true'/>" +
                "<ibex:script>app.alert('Hi (there)');</ibex:script>", "<fo:block>View</fo:block>"));
            string catalog = Obj(pdf, "Root"), prefs = Obj(pdf, "ViewerPreferences", catalog), action = Obj(pdf, "OpenAction", catalog);
            foreach (string name in new[] { "HideToolbar", "HideMenubar", "HideWindowUI", "FitWindow", "DisplayDocTitle" })
                Assert.Contains("/" + name + " true", prefs);
            Assert.DoesNotContain("CenterWindow", prefs);
            Assert.Contains("/S /JavaScript", action);
            // The parentheses inside the script are backslash-escaped in the PDF literal string.
            Assert.Contains(@"/JS (app.alert\('Hi \(there\)'\);)", action);
        }

        [Fact]
        public void CountersVersionAndBaseUrlComeOut()
        {
            // Only the first counter element sets the start value and post-increment; the later
            // ones refer to it by name alone.
            var pdf = Run(Fo("", "<fo:block>V<ibex:version/></fo:block><fo:block><ibex:document-base-url value='http://example.com/base/'/>" +
                "C<ibex:custom-counter counter-name='c' counter-initial-value='5' counter-post-increment='true'/><ibex:custom-counter counter-name='c'/>" +
                "<ibex:custom-counter counter-name='c'/>M<ibex:custom-counter-max counter-name='c'/></fo:block>"));
            // The counters are written as deferred lines: 5, 6, 7 and the maximum 7.
            string content = string.Concat(pdf.Streams().Where(s => s.Contains(" TJ")));
            // The digit runs are joined in stream order, so the order of the deferred values is
            // checked too.
            Assert.Equal("5677", string.Concat(Regex.Matches(content, @"\((\d+)\)").Cast<Match>().Select(m => m.Groups[1].Value)));
            Assert.Contains(ibex4.versioning.XVersion.GetBuildIndependentVersion(), pdf.Text);
            Assert.Contains("/Base (http://example.com/base/)", Obj(pdf, "URI", Obj(pdf, "Root")));
        }

        [Fact]
        public void MaskInsideExternalGraphicBecomesTheImageColourKey()
        {
            // An 8x4 bitmap with a red left half and a white right half, saved as JPEG so that it
            // is embedded with DCTDecode.
            var bmp = new Bitmap(8, 4);
            using (var g = Graphics.FromImage(bmp)) { g.Clear(Color.White); g.FillRectangle(Brushes.Red, 0, 0, 4, 4); }
            // Temp only reserves the name; Bitmap.Save then overwrites the empty file.
            string jpg = Temp(".jpg", new byte[0]);
            bmp.Save(jpg, ImageFormat.Jpeg);
            // Missing bounds take the full range, so red-min 240 gives 240 255. The second mask
            // sits in a plain block.
            var pdf = Run(Fo("", "<fo:block><fo:external-graphic src=\"url('" + jpg + "')\"><ibex:mask red-min='240' green-min='240' green-max='250' blue-min='240'/>" +
                "</fo:external-graphic></fo:block><fo:block><ibex:mask red-min='1'/>Not in a graphic</fo:block>"));
            Assert.Contains("/Filter /DCTDecode", pdf.Raw);
            // Single proves that the mask outside an external-graphic adds no second /Mask array.
            Assert.Single(Regex.Matches(pdf.Raw, @"/Mask \[240 255 240 250 240 255\]").Cast<Match>());
            File.Delete(jpg);
        }

        [Fact]
        public void RadiusAttributesDrawRoundedCornersAtTheBorderWidth()
        {
            string square = string.Concat(Run(Fo("", "<fo:block border='2pt solid black'>Box</fo:block>")).Streams());
            string round = string.Concat(Run(Fo("", "<fo:block border='2pt solid black' ibex:radius-top-left='10pt' ibex:radius-top-right='10pt' " +
                "ibex:radius-bottom-left='10pt' ibex:radius-bottom-right='10pt'>Box</fo:block>")).Streams());
            Assert.DoesNotMatch(@" c\s", square);
            // Each rounded corner is one Bezier curve (the c operator), so four radii give exactly
            // four curves while the square box has none.
            Assert.Equal(4, Regex.Matches(round, @" c\s").Count);
            // The rounded border is stroked at the 2pt border width.
            Assert.Matches(@"\b2 w\b", round);
            Assert.DoesNotMatch(@"\b1 w\b", round);
        }

        [Fact]
        public void BleedTrimAndOverprintAttributesOnThePageMaster()
        {
            // A profile file puts the document in PDF/X mode; the three bytes are not a real
            // profile.
            string icc = Temp(".icc", new byte[] { 1, 2, 3 });
            var pdf = Run(Fo("<ibex:pdfx color-profile-file-name='" + icc + "'/>", "<fo:block>Bleed</fo:block>",
                " ibex:bleed-width='10pt' ibex:trim-left-width='5pt' ibex:overprint-stroking='true' ibex:overprint-nonstroking='false'"));
            Assert.Contains("/MediaBox [0 0 300 300]", pdf.Raw);
            // bleed-width insets the 300pt media box by 10pt on every side.
            Assert.Contains("/BleedBox [10 10 290 290]", pdf.Raw);
            // trim-left-width moves only the left edge of the bleed box in: 10 + 5 = 15.
            Assert.Contains("/TrimBox [15 10 290 290]", pdf.Raw);
            // /OP carries the stroking overprint and /op the non-stroking one.
            string gs = Obj(pdf, "GS_PDFX");
            Assert.Contains("/OP true", gs);
            Assert.Contains("/op false", gs);
            File.Delete(icc);
        }
    }
}
