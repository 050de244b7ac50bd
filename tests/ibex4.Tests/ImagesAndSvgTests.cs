/*
 * Checks how ibex4 recognises image formats and parses SVG: the byte-prefix sniffers of the raster
 * loaders, the short readers of an image loader, the SVG check by MIME type, name or namespace,
 * the segments the path-data parser yields, and SVG transform lists. The drawing tests render
 * inline SVG through Pdf.Generate and search the PDF content streams for the operators written, so
 * they depend on the exact text the writer emits.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ibex4.imageloaders;
using ibex4.svg;
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.svg.paths;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>Image type detection, SVG path data and SVG transform lists.</summary>
    public class ImagesAndSvgTests
    {
        /// <summary>
        /// The position of each sniffer in this array is the loader index the InlineData rows name,
        /// from 0 for JPEG to 4 for TIFF.
        /// </summary>
        static readonly Func<byte[], bool>[] Sniffers = { JPEGImageLoader.supports, PNGImageLoader.supports, GIFImageLoader.supports, BMPImageLoader.supports, TIFImageLoader.supports };

        [Theory]
        [InlineData("FFD8FFE000104A464946", 0)]
        [InlineData("89504E470D0A1A0A0000", 1)]
        [InlineData("474946383761", 2)]
        [InlineData("474946383961", 2)]
        [InlineData("424D3E000000", 3)]
        [InlineData("49492A000800", 4)]
        [InlineData("4D4D002A0000", 4)]
        [InlineData("3C3F786D6C20", -1)]
        [InlineData("474946383861", -1)]
        public void FirstBytesPickTheImageLoader(string hex, int loader)
        {
            // Turns each pair of hex digits into one byte; an odd trailing digit would be dropped
            // by the integer division.
            byte[] head = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
            // Compares the whole vector of answers, so a row passes only if the named sniffer
            // accepts and every other refuses; with -1, i == loader never holds and every sniffer
            // must return false.
            Assert.Equal(Sniffers.Select((_, i) => i == loader), Sniffers.Select(s => s(head)));
        }

        [Fact]
        public void ImageLoaderReadsSignedShortsBigEndianLikeTheOtherReaders()
        {
            // The reads run left to right through the six bytes; big-endian order makes 0xFF,0xFE
            // the value 0xFFFE, which is -2 when signed, and 0x01,0x02 gives 258 signed or
            // unsigned.
            var l = new BMPImageLoader(new byte[] { 0xFF, 0xFE, 0x01, 0x02, 0x01, 0x02 }, "x");
            Assert.Equal(new[] { -2, 258, 258 }, new int[] { l.readSignedShort16(), l.readSignedShort16(), l.readUnsignedShort16() });
        }

        [Theory]
        [InlineData("x", "<svg/>", "image/svg+xml", true)]
        [InlineData("pic.svg", "<svg/>", null, true)]
        [InlineData("x", "<?xml version='1.0'?><svg xmlns='http://www.w3.org/2000/svg'/>", null, true)]
        [InlineData("pic.png", "<svg/>", "image/png", false)]
        public void SvgIsKnownByMimeNameOrNamespace(string name, string text, string mime, bool svg)
        {
            // Any one of the image/svg+xml MIME type, a .svg name or the SVG namespace in the text
            // is enough; a .png name with image/png is refused even though the text is <svg/>.
            Assert.Equal(svg, SVGImageLoader50.supports(null, name, Encoding.UTF8.GetBytes(text), mime));
        }

        /// <summary>
        /// Prints a segment as a letter and its numbers so a whole path compares as one string;
        /// curve control points are rounded to two decimals, and an unlisted segment type prints
        /// its class name so the mismatch shows in the assertion.
        /// </summary>
        static string Part(GPPart p)
        {
            switch (p)
            {
                case GPMoveTo m: return "M" + m.x + "," + m.y;
                case GPLineTo l: return "L" + l.x + "," + l.y;
                case GPCurveTo c: return $"C{c.x1:0.##},{c.y1:0.##} {c.x2:0.##},{c.y2:0.##} {c.end.x},{c.end.y}";
                case GPEllipticArcTo a: return $"A{a.rx},{a.ry},{a.x_axis_rotation},{(a.large_arc_flag ? 1 : 0)},{(a.sweep_flag ? 1 : 0)} {a.end.x},{a.end.y}";
                default: return p is GPClosePath ? "Z" : p.GetType().Name;
            }
        }

        /// <summary>
        /// Relative commands come out absolute and quadratics as cubics: for M0 0 Q10 20 20 0 the
        /// control points are 2/3 of the way to (10,20), giving 6.67,13.33 from the start and 20 -
        /// 6.67 = 13.33, 13.33 from the end; "20-5" and "10-5e-1" show that a minus sign starts a
        /// new number.
        /// </summary>
        [Theory]
        [InlineData("M10 10 L20-5 z", "M10,10 L20,-5 Z")]
        [InlineData("M10,10 l10-5 l-10,0Z", "M10,10 L20,5 L10,5 Z")]
        [InlineData("M0 0 Q10 20 20 0", "M0,0 C6.67,13.33 13.33,13.33 20,0")]
        [InlineData("M5 5 q10 20 20 0", "M5,5 C11.67,18.33 18.33,18.33 25,5")]
        [InlineData("M0 0 A5 6 30 1 0 10 0", "M0,0 A5,6,30,1,0 10,0")]
        [InlineData("M1e1 0L10-5e-1", "M10,0 L10,-0.5")]
        [InlineData("M10 10 h5 v5 H0 V0", "M10,10 L15,10 L15,15 L0,15 L0,0")]
        public void PathDataGivesTheSegments(string d, string parts)
        {
            var node = new PathNode();
            node.setAttribute("d", d);
            // The graphics path is built from the d attribute set on the node just above; the
            // first argument is passed as null.
            var path = new PathNodeWriter().getGraphicsPath(null, node);
            Assert.Equal(parts, string.Join(" ", path.getParts().Cast<GPPart>().Select(Part)));
        }

        /// <summary>Renders an inline SVG drawing through FODocument; the PDF, and the text of its streams.</summary>
        static (Pdf pdf, string streams) Draw(string svg)
        {
            // Wraps the fragment in a 100 by 50 svg element inside an instream-foreign-object and
            // closes the block, flow, page sequence and root after it.
            Pdf p = Pdf.Generate(ImageTests.Head + "<fo:block><fo:instream-foreign-object>"
                + "<svg xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' width='100' height='50'>" + svg
                + "</svg></fo:instream-foreign-object></fo:block></fo:flow></fo:page-sequence></fo:root>");
            // All content streams are joined so a search covers every page.
            return (p, string.Join("\n", p.Streams()));
        }

        [Fact]
        public void SvgPathGoingOnAfterACloseIsDrawn()
        {
            // Rendering runs on a pool thread with a 60-second wait, so a path that never finishes
            // fails the test instead of blocking the run.
            var run = Task.Run(() => Draw("<path d='M0 0 L10 0 L10 10 Z L0 10 Z' fill='red'/>"));
            Assert.True(run.Wait(TimeSpan.FromSeconds(60)), "rendering the path did not finish");
            // Each Z becomes h and the L after the first Z is still drawn; the red fill colour
            // comes before the path and one f fills both closed parts.
            Assert.Contains("1 0 0 rg 0 0 m  10 0 l  10 10 l  h 0 10 l  h f", run.Result.streams);
        }

        [Fact]
        public void SvgFillWithOpacityZeroIsPaintedTransparent()
        {
            // A fill-opacity of 0 must appear as /ca 0 in the raw PDF, and the stream must select
            // a graphics state with gs just before the red rectangle starts at 10 10.
            var (p, s) = Draw("<rect x='10' y='10' width='30' height='20' fill='red' fill-opacity='0'/>");
            Assert.Matches(@"/ca 0\s", p.Raw);
            Assert.Matches(@"/\w+ gs\s+1 0 0 rg 10 10 m", s);
        }

        [Fact]
        public void SvgGroupWithDisplayNoneIsNotDrawn()
        {
            // The red rectangle inside the hidden group must not be painted while the blue sibling
            // outside it still is, at x 20.
            string s = Draw("<g display='none'><rect width='10' height='10' fill='red'/></g><rect x='20' width='10' height='10' fill='blue'/>").streams;
            Assert.DoesNotContain("1 0 0 rg", s);
            Assert.Contains("0 0 1 rg 20 0 m", s);
        }

        [Fact]
        public void SvgTrefDrawsTheReferencedText()
        {
            // The tref takes its text from the element with id t1 in defs; spaces are removed
            // before the check so it does not depend on how the gap between the two words is
            // written.
            Pdf p = Draw("<defs><text id='t1'><tspan>Referenced</tspan></text></defs><text x='10' y='30' font-family='Helvetica'>See <tref xlink:href='#t1'/></text>").pdf;
            Assert.Contains("SeeReferenced", p.Text.Replace(" ", ""));
        }

        /// <summary>
        /// The rightmost transform acts on the point first: for translate(10,0) scale(2), (1,1)
        /// scales to (2,2) and moves to (12,2); swapped, it moves to (11,1) and scales to (22,2);
        /// rotate(90 10 10) shifts to (-9,-9), turns to (9,-9) and shifts back to (19,1); bogus(1)
        /// is passed over.
        /// </summary>
        [Theory]
        [InlineData("translate(10)", 11, 1)]
        [InlineData("translate(10, 20)", 11, 21)]
        [InlineData("scale(2)", 2, 2)]
        [InlineData("scale(2,3)", 2, 3)]
        [InlineData("rotate(90)", -1, 1)]
        [InlineData("rotate(90 10 10)", 19, 1)]
        [InlineData("translate(10,0) scale(2)", 12, 2)]
        [InlineData("scale(2) translate(10,0)", 22, 2)]
        [InlineData("matrix(1 0 0 1 3 4) bogus(1)", 4, 5)]
        public void TransformListMovesPointsRightmostFirst(string list, float x, float y)
        {
            var p = new SvgPoint(1, 1);
            SvgTransform.make(list).getMatrix().transformPoint(p);
            // Three decimal places absorb the float rounding that rotations leave in the
            // coordinates.
            Assert.Equal(x, p.x, 3);
            Assert.Equal(y, p.y, 3);
        }
    }
}
