/*
 * Recognises SVG images and turns them into vector images that SvgPictureBoxPDF renders. supports
 * accepts a resource when its MIME type names SVG, when its file name ends in svg or carries the
 * inline-svg- prefix, or when its bytes decoded as UTF-8 contain the SVG namespace. Load renders
 * inline and data names from the bytes held by the base loader. Other names are tried against each
 * document base URI in turn. Any failure is logged and Load returns null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using xsvg.SharpVectors.Dom.Svg;
using ibex4.collections;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
namespace ibex4.imageloaders
{
    internal class SVGImageLoader40 : BaseImageLoader
    {
        public SVGImageLoader40(byte[] data,string fileName): base(data,fileName)
        {
        }
        public static bool supports(RenderingContext rc, string fileName,
            byte[] stream, string mimeType)
        {
            if (mimeType != null)
            {
                // Either MIME spelling is accepted anywhere within the type string, so parameters
                // after it do not matter.
                if 
                    (mimeType.IndexOf("image/svg+xml") > -1)
                {
                    return true;
                }
                if (mimeType.IndexOf("image/svg-xml") > -1)
                {
                    return true;
                }
            }
            if (fileName != null)
            {
                // The suffix check is case-sensitive and has no dot, so any name ending in svg
                // matches.
                if (fileName.EndsWith("svg") || 
                    fileName.StartsWith("inline-svg-"))
                    return true;
            }
            // Last resort: sniff the content for the SVG namespace. Decoding problems are
            // swallowed, so an unreadable stream just gives false.
            try
            {
                if (stream != null)
                {
                    string s = System.Text.Encoding.UTF8.GetString(stream, 0, stream.Length);
                    if (s != null)
                    {
                        if  (s.IndexOf("http://www.w3.org/2000/svg") > 0)
                            return true;
                    }
                }

            }
            catch
            {                    
            }
            return false;
        }
        public override List<LogicalImage> Load( RenderingContext rc, bool convertPNGToJPEG, int selectedPage)
        {
            LogicalImage rval = null;
            try
            {
                string fileName = getFileName();
                // Every branch below depends on the name, so without one nothing can be rendered.
                if (fileName == null)
                    return null;

                System.IO.MemoryStream stream = null;
                SvgPictureBoxPDF pbPDF = new  SvgPictureBoxPDF(rc);
                // These three prefixes mean the markup is already in _data. It is decoded as UTF-8
                // and rendered from the string, with no URI resolution.
                if (fileName.StartsWith("inline-svg-"))
                {
                    string s = System.Text.Encoding.UTF8.GetString(_data, 0, _data.Length);
                    stream = pbPDF.RenderFromInlineString(s);
                }
                else if (fileName.StartsWith("data:application/ibex-image,"))
                {
                    string s = System.Text.Encoding.UTF8.GetString(_data, 0, _data.Length);
                    stream = pbPDF.RenderFromInlineString(s);
                }
                else if (fileName.StartsWith("data:image/"))
                {
                    string s = System.Text.Encoding.UTF8.GetString(_data, 0, _data.Length);
                    stream = pbPDF.RenderFromInlineString(s);
                }
                else
                {
                    GenericList baseUriList= rc.getDocument().getBaseUri_XML();
                    // Each base URI is tried in order until one renders. An exception from a bad
                    // URI or a failed fetch only moves on to the next, and if all fail the stream
                    // stays null.
                    foreach (string baseUri in baseUriList)
                    {
                        try
                        {
                            Uri u = new Uri(baseUri);
                            stream = pbPDF.RenderFromURL(u,fileName );
                            if (stream != null)
                                break;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                if (stream == null)
                {
                    return null;
                }
                VectorImage logicalImage = new VectorImage();
                // Size and resources are read from the same SvgPictureBoxPDF after rendering, so
                // they describe the markup that was just rendered.
                logicalImage.setVectorData(stream);
                logicalImage.setResourceUsage(pbPDF.getResources());
                logicalImage.setDimensionsFromXML(pbPDF.getWidthInPx(), pbPDF.getHeightInPx());

                rval = logicalImage;
            }
            catch (SvgException ex)
            {
                // SVG-specific errors are logged with the error code's name. Like general
                // exceptions, they give null rather than an empty list.
                switch (ex.Code)
                {

                    case SvgExceptionType.SvgWrongTypeErr:
                        Logger.getLogger().severe("SvgWrongTypeErr Exception processing SVG image \n" + ex.StackTrace);
                    break;
                    case SvgExceptionType.SvgInvalidValueErr:
                        Logger.getLogger().severe("SvgInvalidValueErr Exception processing SVG image \n" + ex.StackTrace);
                    break;
                    case SvgExceptionType.SvgMatrixNotInvertable:
                        Logger.getLogger().severe("SvgMatrixNotInvertable Exception processing SVG image \n" + ex.StackTrace);
                    break;
                    default:
                        Logger.getLogger().severe("Exception processing SVG image \n" + ex.StackTrace);
                    break;
                }
                return null;
            }
            catch(Exception ex)
            {
                Logger.getLogger().severe("Exception processing SVG image " + ex.Message + "\n" + ex.StackTrace);
                return null;
            }
            // On success the list always holds exactly one image, because selectedPage and
            // convertPNGToJPEG are not used here.
            List<LogicalImage> rvalList = new List<LogicalImage>();
            rvalList.Add(rval);
            return rvalList;
        }
    }
}
