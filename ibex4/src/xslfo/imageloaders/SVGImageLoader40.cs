/*
 * Loads SVG as a vector image rather than a bitmap. supports chooses this loader by file name
 * alone. Load renders through SvgPictureBoxPDF, either from inline text or by resolving the file
 * name against each of the document's base URIs. It wraps the resulting stream, the resources used
 * and the pixel size in a VectorImage. Any failure is logged as severe and yields null.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Xml.Schema;
using SharpVectors.Converters;
using SharpVectors.Dom.Svg;

using SharpVectors.Renderer.Gdi;
using System.Text;

using Ionic.Zlib;
using torbera.destinations.pdf;
using torbera.logging;
using torbera.logical;

using xslfo.renderer;
using xslfo.isolatedstorage;
using xslfo.collections;
using xslfo.utils.helpers;

using torbera.pagination;
using torbera.destinations.pdf.grammars;
using torbera.destinations.pdf.pdfobjects;


namespace xslfo.imageloaders
{
    internal class SVGImageLoader40 : BaseImageLoader
    {

        public SVGImageLoader40(byte[] data, String fileName)
            : base(data, fileName)
        {

        }

        /// <summary>
        /// The rendering context and bytes are ignored. Matching is case-sensitive, so a name
        /// ending in SVG in capitals is not accepted.
        /// </summary>
        public static bool supports(RenderingContext rc, string fileName, byte[] stream)
        {
            if (fileName != null)
            {
                if (fileName.EndsWith("svg")
                    || fileName.StartsWith("inline-svg-"))
                {
                    return true;
                }
            }

            return false;
        }

        public override LogicalImage Load(RenderingContext rc, bool convertPNGToJPEG)
        {
            LogicalImage retVal = null;
            try
            {
                String fileName = getFileName();
                if (fileName == null)
                {
                    return null;
                }

                MemoryStream stream1 = null;
                SvgPictureBoxPDF picBox = new SvgPictureBoxPDF(rc);

                // For inline SVG, _data holds the markup itself and is decoded as UTF-8 text.
                if (fileName.StartsWith("inline-svg-"))
                {
                    String s = System.Text.Encoding.UTF8.GetString(_data, 0, _data.Length);
                    stream1 = picBox.RenderFromInlineString(s);
                }
                else
                {
                    GenericList listURI = rc.getDocument().getBaseUri_XML();
                    // Base URIs are tried in order and the first non-null stream wins. A URI that
                    // fails to parse or render is skipped silently.
                    foreach (String baseURIs in listURI)
                    {
                        try
                        {
                            System.Uri baseURI = new System.Uri(baseURIs);
                            stream1 = picBox.RenderFromURL(baseURI, fileName);
                            if (stream1 != null)
                            {
                                break;
                            }
                        }
                        catch (Exception ex) { }
                    }

                }

                // Null means no source produced output, and the caller gets no image.
                if (stream1 == null)
                {
                    return null;
                }

                {
                    VectorImage image = new VectorImage();
                    image.setVectorData(stream1);
                    image.setResourceUsage(picBox.getResources());

                    // Dimensions come from the picture box in pixels after rendering.
                    image.setDimensionsFromXML(picBox.getWidthInPx(), picBox.getHeightInPx());

                    retVal = image;
                }
                
            }
            catch (SvgException se)
            {
                // Three SVG error codes get their own message; any other code uses the generic
                // text. All of them return null.
                switch(se.Code) {
                    case SvgExceptionType.SvgWrongTypeErr:
                        Logger.getLogger().severe("SvgWrongTypeErr Exception processing SVG image \n" + se.StackTrace);
                        break;
                    case SvgExceptionType.SvgInvalidValueErr:
                        Logger.getLogger().severe("SvgInvalidValueErr Exception processing SVG image \n" + se.StackTrace);
                        break;
                    case SvgExceptionType.SvgMatrixNotInvertable:
                        Logger.getLogger().severe("SvgMatrixNotInvertable Exception processing SVG image \n" + se.StackTrace);
                        break;
                    default:
                        Logger.getLogger().severe("Exception processing SVG image \n" + se.StackTrace);
                        break;
                }
                return null;
            }
            catch (Exception e)
            {
                Logger.getLogger().severe("Exception processing SVG image " + e.Message + "\n" + e.StackTrace);
                return null;
            }

            return retVal;

            }

    }
}
