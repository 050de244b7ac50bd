/*
 * Turns an XML document into PDF output through the renderer, optionally running an XSLT transform
 * first. Every public generate overload ends in the five-argument generateStreams. That method
 * sets the destination stream, initialises the renderer and records base URIs for relative
 * references. It then reads the XML directly, or transforms it into a temporary file that is read
 * instead. commonCreationAndClose builds the intermediate form and the document, terminates the
 * context and then closes or deletes the streams and temporary file. Named images are kept in a
 * map under lower-cased keys for later lookup through getNamedImage.
 */
namespace ibex4.logical {
    using System;
    using System.Xml;
    using System.IO;
    using System.Reflection;
    using System.Xml.Xsl;
    using System.Net;
    using ibex4.collections;
    using ibex4.creation;
    using ibex4.destinations;
    using ibex4.destinations.pdf;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.logging;
    using ibex4.renderer;
    using ibex4.utils.helpers;
    using ibex4.xml;

    internal abstract class InternalFODocument : DocumentBase {
        /// <summary>
        /// Maps each lower-cased image key to its bytes, so keys differing only in case share one
        /// entry and a later add replaces an earlier one.
        /// </summary>
        private GenericMap _namedImages = new GenericMap();
        protected Renderer _renderer = new Renderer();
        public InternalFODocument(IFontFactory pool, DestinationManager manager) : base(pool, manager) {
        }
        /// <summary>
        /// A FileStream supplies its own name as the XML base; any other stream falls back to the
        /// "xml-file-name" run parameter, when one is set.
        /// </summary>
        private void tryAndSetBaseURI_XML(Stream stream) {
            if (stream == null) {
                return;
            }
            bool didNotSetIt = true;
            if (stream is FileStream) {
                FileStream fileStream = (FileStream)stream;
                setBaseURI_XML(fileStream.Name, false);
                didNotSetIt = false;
            }
            if (didNotSetIt) {
                RenderingContext rc = getRC();
                if (rc != null) {
                    string xmlName = rc.getRunParameter("xml-file-name");
                    if (xmlName != null) {
                        // A relative name is made rooted before the file name is stripped, so the
                        // base that is set is an absolute directory path.
                        if (!IOHelper.isPathRooted(xmlName)) {
                            xmlName = IOHelper.makeRooted(xmlName);
                        }
                        xmlName = IOHelper.stripFileNameLeavingPath(xmlName);
                        setBaseURI_XML(xmlName, false);
                    }
                }
            }
        }
        private void tryAndSetBaseURI_XSL(Stream stream) {
            if (stream == null) {
                return;
            }
            // Only a FileStream can supply an XSL base; for other streams the base is left as it
            // was.
            if (stream is FileStream) {
                FileStream fileStream = (FileStream)stream;
                setBaseURI_XSL(fileStream.Name, false);
            }
        }
        private void generateStreams(Stream template, Stream output, bool closeOutputStream) {
            // A BaseURI_XML set in the settings takes precedence over the stream's location and is
            // pushed onto the list of XML bases.
            if (StringHelper.empty(_rc.Settings.BaseURI_XML)) {
                tryAndSetBaseURI_XML(template);
            }
            else {
                _baseURI_XML.push_back(_rc.Settings.BaseURI_XML);
            }
            // Passes no XSL stream, so the XML is read without any transform.
            generateStreams(template, null, output, closeOutputStream, null);
        }
        public void generate(string templateFileName, string pdfFileName) {
            RenderingContext rc = getRC();
            if (rc != null) {
                // Records the template name so the base-URI fallback can find it for streams that
                // are not file streams.
                rc.setRunParameter("xml-file-name", templateFileName);
            }
            setBaseURI_XML_IfPathIsRooted(templateFileName);
            Stream template = new FileStream(templateFileName, FileMode.Open, FileAccess.Read);
            Stream output = null;
            // An empty PDF file name leaves output null, so no destination stream is set and the
            // context's existing destination is used.
            if (!StringHelper.empty(pdfFileName)) {
                output = new FileStream(pdfFileName, FileMode.Create, FileAccess.Write);
            }
            // Both streams are disposed when generation ends, even on an exception; a null output
            // is allowed by using.
            using (template) {
                using (output) {
                    generateStreams(template, output, true);
                }
            }
        }
        public void generate(Stream documentStream, Stream PDFStream, bool closeOutputStream) {
            generateStreams(documentStream, PDFStream, closeOutputStream);
        }
        public void generate(Stream documentStream, Stream xslStream, Stream PDFStream, bool closeOutputStream) {
            generateStreams(documentStream, xslStream, PDFStream, closeOutputStream, null);
        }
        public void generate(Stream documentStream, Stream xslStream, Stream PDFStream, bool closeOutputStream, System.Collections.Hashtable xsltParams) {
            generateStreams(documentStream, xslStream, PDFStream, closeOutputStream, xsltParams);
        }
        public override void render() {
            this._renderer.endPDFFile();
        }
        public override void initialiseRenderer() {
            this._renderer.initialise(getRC());
        }
        public Renderer getRenderer() {
            return _renderer;
        }
        public void addNamedImage(string key, Stream stream) {
            if (key == null || stream == null) {
                Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
                return;
            }
            byte[] input = null;
            // ToArray returns the whole MemoryStream content regardless of its current position.
            if (stream is MemoryStream) {
                MemoryStream memS = (MemoryStream)stream;
                input = memS.ToArray();
            }
            else {
                MemoryStream memoryStream = new MemoryStream();
                int bufferSize = 65536;
                byte[] bufferChunk = new byte[bufferSize];
                int numberOfBytesRead = 0;
                // The stream is read to its end in 64 KB chunks; for example, a 150000-byte stream
                // is read as 65536, 65536 and 18928 bytes, then Read returns 0 and the loop stops.
                numberOfBytesRead = stream.Read(bufferChunk, 0, bufferSize);
                while (numberOfBytesRead > 0) {
                    memoryStream.Write(bufferChunk, 0, numberOfBytesRead);
                    numberOfBytesRead = stream.Read(bufferChunk, 0, bufferSize);
                }
                input = memoryStream.ToArray();
            }
            // Empty input is not stored, so an earlier image under the same key is kept.
            if (input != null && input.Length > 0) {
                _namedImages[key.ToLower()] = input;
            }
        }
        public void addNamedImage(string key, byte[] image) {
            if (key == null || image == null) {
                Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
                return;
            }
            // The array reference itself is stored, so later changes to the caller's array are
            // seen, and an empty array is stored as it is.
            _namedImages[key.ToLower()] = image;
        }
        internal byte[] getNamedImage(string key) {
            if (key == null) {
                // A null key returns null instead of failing on ToLower.
                return null;
            }
            return (byte[])_namedImages[key.ToLower()];
        }
        public virtual int getPageCount() {
            return getPagesCreated();
        }
        public override void ForcePDFVersion(string value) {
            base.ForcePDFVersion(value);
        }
        public void setNetworkCredentials(String prefix, String username, String password, String domain) {
            RenderingContext rc = getRC();
            // Credentials are dropped silently when there is no rendering context.
            if (rc != null) {
                rc.addCredentials(prefix, username, password, domain);
            }
        }
        public void setWebProxy(IWebProxy proxy) {
            getRC().setWebProxy(proxy);
        }
        private void generateStreams(Stream xml_stream, Stream xsl_stream, Stream output_stream, bool closeOutputStream, System.Collections.Hashtable xsltParams) {
            RenderingContext rc = getRC();
            // A null output stream leaves the current destination stream unchanged.
            if (output_stream != null) {
                rc.setDestinationStream(output_stream);
            }
            // The renderer is initialised before any input is read.
            rc.initialiseRenderer();
            if (StringHelper.empty(rc.Settings.BaseURI_XML)) {
                tryAndSetBaseURI_XML(xml_stream);
            }
            else {
                _baseURI_XML.push_back(_rc.Settings.BaseURI_XML);
            }
            if (StringHelper.empty(rc.Settings.BaseURI_XSL)) {
                tryAndSetBaseURI_XSL(xsl_stream);
            }
            rc.getAssembler();
            IntermediateFormatCreator index = null;
            string xsl_swap_file_name = null;
            Stream xsl_swap_stream = null;
            Logger log = Logger.getLogger();
            // Without a stylesheet, the XML stream goes straight to the intermediate-form reader.
            if (xsl_stream == null) {
                index = new IntermediateFormatCreator(this, xml_stream);
            }
            else {
                log.info("doing XSLT transform");
                try {
                    System.Xml.Xsl.XslCompiledTransform xslt = new System.Xml.Xsl.XslCompiledTransform();
                    System.Xml.Xsl.XsltArgumentList args = new System.Xml.Xsl.XsltArgumentList();
                    if (xsltParams != null && xsltParams.Count > 0) {
                        foreach (System.Collections.DictionaryEntry keyAndValue in xsltParams) {
                            log.info("[" + keyAndValue.Key + "]=[" + keyAndValue.Value + "]");
                            // String values become XSLT parameters in the empty namespace; any
                            // other value is registered as an extension object, with its key used
                            // as the namespace URI. A non-string key throws here and is handled by
                            // the catch below.
                            if (keyAndValue.Value is string) {
                                args.AddParam((string)keyAndValue.Key, "", (string)keyAndValue.Value);
                            }
                            else {
                                args.AddExtensionObject((string)keyAndValue.Key, keyAndValue.Value);
                            }
                        }
                    }
                    string xslURI = getBaseUri_XSL();
                    GenericList xmlURI = getBaseUri_XML();
                    // The resolver is given both the XML bases and the XSL base, so relative
                    // references in the stylesheet can be resolved against either.
                    XmlResolver resolver = new CustomUrlResolver(xmlURI, xslURI);
                    // Enables both the document() function and embedded script blocks in the
                    // stylesheet.
                    XsltSettings settings = new XsltSettings(true, true);
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // DTDs are allowed, but this reader has no resolver, so it fetches no external
                    // resources itself; xslURI is given as the stylesheet's base URI.
                    readerSettings.ProhibitDtd = false;
                    readerSettings.XmlResolver = null;
                    
                    XmlReader reader = XmlReader.Create(xsl_stream, readerSettings, xslURI);
                    xslt.Load(reader, settings, resolver);

                    ITemporaryFileManager itfm = _rc.getTemporaryFileManager();
                    // The transform result goes to a temporary file; when the configured manager
                    // gives no name, a default manager supplies one.
                    xsl_swap_file_name = itfm.getFileName();
                    if (xsl_swap_file_name == null) {
                        xsl_swap_file_name = new DefaultTemporaryFileManager().getFileName();
                    }
                    xsl_swap_stream = new FileStream(xsl_swap_file_name, FileMode.Create, FileAccess.ReadWrite); 
#pragma warning disable 219
                    System.Security.Policy.Evidence ignoreThis = typeof(int).Assembly.Evidence;
#pragma warning restore 219
                    XmlDocument xdoc = new XmlDocument();
                    // The source is loaded into a document without a resolver and then fed to the
                    // transform through a node reader.
                    xdoc.XmlResolver = null;
                    xdoc.Load(xml_stream);
                    xslt.Transform(new XmlNodeReader(xdoc), args, xsl_swap_stream);
                    // The result is closed and reopened read-only, so the intermediate reader
                    // starts at the beginning of the finished output.
                    xsl_swap_stream.Close();
                    xsl_swap_stream = new FileStream(xsl_swap_file_name, FileMode.Open, FileAccess.Read);
                    index = new IntermediateFormatCreator(this, xsl_swap_stream);
                    log.info("XSLT transform completed");
                }
                catch (Exception e) {
                    log.severe("XSLT Transformation failed(1).", e);
                    return;
                }
            }
            commonCreationAndClose(rc, index, closeOutputStream, output_stream, xsl_swap_file_name, xsl_swap_stream);
        }
        private void commonCreationAndClose(RenderingContext rc, IntermediateFormatCreator intermediate_format_creator, bool close_output_stream, Stream output_stream, String xsl_swap_file_name, Stream fo_stream) {
            PDFCreator creator = new PDFCreator();
            // The XML or transform result must be read into intermediate form before the document
            // is created.
            intermediate_format_creator.readXMLIntoIntermediateForm(rc);
            // Font subsetting is turned off whenever TrueType fonts are not embedded.
            if (!rc.Settings.EmbedTrueTypeFonts) {
                rc.Settings.SubsetFonts = false;
            }
            creator.createDocument(rc);
            rc.terminate();
            // The output is closed only when the caller asks for it, and any error while closing
            // is ignored.
            if (close_output_stream) {
                try {
                    output_stream.Close();
                }
                catch (Exception) {
                }
            }
            if (xsl_swap_file_name != null) {
                // The transform-result stream is closed first, so the file is no longer held open
                // when it is deleted.
                if (fo_stream != null) {
                    fo_stream.Close();
                    fo_stream = null;
                }
                try {
                    // With KeepFOFile set, the temporary file is kept and its name is logged;
                    // otherwise it is deleted, and any error is ignored.
                    if (rc.Settings.KeepFOFile) {
                        Logger.getLogger().info("did not delete transformation result ");
                        Logger.getLogger().info(xsl_swap_file_name);
                    }
                    else {
                        IOHelper.deleteFile(xsl_swap_file_name);
                    }
                }
                catch (Exception) {
                }
            }
            // The creator's own temporary file is removed last, after the context has been
            // terminated.
            creator.deleteTempFile(rc);
        }
        public void setTemporaryFileManager(ITemporaryFileManager manager) {
            // Ignored when there is no rendering context.
            if (_rc != null) {
                _rc.setTemporaryFileManager(manager);
            }
        }
    }
}
