/*
 * Renders FO documents that place raster images and SVG drawings, and checks the PDF that results
 * by regex on its raw text. Render writes the FO into a new temporary folder so that relative
 * image names resolve beside it, runs an optional setup step on the FODocument, generates t.pdf
 * and loads it back; Pic, Tiff and Bmp4 build the image files it uses. Draws reads each image
 * draw's cm matrix for the drawn size; Obj, ObjN and Content follow a resource name to its object
 * dictionary or inflated stream; Image and Drawing follow a wrapping group or form one level to
 * what it holds. A logger handler added once collects log text for the failure test, and Dispose
 * deletes every folder NewDir made.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ibex4.logging;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>Raster images and SVG drawings placed through FODocument.</summary>
    public class ImageTests : IDisposable
    {
        /// <summary>
        /// The handler is added once, in the static constructor, and the stream is never cleared,
        /// so Logged holds the log of every test run so far; assertions only check that it contains
        /// a given text.
        /// </summary>
        static readonly MemoryStream Log = new MemoryStream();
        static ImageTests() { Logger.getLogger().addHandler(new StreamHandler(Log)); }
        static string Logged => Encoding.UTF8.GetString(Log.ToArray());

        /// <summary>
        /// 400 by 500pt page with a 10pt margin; that margin is the x of 10 expected in the padding
        /// test.
        /// </summary>
        internal const string Head = "<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p' page-width='400pt' page-height='500pt' margin='10pt'><fo:region-body/></fo:simple-page-master></fo:layout-master-set><fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'>";

        readonly List<string> dirs = new List<string>();
        /// <summary>
        /// xUnit makes a new instance for each test, so Dispose removes just the folders that one
        /// test made, with their contents.
        /// </summary>
        public void Dispose() => dirs.ForEach(d => Directory.Delete(d, true));

        string NewDir()
        {
            string d = Path.Combine(Path.GetTempPath(), "ibex4-images-" + Guid.NewGuid().ToString("N"));
            dirs.Add(d);
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>
        /// t.fo is written into dir so that a relative src resolves against that folder; setup runs
        /// before generate because named images and credentials must be registered before
        /// rendering.
        /// </summary>
        static Pdf Render(string dir, string body, Action<FODocument> setup = null)
        {
            File.WriteAllText(Path.Combine(dir, "t.fo"), Head + body + "</fo:flow></fo:page-sequence></fo:root>");
            var doc = new FODocument();
            setup?.Invoke(doc);
            doc.generate(Path.Combine(dir, "t.fo"), Path.Combine(dir, "t.pdf"));
            return Pdf.Load(Path.Combine(dir, "t.pdf"));
        }

        /// <summary>
        /// alpha selects a 32bpp ARGB bitmap on a transparent background, so the PNG keeps an alpha
        /// channel; the placement test expects /SMask for it.
        /// </summary>
        internal static byte[] Pic(ImageFormat f, int w = 40, int h = 20, bool alpha = false)
        {
            using (var b = new Bitmap(w, h, alpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb))
            {
                using (var g = Graphics.FromImage(b))
                {
                    g.Clear(alpha ? Color.Transparent : Color.Red);
                    g.FillEllipse(Brushes.Blue, 0, 0, w, h);
                }
                // At 72 dpi one pixel is one point, so an image with no size given is drawn at 40
                // by 20pt.
                b.SetResolution(72, 72);
                var m = new MemoryStream();
                b.Save(m, f);
                return m.ToArray();
            }
        }

        /// <summary>An uncompressed RGB TIFF with its resolution set (Mono's encoder writes none).</summary>
        static byte[] Tiff(int w, int h, int dpi)
        {
            var m = new MemoryStream();
            var o = new BinaryWriter(m);
            // The int after the header is the offset of the directory, 8; the short is its entry
            // count, and E writes each of the 12 entries as tag, type, count and value in 12
            // bytes.
            o.Write(0x002A4949); o.Write(8); o.Write((short)12);
            void E(int tag, int type, int n, int v) { o.Write((short)tag); o.Write((short)type); o.Write(n); o.Write(v); }
            // Values that do not fit an entry follow the directory: 8 header bytes + 2 count bytes
            // + 12 × 12 entry bytes + 4 bytes for the zero written after the entries gives 158 for
            // the three shorts, then 164 and 172 for the two rationals (8 bytes each) and 180 for
            // the pixels.
            E(256, 4, 1, w); E(257, 4, 1, h); E(258, 3, 3, 158); E(259, 3, 1, 1); E(262, 3, 1, 2); E(273, 4, 1, 180);
            E(277, 3, 1, 3); E(278, 4, 1, h); E(279, 4, 1, w * h * 3); E(282, 5, 1, 164); E(283, 5, 1, 172); E(296, 3, 1, 2);
            o.Write(0); o.Write((short)8); o.Write((short)8); o.Write((short)8);
            // Each resolution is written as the rational dpi / 1.
            o.Write(dpi); o.Write(1); o.Write(dpi); o.Write(1);
            // w × h pixels of three bytes each, which matches the byte count w * h * 3 written in
            // the directory.
            for (int i = 0; i < w * h; i++) o.Write(new byte[] { 0, 128, 255 });
            return m.ToArray();
        }

        /// <summary>A 4-bit palette BMP, 8 x h: the left half red (index 0), the right half blue (index 1).</summary>
        static byte[] Bmp4(int h)
        {
            var m = new MemoryStream();
            var o = new BinaryWriter(m);
            // The offset 62 is the 14-byte file header + the 40-byte info header + two 4-byte
            // palette entries; each row takes 4 bytes, so the file size is 62 + 4h.
            o.Write((short)0x4D42); o.Write(62 + 4 * h); o.Write(0); o.Write(62);
            o.Write(40); o.Write(8); o.Write(h); o.Write((short)1); o.Write((short)4); o.Write(0); o.Write(4 * h); o.Write(2835); o.Write(2835); o.Write(2); o.Write(0);
            o.Write(0x00FF0000); o.Write(0x000000FF);
            // Eight 4-bit pixels fill exactly 4 bytes, a multiple of 4, so rows need no padding;
            // 0, 0 sets the left four pixels to index 0 and 0x11, 0x11 the right four to index 1.
            for (int i = 0; i < h; i++) o.Write(new byte[] { 0, 0, 0x11, 0x11 });
            return m.ToArray();
        }

        /// <summary>The dictionary text of the object that a resource name refers to.</summary>
        static string Obj(Pdf p, string name) => ObjN(p, Regex.Match(p.Raw, "/" + name + @" (\d+) 0 R").Groups[1].Value);
        /// <summary>
        /// The lookbehind keeps "3 0 obj" from matching inside "13 0 obj", and the lazy group stops
        /// at the first stream or endobj, so only the dictionary text is returned.
        /// </summary>
        static string ObjN(Pdf p, string n) => Regex.Match(p.Raw, @"(?<!\d)" + n + @" 0 obj(.*?)(?:stream|endobj)", RegexOptions.Singleline).Groups[1].Value;

        /// <summary>The content stream of the object that a resource name refers to, inflated.</summary>
        static string Content(Pdf p, string name)
        {
            // The match runs through the line break after "stream", so the data starts right after
            // m.
            Match m = Regex.Match(p.Raw, @"(?<!\d)" + Regex.Match(p.Raw, "/" + name + @" (\d+) 0 R").Groups[1].Value + @" 0 obj(.*?)stream\r?\n", RegexOptions.Singleline);
            int end = p.Raw.IndexOf("endstream", m.Index + m.Length, StringComparison.Ordinal);
            // The match index in Raw is used as an offset into Bytes, which holds only while Raw
            // has one character per byte.
            byte[] data = p.Bytes.Skip(m.Index + m.Length).Take(end - m.Index - m.Length).ToArray();
            return Encoding.GetEncoding("ISO-8859-1").GetString(m.Groups[1].Value.Contains("/FlateDecode") ? Pdf.Inflate(data) : data);
        }

        /// <summary>Each "q w 0 0 h x y cm /Name Do" on the pages: the XObject name and the size it is drawn at.</summary>
        static List<(string name, double w, double h)> Draws(Pdf p) =>
            p.Streams().SelectMany(s => Regex.Matches(s, @"q ([\d.]+) 0 0 ([\d.]+) [-\d.]+ [-\d.]+ cm\s*/(\w+) Do").Cast<Match>())
                .Select(m => (m.Groups[3].Value, double.Parse(m.Groups[1].Value), double.Parse(m.Groups[2].Value))).ToList();

        /// <summary>The image XObject behind a drawn name: itself, or the one inside the transparency group that wraps it.</summary>
        static string Image(Pdf p, string name)
        {
            string d = Obj(p, name);
            // For a group the wrapped image is taken as the first name in its /XObject resources.
            return d.Contains("/Subtype /Image") ? d : Obj(p, Regex.Match(d, @"/XObject\s*<<\s*/(\w+)").Groups[1].Value);
        }

        [Fact]
        public void ImageFilesBesideTheFOArePlacedAsImageXObjects()
        {
            string dir = NewDir();
            File.WriteAllBytes(Path.Combine(dir, "a.jpg"), Pic(ImageFormat.Jpeg));
            File.WriteAllBytes(Path.Combine(dir, "b.png"), Pic(ImageFormat.Png));
            File.WriteAllBytes(Path.Combine(dir, "c.png"), Pic(ImageFormat.Png, alpha: true));
            File.WriteAllBytes(Path.Combine(dir, "d.gif"), Pic(ImageFormat.Gif));
            File.WriteAllBytes(Path.Combine(dir, "e.bmp"), Pic(ImageFormat.Bmp));
            File.WriteAllBytes(Path.Combine(dir, "f.tif"), Tiff(8, 4, 72));
            // The background block is the first draw; the images are all 40 by 20 pixels, so each
            // content-width keeps a 2:1 ratio: 41pt gives 20.5 and 45pt gives 22.5.
            Pdf p = Render(dir, "<fo:block background-image=\"url('b.png')\" background-repeat='no-repeat'>bg</fo:block><fo:block><fo:external-graphic src='a.jpg' content-width='40pt'/><fo:external-graphic src=\"url('b.png')\" content-width='41pt'/>"
                + "<fo:external-graphic src='url(c.png)' content-width='42pt'/><fo:external-graphic src='d.gif' content-width='43pt'/>"
                + "<fo:external-graphic src='e.bmp' content-width='44pt'/><fo:external-graphic src='f.tif' content-width='45pt'/></fo:block>");
            var d = Draws(p);
            Assert.Equal(new[] { 40.0, 40, 41, 42, 43, 44, 45 }, d.Select(x => x.w));
            Assert.Equal(new[] { 20.0, 20, 20.5, 21, 21.5, 22, 22.5 }, d.Select(x => x.h));
            // Skip(1) drops the background draw, so imgs[1] is the external b.png.
            var imgs = d.Skip(1).Select(x => Image(p, x.name)).ToList();
            Assert.All(imgs, i => Assert.Contains("/Subtype /Image", i));
            // The background and the external graphic both use b.png and must resolve to the same
            // image object.
            Assert.Equal(Image(p, d[0].name), imgs[1]);
            Assert.Contains("/DCTDecode", imgs[0]);
            Assert.Contains("/Width 40", imgs[0]);
            Assert.Contains("/SMask", imgs[2]);
            Assert.Contains("/Width 8", imgs[5]);
        }

        [Fact]
        public void FourBitPaletteBmpIsWrittenAsItsEightBitColours()
        {
            string dir = NewDir();
            File.WriteAllBytes(Path.Combine(dir, "a.bmp"), Bmp4(2));
            Pdf p = Render(dir, "<fo:block><fo:external-graphic src='a.bmp'/></fo:block>");
            string name = Draws(p)[0].name;
            Assert.Contains("/BitsPerComponent 8", Obj(p, name));
            // No size is given, so the image is drawn at its pixel size; the 4-bit palette indices
            // must be written as 8-bit colour values.
            Assert.StartsWith("\u00FF\0\0", Content(p, name)); // the first pixel is red
        }

        [Fact]
        public void ContentWidthHeightScalingAndPercentSizeTheImage()
        {
            string dir = NewDir();
            File.WriteAllBytes(Path.Combine(dir, "a.png"), Pic(ImageFormat.Png));
            var d = Draws(Render(dir, "<fo:block><fo:external-graphic src='a.png'/><fo:external-graphic src='a.png' content-height='10pt'/>"
                + "<fo:external-graphic src='a.png' content-width='60pt' content-height='10pt' scaling='non-uniform'/>"
                + "<fo:external-graphic src='a.png' content-width='60pt' content-height='10pt' scaling='uniform'/>"
                + "<fo:external-graphic src='a.png' content-width='50%'/></fo:block>"));
            // Traced: no size gives 40 × 20; content-height 10 keeps the ratio, 20 × 10;
            // non-uniform takes both values, 60 × 10; uniform with both given yields 60 × 30, the
            // width governing; 50% halves 40 × 20 to 20 × 10.
            Assert.Equal(new[] { (40.0, 20.0), (20, 10), (60, 10), (60, 30), (20, 10) }, d.Select(x => (x.w, x.h)));
        }

        [Fact]
        public void PaddingBeforeAnImageDoesNotMoveItSideways()
        {
            string dir = NewDir();
            File.WriteAllBytes(Path.Combine(dir, "a.png"), Pic(ImageFormat.Png));
            Pdf p = Render(dir, "<fo:block><fo:external-graphic src='a.png' padding-top='30pt'/></fo:block><fo:block><fo:external-graphic src='a.png'/></fo:block>");
            // The pattern matches the two draws at the natural 40 × 20 size; both must sit at x =
            // 10, the page margin.
            var x = p.Streams().SelectMany(s => Regex.Matches(s, @"q 40 0 0 20 ([-\d.]+) [-\d.]+ cm\s*/\w+ Do").Cast<Match>()).Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "10", "10" }, x);
        }

        [Fact]
        public void NamedImagesAndDataUrisAreLoadedFromMemory()
        {
            string dir = NewDir();
            byte[] png = Pic(ImageFormat.Png);
            // The URIs use "Bytes" and "stream" while the images are added as "bytes" and
            // "Stream", so the test expects the name lookup to ignore case.
            Pdf p = Render(dir, "<fo:block><fo:external-graphic src='url(data:application/ibex-image,Bytes)'/>"
                + "<fo:external-graphic src='url(data:application/ibex-image,stream)' content-width='20pt'/>"
                + "<fo:external-graphic src='url(data:image/png;base64," + Convert.ToBase64String(png) + ")' content-width='10pt'/></fo:block>",
                doc => { doc.addNamedImage("bytes", png); doc.addNamedImage("Stream", new MemoryStream(Pic(ImageFormat.Jpeg))); });
            var d = Draws(p);
            // The first image has no width, so it keeps its natural 40pt; the other two take their
            // content-width.
            Assert.Equal(new[] { 40.0, 20, 10 }, d.Select(x => x.w));
            Assert.Contains("/DCTDecode", Image(p, d[1].name));
            Assert.All(d, x => Assert.Contains("/Subtype /Image", Image(p, x.name)));
        }

        [Fact]
        public void HttpImageIsFetchedWithTheCredentialsForItsPrefix()
        {
            // Port 0 makes the listener bind to a free port, which is released at once so that
            // HttpListener can use it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            byte[] png = Pic(ImageFormat.Png);
            string good = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("ann:secret"));
            int served = 0;
            using (var http = new HttpListener())
            {
                http.Prefixes.Add(prefix);
                http.Start();
                var server = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            HttpListenerContext c = http.GetContext();
                            // Only the exact Basic header for the test user gets 200 and the PNG;
                            // any other request gets 401 with a Basic challenge.
                            bool ok = c.Request.Headers["Authorization"] == good;
                            c.Response.StatusCode = ok ? 200 : 401;
                            if (ok) { c.Response.OutputStream.Write(png, 0, png.Length); served++; }
                            else c.Response.AddHeader("WWW-Authenticate", "Basic realm=\"t\"");
                            c.Response.Close();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true };
                server.Start();
                string body = "<fo:block>Web <fo:external-graphic src=\"url('" + prefix + "img/a.png')\"/></fo:block>";
                Pdf denied = Render(NewDir(), body);
                // Without credentials nothing is drawn, but the text around the image still
                // renders.
                Assert.Empty(Draws(denied));
                Assert.Contains("Web", denied.Text);
                // Credentials are registered for a prefix of the image URL rather than the full
                // URL.
                Pdf p = Render(NewDir(), body, doc => doc.setNetworkCredentials(prefix + "img/", "ann", "secret", ""));
                http.Stop();
                // served counts only answers that carried the PNG, so this expects exactly one
                // successful fetch.
                Assert.Equal(1, served);
                Assert.Contains("/Subtype /Image", Image(p, Draws(p).Single().name));
            }
        }

        [Fact]
        public void WebProxyIsKeptForHttpImages()
        {
            var impl = new ibex4.logical.FODocumentImpl_PDF();
            var proxy = new WebProxy("http://127.0.0.1:1/");
            impl.setWebProxy(proxy);
            // The proxy set on the implementation must reach its render context as the same
            // instance.
            Assert.Same(proxy, impl.getRC().getWebProxy());
        }

        /// <summary>The content of the form that a drawn name shows: itself, or the one inside the group that wraps it.</summary>
        static string Drawing(Pdf p, string name)
        {
            string c = Content(p, name);
            Match m = Regex.Match(c, @"^\s*/(\w+) Do\s*$");
            // A content made only of one "/Name Do" is a wrapping form; the form it draws is
            // followed one level.
            return m.Success ? Content(p, m.Groups[1].Value) : c;
        }

        [Fact]
        public void SvgFileIsDrawnAsVectorsAtTheFOSize()
        {
            string dir = NewDir();
            File.WriteAllText(Path.Combine(dir, "d.svg"), "<svg xmlns='http://www.w3.org/2000/svg' width='100' height='50' viewBox='0 0 200 100'>"
                + "<rect x='10' y='10' width='80' height='80' fill='#ff0000'/><circle cx='150' cy='50' r='40' fill='blue'/></svg>");
            Pdf p = Render(dir, "<fo:block><fo:external-graphic src=\"url('d.svg')\" content-width='150pt'/></fo:block>");
            var d = Draws(p).Single();
            // Traced: content-width 150pt over the SVG width 100 is a scale of 1.5, split into the
            // 2 on the draw and the 0.75 inside it.
            Assert.Equal((2.0, 2.0), (d.w, d.h));
            string s = Drawing(p, d.name);
            Assert.Contains("0.75 0 0 0.75 0 0 cm", s);
            // The viewBox 200 units wide is mapped onto the width 100, a scale of 0.5.
            Assert.Contains("0.5 0 0 0.5 0 0 cm", s);
            Assert.Matches(@"1 0 0 rg 10 10 m .* f", s);
            // The circle path starts at cx, cy − r = 150, 10.
            Assert.Matches(@"0 0 1 rg 150 10 m [\d. ]+ c .* f", s);
            Assert.DoesNotContain("/Subtype /Image", p.Raw);
        }

        [Fact]
        public void InlineSvgDrawsShapesGradientsTextAndImagesAsVectors()
        {
            string dir = NewDir();
            File.WriteAllBytes(Path.Combine(dir, "a.png"), Pic(ImageFormat.Png));
            Pdf p = Render(dir, "<fo:block><fo:instream-foreign-object content-width='150pt'>"
                + "<svg xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' width='400' height='200' viewBox='0 0 800 400'><defs>"
                + "<linearGradient id='lg'><stop offset='0' stop-color='#ff0000'/><stop offset='1' stop-color='#0000ff'/></linearGradient>"
                + "<radialGradient id='rg'><stop offset='0' stop-color='yellow'/><stop offset='1' stop-color='green'/></radialGradient>"
                + "<style type='text/css'>.thick { stroke: #00ff00; stroke-width: 4 }</style><rect id='sq' width='20' height='20' fill='purple'/></defs>"
                + "<rect x='5' y='5' width='100' height='50' fill='url(#lg)'/><circle cx='160' cy='30' r='25' fill='url(#rg)'/>"
                + "<ellipse cx='250' cy='30' rx='40' ry='20' fill='orange' opacity='0.5'/><line x1='5' y1='70' x2='100' y2='70' class='thick'/>"
                + "<polyline points='110,70 130,90 150,70' fill='none' stroke='black'/><polygon points='160,70 180,100 200,70' style='fill:#123456'/>"
                + "<path d='M 210 80 C 220 60 240 60 250 80 S 280 100 290 80 A 20 10 0 0 1 330 80 Q 340 100 350 80 Z' fill='cyan'/>"
                + "<text x='10' y='150' font-family='Helvetica' font-size='20' fill='red'>Hello SVG</text>"
                + "<g transform='translate(300,120) rotate(45)'><use xlink:href='#sq'/></g><image x='350' y='150' width='40' height='20' xlink:href='a.png'/>"
                + "</svg></fo:instream-foreign-object></fo:block>");
            var d = Draws(p).Single();
            Assert.Equal((0.5, 0.5), (d.w, d.h));
            string s = Drawing(p, d.name);
            Assert.Contains("0.5 0 0 0.5 0 0 cm", s);
            // The rect filled by the linear gradient is painted through a pattern colour space.
            Assert.Matches(@"/Pattern cs.*\s+/\w+ scn.*\s+5 5 m .* f", s);
            // Shading type 2 is an axial shading and 3 a radial one, one for each gradient.
            Assert.Matches(@"/ShadingType 2\b", p.Raw);
            Assert.Matches(@"/ShadingType 3\b", p.Raw);
            // opacity 0.5 must become a fill alpha of 0.5 in a graphics state.
            Assert.Matches(@"/ca 0\.5", p.Raw);
            // The stroke and width come from the .thick rule in the style element, applied through
            // class.
            Assert.Contains("0 1 0 RG 4 w", s);
            // The polyline only sets stroke, so the width, cap, join and miter limit written are
            // defaults.
            Assert.Contains("0 0 0 RG 1 w 0 J 0 j 4 M 110 70 m  130 90 l  150 70 l  S", s);
            // Traced: #123456 is 18, 52, 86 out of 255, which is 0.0706, 0.2039 and 0.3373.
            Assert.Contains("0.0706 0.2039 0.3373 rg 160 70 m", s);
            // S reflects the previous control point 240,60 about the end point 250,80, giving
            // 260,100 as the first control point of the next curve.
            Assert.Matches(@"0 1 1 rg 210 80 m  220 60 240 60 250 80 c 260 100 280 100 290 80 c .* 350 80 c h f", s);
            Assert.Contains("0 Tr 1 0 0 rg", s);
            Assert.Contains("HelloSVG", p.Text.Replace(" ", ""));
            // rotate(45) gives cos = sin = 0.7071 and is combined with translate(300,120) into one
            // matrix.
            Assert.Contains("0.7071 0.7071 -0.7071 0.7071 300 120 cm", s);
            // The rect drawn through use is purple: 128 / 255 = 0.502 for red and blue.
            Assert.Contains("0.502 0 0.502 rg 0 0 m", s);
            // The image at y = 150 is drawn at −150, so the y axis is flipped when it is placed.
            Assert.Matches(@"40 0 0 20 350 -150 cm /\w+ Do", s);
            // a.png is the only raster image; everything else in the SVG is written as vectors.
            Assert.Single(Regex.Matches(p.Raw, "/Subtype /Image"));
        }

        [Fact]
        public void InlineSvgWithAnAmpersandInAnAttributeIsDrawn()
        {
            Pdf p = Render(NewDir(), "<fo:block><fo:instream-foreign-object><svg xmlns='http://www.w3.org/2000/svg' width='10' height='10'>"
                + "<rect id='r&amp;d' width='5' height='5' fill='red'/></svg></fo:instream-foreign-object></fo:block>");
            // The &amp; in an attribute must survive while the SVG is read out of the FO, or the
            // rect would not be drawn.
            Assert.Matches(@"1 0 0 rg 0 0 m  5 0 l", Drawing(p, Draws(p).Single().name));
        }

        [Fact]
        public void MissingOrBrokenImagesAreLoggedAndTheRestRenders()
        {
            string dir = NewDir();
            File.WriteAllText(Path.Combine(dir, "bad.svg"), "<svg xmlns='http://www.w3.org/2000/svg'><j11rect></svg>");
            // A missing file, an SVG that is not well formed and an SVG image with no xlink:href
            // must each be logged without stopping the run.
            Pdf p = Render(dir, "<fo:block>Before<fo:external-graphic src='nothere-j11.png'/><fo:external-graphic src='bad.svg'/></fo:block><fo:block>After<fo:instream-foreign-object>"
                + "<svg xmlns='http://www.w3.org/2000/svg' width='10' height='10'><image width='5' height='5'/><rect width='5' height='5'/></svg></fo:instream-foreign-object></fo:block>");
            Assert.Contains("Could not load image 'nothere-j11.png'", Logged);
            Assert.Contains("XML Exception", Logged);
            Assert.Contains("j11rect", Logged);
            Assert.Contains("svg image element has no xlink:href", Logged);
            // The rect has no fill, so it is drawn in black.
            Assert.Matches(@"0 0 0 rg 0 0 m  5 0 l", Drawing(p, Draws(p).Single().name));
            Assert.Contains("BeforeAfter", p.Text);
            File.WriteAllBytes(Path.Combine(dir, "bad.png"), new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0 });
            // These bytes written as bad.png make generation throw IbexException rather than log
            // and go on.
            Assert.Throws<ibex4.exceptions.IbexException>(() => Render(dir, "<fo:block><fo:external-graphic src='bad.png'/></fo:block>"));
        }
    }
}
