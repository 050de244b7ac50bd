using System;
using System.Text;
using torbera.constants;
using torbera.datatypes;
using torbera.destinations.pdf;
using torbera.destinations.pdf.primitives;
using torbera.exceptions;
using xslfo.collections;
using xslfo.destinations;
using xslfo.renderer;
using torbera.interfaces;
using torbera.logging;
using torbera.utils.helpers;
using xslfo.utils.helpers;

namespace xslfo.logical
{
    /// <summary>
    /// This class wraps the whole process of creating PDF documents and can be used
    /// as an independent XMLized PDF generation tool.
    /// </summary>
    internal abstract class PDFDocumentBase : ObjectWithAttributes
    {
        /// <summary>
        /// Used when generating a document, to track the dynamic allocation of pages
        /// </summary>
        int _pagesCreated = 0;

        /// <summary>
        /// pdf version
        /// </summary>
        string _pdfVersion = "1.3";

        /// <summary>
        /// Document attributes specified as arguments
        /// </summary>
        GenericMap _xmlAttributes = new GenericMap();
        /// <summary>
        /// Allow control over the resources this process uses and opens
        /// </summary>
        DocumentUserAgent _userAgent = new DocumentUserAgent();
        /// <summary>
        /// Manage the document level color space
        /// </summary>
        eDocumentColorSpace _colorSpace = eDocumentColorSpace.RGB;
        /// <summary>
        /// the page mode of the document
        /// </summary>
        torbera.constants.ePageMode _pageMode;
        /// <summary>
        /// the base URL of the PDF document
        /// </summary>
        string _pdfBaseURL;
        /// <summary>
        /// Keep track of where images are written to file so as to not write them twice
        /// </summary>
        GenericMap _logicalImages = new GenericMap();
        /// <summary>
        /// the manager of the output destination
        /// </summary>
        xslfo.destinations.DestinationManager _destinationManager;

        /// <summary>
        /// baseURI_XML stores the values that should be added in front of relative URIs in XML documents
        /// </summary>
        GenericList _baseURI_XML = new GenericList();
        /// <summary>
        /// baseURI_XSL stores the value that should be added in front of relative URIs in XSL document
        /// </summary>
        string _baseURI_XSL;
        /// <summary>
        /// set when the user has set the XSL base URI
        /// </summary>
        bool _baseURI_XSL_SetByUser = false;

        /// <summary>
        /// A list of References to objects that have nothing between them
        /// located in a position:absolute block, use them to fix the 
        /// links so they turn up in the right place.
        /// </summary>
        GenericMap _pendingRelativelyPostionedBlocks = null;
        /// <summary>
        /// Does this document require a table of contents
        /// </summary>
        bool _tableOfContentsRequired = false;
        /// <summary>
        /// Document level field name control. A unique field name is easy to register here.
        /// </summary>
        GenericMap _usedFieldNames = new GenericMap();
        /// <summary>
        /// Keep track of the fonts used in form fields so that these fonts can be catered for
        /// </summary>
        torbera.logical.UsedFontCollection _fontsInFields = new torbera.logical.UsedFontCollection();
        /// <summary>
        /// for UIDs error messages
        /// </summary>
        GenericMap _uids=null;
        /// <summary>
        /// user defined page size
        /// </summary>
        torbera.logical.PageSize _pageSize = torbera.logical.PageSize.A4;

        torbera.interfaces.IFontFactory _fontPool;

        /// <summary>
        /// User defined objects that the linking mechanism has been asked to address
        /// </summary>
        GenericMap _namedObjects = new GenericMap();

        /// <summary>
        /// Subclasses need:
        /// a) to call this constructor to configure the document
        /// </summary>
        public PDFDocumentBase(torbera.interfaces.IFontFactory pool, xslfo.destinations.DestinationManager manager) : base(null)
        {
            if (manager == null)
            {
                // The manager is needed to build the rendering context, so null is rejected before
                // anything else.
                throw new torbera.exceptions.TORBERAException("The designation manager cannot be null");
            }

            _fontPool = pool;
            // Order matters: the context is created first, then the assembler is initialised with
            // it, then the destination is attached.
            _r = manager.createAppropriateRenderingContext(this);
            _destinationManager = manager;
            setAttribute(64, _r.getUserAgent().DefaultFontFamily);
            _r.getAssembler().initialise(_r);
            _r.setDestination(_destinationManager.getDestination(_r));
            DocumentUserAgent ua = _r.getUserAgent();
            // A user-agent XML base is pushed before the current directory, so it comes first in
            // the list.
            if (!StringHelper.nullOrEmpty(ua.BaseURI_XML))
            {
                _baseURI_XML.push_back(ua.BaseURI_XML);
            }
            _baseURI_XML.push_back(IOHelper.currentDir());
            _baseURI_XSL = ua.BaseURI_XSL;
        }

        public abstract void render();

        public torbera.interfaces.IFontFactory getFontFactory()
        {
            return _fontPool;
        }

        /// <summary>
        /// this wraps the code to deal with a URI that has been passed in through the userAgent.
        /// This allows support for platform independent designation of external resources. Solves the
        /// "\test.xml" problem
        /// 
        /// On entering this method, useragentvalue means the URI that has been passed into the user agent object to designate 
        /// the place where XML data or XSL stylesheets are loaded from. If it is null then we set it to the current
        /// working directory.
        /// 
        /// The path is then examined. If it is not a valid URI then it is corrected.
        /// 
        /// </summary>
        /// <param name="useragentvalue"></param>
        /// <param name="xmlorxsl">A descriptive string, either "XML data" or "XSL stylesheet"</param>
        /// <returns>A URI that is fit for use as a OS appropriate argument for File-based code.</returns>
        private System.Uri calculateURI(string useragentvalue, string xmlorxsl)
        {
            System.Uri retVal = null;

            // An empty or null value falls back to the current working directory.
            if (StringHelper.nullOrEmpty(useragentvalue))
            {
                retVal = new System.Uri(IOHelper.currentDir());
            }
            else
            {
                // replace all backslashes with forward slashes, all legal in windows
                useragentvalue = useragentvalue.Replace("\\", "/");
                // if it doesn't end with / put one on
                if (!useragentvalue.EndsWith("/"))
                {
                    useragentvalue += "/";
                }
                // if the value that has been passed in isn't a good URI then fix it
                try
                {
                    retVal = new System.Uri(useragentvalue);
                }
                catch (System.UriFormatException)
                {
                    if (useragentvalue.StartsWith("\\") || useragentvalue.StartsWith("/"))
                    {
                        // there should be drive letter followed by a colon before this
                        String localURI = "file:///" + IOHelper.currentDrive() + useragentvalue;
                        Logger.getLogger().info("trying to use " + localURI + " as base URI for " + xmlorxsl);
                        retVal = new System.Uri(localURI);
                        Logger.getLogger().info("absolute path is now " + retVal.AbsolutePath);
                    }
                    else if (useragentvalue.Length > 1 && useragentvalue[1] == ':')
                    {
                        // missing file:///
                        String localURI = "file:///" + useragentvalue;
                        Logger.getLogger().info("trying to use " + localURI + " as base URI for " + xmlorxsl);
                        retVal = new System.Uri(localURI);
                        Logger.getLogger().info("absolute path is now " + retVal.AbsolutePath);
                    }
                    else
                    {
                        // Anything else is resolved against the current directory.
                        String localURI = "file:///" + IOHelper.currentDir();
                        if (!localURI.EndsWith("/"))
                        {
                            localURI += "/";
                        }
                        localURI += useragentvalue;
                        Logger.getLogger().info("trying to use " + localURI + " as base URI for " + xmlorxsl);
                        retVal = new System.Uri(localURI);
                        Logger.getLogger().info("absolute path is now " + retVal.AbsolutePath);
                    }
                }
            }
            return retVal;
        }

        public xslfo.renderer.RenderingContext getRC()
        {
            return _r;
        }

        public xslfo.renderer.PDFRenderingContext getPDFRC()
        {
            return (PDFRenderingContext)_r;
        }

        public void terminate()
        {
            _r.getAssembler().terminate(_r);
        }

        private string makeImageKey(string name, int dpi)
        {
            StringBuilder sb = new StringBuilder();
            // Key is the lower-cased name plus resolution, e.g. "Logo.PNG" at 300 gives
            // "logo.png-300dpi", so case-variant names share one entry.
            sb.Append(name.ToLower()).Append("-").Append(dpi).Append("dpi");
            return sb.ToString();
        }

        public void addLogicalImage(torbera.logical.LogicalImage image, int dpi)
        {
            string name = image.getLogicalName();
            string key = makeImageKey(name, dpi);
            // With caching disabled images are never stored, so getImage returns null for them.
            if (!UserAgentDefaults.DisableImageCaching)
            {
                _logicalImages[key] = image;
            }
        }

        public torbera.logical.LogicalImage getImage(string name, int dpi)
        {
            string key = makeImageKey(name, dpi);
            return (torbera.logical.LogicalImage)_logicalImages[key];
        }

        public ObjectNumberer getObjectNumberer()
        {
            return _r.getObjectNumberer();
        }
        public void setUIDs(GenericMap map)
        {
            _uids = map;
        }

        public GenericMap getUIDs()
        {
            return _uids;
        }

        public void setTOCRequired(bool b)
        {
            _tableOfContentsRequired = b;
        }

        public bool getTableOfContentsRequired()
        {
            return _tableOfContentsRequired;
        }

        public void setSecurityAttributes(GenericMap attributes)
        {
            bool required = false;
            // Any deny flag set to "true", or either password present, installs an encryptor;
            // otherwise the document stays unencrypted.
            if ("true".Equals(attributes.getString("deny-print")))
            {
                required = true;
            }
            else if ("true".Equals(attributes.getString("deny-extract")))
            {
                required = true;
            }
            else if ("true".Equals(attributes.getString("deny-modify")))
            {
                required = true;
            }
            else if (attributes.Contains("user-password"))
            {
                required = true;
            }
            else if (attributes.Contains("owner-password"))
            {
                required = true;
            }
            if (required)
            {
                _r.setEncryptor(new Encryptor(this, attributes));
            }
        }

        public bool getEncrypted()
        {
            return (_r.getEncryptor() != null);
        }

        public Encryptor getEncryptor()
        {
            return _r.getEncryptor();
        }

        public void setRenderingContext(RenderingContext rc)
        {
            _r = rc;
        }

        public RenderingContext getRenderingContext()
        {
            return _r;
        }

        public GenericMap getPendingRelativelyPostionedBlocks()
        {
            if (_pendingRelativelyPostionedBlocks == null)
            {
                _pendingRelativelyPostionedBlocks = new GenericMap();
            }
            return _pendingRelativelyPostionedBlocks;
        }

        /// <summary>
        /// Support for user linking
        /// </summary>
        /// <param name="name"></param>
        /// <param name="theObject"></param>
        public void addNamedObject(string name, Object theObject)
        {
            // Empty names are rejected; a null object is ignored and an existing name is
            // overwritten.
            if (name == null || name.Length == 0)
            {
                throw new TORBERAException("addNamedObject: Object name cannot be null");
            }
            if (theObject != null)
            {
                _namedObjects[name] = theObject;
            }
        }
        public GenericMap getNamedObjects()
        {
            return _namedObjects;
        }

        /// <summary>
        /// The fonts used in form fields
        /// </summary>
        /// <returns></returns>
        public torbera.logical.UsedFontCollection getFontsUsedInFields()
        {
            return _fontsInFields;
        }

        public GenericMap getUsedFieldNames()
        {
            return _usedFieldNames;
        }

        public void registerFieldNameAsUsed(string name)
        {
            // Keyed by lower case so names differing only in case count as the same field.
            _usedFieldNames[name.ToLower()] = name;
        }

        public int getPagesCreated()
        {
            return _pagesCreated;
        }

        public void addCreatedPage()
        {
            _pagesCreated++;
        }

        protected void setFontPool(IFontFactory x)
        {
            _fontPool = x;
        }

        public virtual void initialiseRenderer()
        {

        }

        public eDocumentColorSpace getDocumentColorSpace()
        {
            return _colorSpace;
        }

        public void setColorSpaceCMYK()
        {
            _colorSpace = eDocumentColorSpace.CMYK;
        }

        public GenericList getBaseUri_XML()
        {
            return _baseURI_XML;
        }

        public String getBaseUri_XSL()
        {
            return _baseURI_XSL;
        }

        public void setPDFBaseURL(String url)
        {
            _pdfBaseURL = url;
        }

        public String getPDFBaseURL()
        {
            return _pdfBaseURL;
        }

        public void setPageMode(GenericMap attrs)
        {
            string mode = attrs.getString("page-mode");
            // Unrecognised or missing modes leave the current page mode unchanged; "bookmarks"
            // maps to outlines.
            if ("none".Equals(mode))
            {
                _pageMode = torbera.constants.ePageMode.none;
            }
            else if ("bookmarks".Equals(mode))
            {
                _pageMode = torbera.constants.ePageMode.outlines;
            }
            else if ("thumbs".Equals(mode))
            {
                _pageMode = torbera.constants.ePageMode.thumbs;
            }
            else if ("fullscreen".Equals(mode))
            {
                _pageMode = torbera.constants.ePageMode.fullscreen;
            }
        }

        public torbera.constants.ePageMode getPageMode()
        {
            return _pageMode;
        }

        public void addCustomAttribute(string key, string value)
        {
            // Add on a map may reject a key that is already present.
            _xmlAttributes.Add(key, value);
        }

        public GenericMap customAttributes()
        {
            return _xmlAttributes;
        }

        public void setBaseURI_XML_IfPathIsRooted(string value)
        {
            if (value == null)
            {
                return;
            }
            if (IOHelper.isPathRooted(value))
            {
                setBaseURI_XML(value, true);
            }
            else
            {
                // Relative paths are rooted and the file name stripped, leaving the directory.
                value = IOHelper.makeRooted(value);
                value = IOHelper.stripFileNameLeavingPath(value);
                setBaseURI_XML(value, true);
            }
        }

        public void setBaseURI_XSL_IfPathIsRooted(string value)
        {
            if (value == null)
            {
                return;
            }
            // Relative XSL paths are ignored here, unlike the XML variant.
            if (IOHelper.isPathRooted(value))
            {
                setBaseURI_XSL(value, true);
            }
        }

        public void setBaseURI_XML(string value)
        {
            setBaseURI_XML(value, true);
        }

        public void setBaseURI_XSL(string value)
        {
            setBaseURI_XSL(value, true);
        }

        public void setBaseURI_XML(string value, bool userIsChangingIt)
        {
            // Values are appended, not replaced, so earlier base URIs stay in the list.
            _baseURI_XML.push_back(value);
        }

        public void setBaseURI_XSL(string value, bool userIsChangingIt)
        {
            if (userIsChangingIt)
            {
                _baseURI_XSL_SetByUser = true;
            }
            // A value set by the user is not overridden by a later internal call.
            if (!userIsChangingIt && _baseURI_XSL_SetByUser)
            {
                return;
            }
            if (value == null)
            {
                return;
            }
            if (!IOHelper.isPathRooted(value))
            {
                value = IOHelper.makeRooted(value);
            }
            //strip the filename off
            value = IOHelper.stripFileNameLeavingPath(value);
            _baseURI_XSL = value;
        }

        public DocumentUserAgent getUserAgent()
        {
            return _userAgent;
        }

        public virtual void ForcePDFVersion(string value)
        {
            // Only 1.3 to 1.6 are accepted; other values log an error and keep the current
            // version.
            if ("1.3".Equals(value))
            {
                _pdfVersion = "1.3";
            }
            else if ("1.4".Equals(value))
            {
                _pdfVersion = "1.4";
            }
            else if ("1.5".Equals(value))
            {
                _pdfVersion = "1.5";
            }
            else if ("1.6".Equals(value))
            {
                _pdfVersion = "1.6";
            }
            else
            {
                Logger.getLogger().severe("cannot set PDF version to " + value);
            }
        }

        public string getPDFVersion()
        {
            return _pdfVersion;
        }
    }
}
