/*
 * Rasterizes SVG images through the optional SharpVectors assemblies, which are loaded at run time
 * and reached only by reflection. supports runs the assembly search once, under a shared lock, and
 * caches the result in a three-state static. It then scans the bytes for an svg element. Load
 * builds an SVG window, document and GDI renderer, renders to a bitmap, optionally rescales it to
 * a target DPI, and resamples it into _data. Load reads the static assemblies that the search
 * fills, so supports must have found them first.
 */
using torbera.logging;
using torbera.logical;

using xslfo.renderer;

using System.IO;
using System.Xml;
using System;
using torbera.constants;
using System.Reflection;
using torbera.pagination;
using System.Drawing;
using System.Drawing.Imaging;
using torbera.fonts;
using torbera.xmlparser;
using xslfo.documenttree;
using xslfo.utils;
using xslfo.collections;
using xslfo.svg;

namespace xslfo.imageloaders
{
    internal class SVGImageLoader30 : JPEGImageLoader
    {

        /// <summary>
        /// File names of the four assemblies; each is joined to the search directory with a
        /// backslash.
        /// </summary>
        public static string CSS_ASSEMBLY_NAME = "SharpVectorCss.dll";

        public static string OBJECT_MODEL_ASSEMBLY_NAME = "SharpVectorObjectModel.dll";

        public static string RENDERING_ENGINE_ASSEMBLY_NAME = "SharpVectorRenderingEngine.dll";

        public static string XML_ASSEMBLY_NAME = "SharpVectorXml.dll";

        /// <summary>
        /// Monitor object that guards the detection state; it is locked in both supports and the
        /// detection method.
        /// </summary>
        public static byte[] _lock = new byte[0];

        /// <summary>
        /// Starts as dunno so the first supports call runs detection, and becomes yes only after
        /// all four assemblies load.
        /// </summary>
        private static installed _sharpVectorGraphicsInstalled = installed.dunno;

        /// <summary>
        /// The four assembly fields stay null until detection loads them, and Load dereferences
        /// them directly.
        /// </summary>
        private static Assembly _svgCSSAssembly;

        private static Assembly _svgObjectModelAssembly;

        private static Assembly _svgRenderingEngineAssembly;

        private static Assembly _svgXMLAssembly;

        public SVGImageLoader30(byte[] data, String fileName)
            : base(data, fileName)
        {

        }

        /// <summary>
        /// Runs under _lock, which supports already holds, relying on monitor reentrancy.
        /// </summary>
        private static void checkForSharpVectorGraphics()
        {
            lock (_lock)
            {
                try
                {
                    // Setting no before anything else means an early return or an exception leaves
                    // SVG disabled, and detection is not retried.
                    _sharpVectorGraphicsInstalled = installed.no;

                    Assembly assembly = System.Reflection.Assembly.GetCallingAssembly();
                    if (assembly == null)
                    {
                        return;
                    }
                    // The search begins in the folder that holds the calling assembly's file.
                    String startingDirectory = assembly.Location;
                    FileInfo fileInfo = new FileInfo(startingDirectory);
                    String dir = fileInfo.DirectoryName;

                    // Only the CSS assembly's presence is tested; a missing one of the other three
                    // shows up later as a load failure.
                    String testFile = dir + @"\" + CSS_ASSEMBLY_NAME;
                    bool worked = false;
                    if (File.Exists(testFile))
                    {
                        worked = true;
                    }
                    else
                    {

                        Logger.getLogger().info("Failed to load optional SVG assemblies from " + dir);
                        // As a fallback, the directory is read from the svgdir environment
                        // variable.
                        dir = Environment.GetEnvironmentVariable("svgdir");
                        if (dir == null || dir.Length == 0)
                        {
                            Logger.getLogger().info("Environment variable SVGDIR not set");
                        }
                        else
                        {
                            Logger.getLogger().info("Environment variable SVGDIR is " + dir);
                            // One surrounding quote is stripped from each end, so a quoted x
                            // becomes x. The length guards keep a lone quote character from being
                            // emptied.
                            if (dir.StartsWith("\"") && dir.Length > 1)
                            {
                                dir = dir.Substring(1);
                            }

                            if (dir.EndsWith("\"") && dir.Length > 1)
                            {
                                dir = dir.Substring(0, dir.Length - 1);
                            }

                            Logger.getLogger().info("Checking for SVG files in " + dir);
                            testFile = dir + @"\" + CSS_ASSEMBLY_NAME;
                            Logger.getLogger().info("Checking for SVG file " + testFile);
                            if (File.Exists(testFile))
                            {
                                worked = true;
                            }
                        }
                    }

                    // Neither location held the CSS assembly, so the state stays no.
                    if (worked == false)
                    {
                        Logger.getLogger().info("Failed to load optional SVG assemblies ");
                        return;
                    }

                    // Each load logs the file that failed and then rethrows to the outer catch,
                    // which disables SVG support.
                    try
                    {
                        _svgCSSAssembly = Assembly.LoadFrom(dir + @"\" + CSS_ASSEMBLY_NAME);
                    }
                    catch (FileNotFoundException fnfe)
                    {
                        Logger.getLogger().info("Failed to load optional assembly from " + dir + @"\" + CSS_ASSEMBLY_NAME);
                        throw fnfe;
                    }

                    try
                    {
                        _svgObjectModelAssembly = Assembly.LoadFrom(dir + @"\" + OBJECT_MODEL_ASSEMBLY_NAME);
                    }
                    catch (FileNotFoundException fnfe)
                    {
                        Logger.getLogger().info("Failed to load optional assembly from " + dir + @"\" + OBJECT_MODEL_ASSEMBLY_NAME);
                        throw fnfe;
                    }

                    try
                    {
                        _svgRenderingEngineAssembly = Assembly.LoadFrom(dir + @"\" + RENDERING_ENGINE_ASSEMBLY_NAME);
                    }
                    catch (FileNotFoundException fnfe)
                    {
                        Logger.getLogger().info("Failed to load optional assembly from " + dir + @"\" + RENDERING_ENGINE_ASSEMBLY_NAME);
                        throw fnfe;
                    }

                    try
                    {
                        _svgXMLAssembly = Assembly.LoadFrom(dir + @"\" + XML_ASSEMBLY_NAME);
                    }
                    catch (FileNotFoundException fnfe)
                    {
                        Logger.getLogger().info("Failed to load optional assembly from " + dir + @"\" + XML_ASSEMBLY_NAME);
                        throw fnfe;
                    }

                    // This point is reached only when all four loads succeeded.
                    _sharpVectorGraphicsInstalled = installed.yes;
                    Logger.getLogger().info("Loaded optional SVG assemblies ok");
                }
                catch (Exception e)
                {
                    // Any failure leaves the state at no. Assemblies loaded before the failure
                    // stay in their static fields.
                    Logger.getLogger().info("Optional SVG support is disabled");
                }
            }

        }

        /// <summary>
        /// Returns false when the SVG assemblies are unavailable. Otherwise it returns true only if
        /// the bytes parse as XML far enough to reach an svg element.
        /// </summary>
        public static bool supports(byte[] stream)
        {
            bool success = false;

            lock (_lock)
            {
                // Detection runs only on the first call; later calls reuse the cached yes or no.
                if (_sharpVectorGraphicsInstalled == installed.dunno)
                {
                    checkForSharpVectorGraphics();
                }

                if (_sharpVectorGraphicsInstalled == installed.no)
                {
                    return false;
                }
            }

            byte[] data = stream;
            // A read-only stream over the caller's bytes.
            MemoryStream ms = new MemoryStream(data, 0, data.Length, false, false);
            XmlReader reader = null;
            try
            {
                // With a null resolver, the reader does not fetch external resources such as a
                // referenced DTD.
                reader = new XmlTextReader(ms) { XmlResolver = null };
                bool entities = reader.CanResolveEntity;
                // The XML declaration and doctype are skipped. The first start element named svg,
                // matched by local name in any namespace and case-sensitively, ends the scan with
                // success, and this can be a nested element rather than the root.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.XmlDeclaration)
                    {
                        continue;
                    }
                    else if (reader.NodeType == XmlNodeType.DocumentType)
                    {
                        continue;
                    }
                    else if (reader.IsStartElement() && "svg".Equals(reader.LocalName))
                    {
                        success = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Simply fail to support it
            }
            finally
            {
                // The reader is closed whether or not parsing succeeded.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return success;

        }

        public override LogicalImage Load(RenderingContext rc, bool convertPNGToJPEG)
        {
            try
            {
                bool t = true;
                // Both flags are true, so a missing type throws and the lowercase name is matched
                // ignoring case.
                Type svgWindowType = _svgObjectModelAssembly.GetType("sharpvectors.dom.svg.svgwindow", t, t);
                Type[] svgWindowConstructorTypes = new Type[] { typeof(long), typeof(long) };
                ConstructorInfo svgWindowConstructor = svgWindowType.GetConstructor(svgWindowConstructorTypes);
                // The values are boxed as long to match the constructor signature looked up just
                // above.
                object[] svgWindowConstructorInputs = new object[] { 400L, 400L };
                Object svgWindow = svgWindowConstructor.Invoke(svgWindowConstructorInputs);

                Type svgDocumentType = _svgObjectModelAssembly.GetType("sharpvectors.dom.svg.svgdocument", t, t);
                Type[] svgDocumentConstructorTypes = new Type[] { svgWindowType };
                ConstructorInfo svgDocumentConstructor = svgDocumentType.GetConstructor(svgDocumentConstructorTypes);
                Object[] svgDocumentConstructorInputs = new object[] { svgWindow };
                Object svgDocument = svgDocumentConstructor.Invoke(svgDocumentConstructorInputs);

                object gdiRenderer = _svgRenderingEngineAssembly.CreateInstance("SharpVectors.Renderer.Gdi.GdiRenderer");

                // The window and renderer are linked both ways before the document is loaded.
                PropertyInfo rendererProperty = svgWindow.GetType().GetProperty("Renderer");
                rendererProperty.SetValue(svgWindow, gdiRenderer, null);

                rendererProperty = gdiRenderer.GetType().GetProperty("Window");
                rendererProperty.SetValue(gdiRenderer, svgWindow, null);

                MemoryStream ms = new MemoryStream(_data, 0, _data.Length);
                ms.Position = 0;
                // Load is looked up with the MemoryStream type and invoked on the document with
                // the SVG bytes.
                Type[] svgDocumentLoadType = new Type[] { ms.GetType() };
                MethodInfo svgDocumentLoadInfo = svgDocumentType.GetMethod("Load", svgDocumentLoadType);
                object[] svgDocumentLoadInputs = new object[] { ms };
                svgDocumentLoadInfo.Invoke(svgDocument, svgDocumentLoadInputs);

                // The renderer draws the document that the window holds after loading.
                rendererProperty = svgWindow.GetType().GetProperty("Document");
                Object documentInSvgWindow = rendererProperty.GetValue(svgWindow, null);
                Type[] svgRendererRenderInfoType = new Type[] { documentInSvgWindow.GetType() };
                MethodInfo svgRenderInfo = gdiRenderer.GetType().GetMethod("Render", svgRendererRenderInfoType);
                object[] svgRenderInputs = new object[] { documentInSvgWindow };
                svgRenderInfo.Invoke(gdiRenderer, svgRenderInputs);

                rendererProperty = gdiRenderer.GetType().GetProperty("RasterImage");
                // The as cast gives null if the raster image is not a Bitmap.
                Bitmap bitmap = rendererProperty.GetValue(gdiRenderer, null) as Bitmap;
                int dpi = getDPI();
                // A DPI of -1 skips rescaling, so the rendered bitmap is resampled as is.
                if (dpi != -1)
                {
                    // The size scales from the bitmap's own resolution and is truncated. For
                    // example, 800 px at 96 dpi with a target of 300 gives 300*800/96 = 2500 px.
                    int targetwidth = (int)(dpi * bitmap.Width / bitmap.HorizontalResolution);
                    int targetheight = (int)(dpi * bitmap.Height / bitmap.VerticalResolution);

                    Bitmap targetbitmap = new Bitmap(targetwidth, targetheight, bitmap.PixelFormat);
                    // The new bitmap carries the target resolution, so later steps see the
                    // rescaled DPI.
                    targetbitmap.SetResolution(dpi, dpi);

                    Graphics g = Graphics.FromImage(targetbitmap);
                    using (g)
                    {
                        // Draw image with new width and height
                        g.DrawImage(bitmap, new Rectangle(0, 0, targetbitmap.Width, targetbitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
                    }

                    // Write out to the output stream
                    MemoryStream memstream = new MemoryStream();
                    EncoderParameters myEncoderParameters = new EncoderParameters();
                    targetbitmap.Save(memstream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    // The rescaled bitmap replaces the original for resampling.
                    bitmap = targetbitmap;
                }

                // _data is overwritten with the resampled result, so the original SVG bytes are no
                // longer held.
                _data = resample(rc, bitmap);
            }
            catch (Exception e)
            {
                // A failure anywhere, including assemblies that were never loaded, is logged at
                // info level and returns null without calling postLoad.
                Logger.getLogger().info("Exception processing SVG image " + e.Message + "\n" + e.StackTrace);
                return null;
            }

            postLoad();

            return _image;
        }

    }
}
