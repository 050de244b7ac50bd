/*
 * Holds the document-wide state used while rendering: settings, the font factory, the rendering
 * context and its destination, base URIs for XML and XSL, cached images, named objects,
 * encryption, page mode, color space and PDF version. The constructor builds the rendering context
 * from the destination manager, initialises its assembler, attaches a destination and then the
 * settings, so subclasses implementing render start with a context that is already wired. Images
 * are cached under a key built from the lowercased name and the dpi. Most other members are plain
 * accessors that later stages read.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations;
using ibex4.destinations.pdf;
using ibex4.fonts;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.logical
{
	abstract internal class DocumentBase : ObjectWithAttributes
	{
		public IbexSettings Settings
		{
			get {return _settings;}
		}

		public FontFactory getFontFactory()
		{
			return _fontPool;
		}

		private IbexSettings _settings = new IbexSettings();

		/// <summary>
		/// Starts at "1.4" and changes only through ForcePDFVersion, which accepts "1.3" to "1.6".
		/// </summary>
		private string _pdfVersion = "1.4";

		private int _pagesCreated = 0;
		private GenericMap _xmlAttributes = new GenericMap();
		private String _pdfBaseURL;
		/// <summary>
		/// List of XML base URIs; the constructor pushes the current directory first, and each
		/// setBaseURI_XML call appends another entry rather than replacing one.
		/// </summary>
		protected GenericList _baseURI_XML = new GenericList();
		private DestinationManager _destinationManager;

		private ePageMode _pageMode = ePageMode.none;

		private String _baseURI_XSL;
		/// <summary>
		/// Once a user call sets this, calls with userIsChangingIt false can no longer overwrite
		/// the XSL base URI.
		/// </summary>
		private bool _baseURI_XSL_SetByUser;
		/// <summary>
		/// RGB unless setColorSpaceCMYK is called; nothing here switches it back.
		/// </summary>
		private eDocumentColorSpace _colorSpace = eDocumentColorSpace.RGB;

		private GenericMap _logicalImages = new GenericMap();

		/// <summary>
		/// Created on first request by getPendingRelativelyPostionedBlocks.
		/// </summary>
		private GenericMap _pendingRelativelyPostionedBlocks;
		private bool _tableOfContentsRequired;

		private UsedFontCollection _fontsInFields = new UsedFontCollection();

		private GenericMap _uids;

		private GenericMap _namedObjects = new GenericMap();

		private FontFactory _fontPool;

		public DocumentBase(FontFactory pool, DestinationManager manager):base(null)
		{
			// The manager is needed immediately to create the rendering context, so null is
			// rejected first.
			if (manager == null)
			{
				throw new ibex4.exceptions.IbexException("The designation manager cannot be null");
			}
			_fontPool = pool;
			_rc = manager.createAppropriateRenderingContext(this);
			_destinationManager = manager;
			// _rc.Settings is read here and for the XSL base URI below, before setSettings swaps
			// in this document's _settings.
			this.setProperty("font-family", _rc.Settings.DefaultFontFamily);
			_rc.getAssembler().initialise(_rc);
			// Destination_PDF's constructor registers its catalog on the context passed here.
			_rc.setDestination(_destinationManager.getDestination(_rc));
			_rc.setSettings(_settings);
			_baseURI_XML.push_back(IOHelper.currentDir());
			_baseURI_XSL = _rc.Settings.BaseURI_XSL;
		}

		public abstract void render();

		private System.Uri calculateURI(String useragentvalue, string xmlorxsl)
		{
			System.Uri uri = null;
			if (StringHelper.empty(useragentvalue))
			{
				uri = new System.Uri(IOHelper.currentDir());
			}
			else
			{
				useragentvalue = useragentvalue.Replace("\\","/");
				if (! useragentvalue.EndsWith("/"))
				{
					useragentvalue += "/";
				}
				try
				{
					uri = new System.Uri(useragentvalue);
				}
				catch (System.UriFormatException )
				{
					if (useragentvalue.StartsWith("\\") || 
						useragentvalue.StartsWith("/"))
					{
						String surl = "file:///" + IOHelper.currentDrive() + useragentvalue;
						ibex4.logging.Logger.getLogger().info("trying to use " + surl + " as base URI for " + xmlorxsl);
						uri = new System.Uri(surl);
						ibex4.logging.Logger.getLogger().info("absolute path is now " + uri.AbsolutePath);
					}
					else
						if (useragentvalue.Length > 1 && useragentvalue[1] == ':')
					{
						String surl = "file:///" + useragentvalue;
						ibex4.logging.Logger.getLogger().info("trying to use " + surl + " as base URI for " + xmlorxsl);
						uri = new System.Uri(surl);
						ibex4.logging.Logger.getLogger().info("absolute path is now " + uri.AbsolutePath);
					}
					else
					{
						String surl = "file:///" + IOHelper.currentDir();
						if (! surl.EndsWith("/"))
						{
							surl += "/";
						}
						surl += useragentvalue;
						ibex4.logging.Logger.getLogger().info("trying to use " + surl + " as base URI for " + xmlorxsl);
						uri = new System.Uri(surl);
						ibex4.logging.Logger.getLogger().info("absolute path is now " + uri.AbsolutePath);
					}
				}
			}
			return uri;
		}

		private String makeImageKey(String name, int dpi)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Example: name "Logo.PNG" at 96 dpi gives the key "logo.png-96dpi", so names that
			// differ only in case share an entry.
			sb.Append(name.ToLower()).Append("-").Append(dpi).Append("dpi");
			return sb.ToString();
		}

		public void addLogicalImage(LogicalImage image, int dpi)
		{
			String original_name = image.getLogicalName();
			String key = makeImageKey(original_name, dpi);
			// With caching disabled the image is not stored, and getImage cannot find it under
			// this key.
			if(ibex4.config.UserAgentDefaults.DisableImageCaching == false) 
				_logicalImages[key] = image; 
		}

		public LogicalImage getImage(String name, int dpi)
		{
			String key = makeImageKey(name, dpi);
			return (LogicalImage)_logicalImages[key];
		}

		public ibex4.destinations.pdf.ObjectNumberer getObjectNumberer()
		{
			return _rc.getObjectNumberer();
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
			// Encryption is enabled if any of the listed flag attributes equals "true" or if
			// either password is non-empty.
			bool greaterthanzero = false;
			greaterthanzero = greaterthanzero || "true".Equals(attributes.getString("bits"));
			greaterthanzero = greaterthanzero || "true".Equals(attributes.getString("deny-assembly"));
			greaterthanzero = greaterthanzero || "true".Equals(attributes.getString("deny-extract"));
			greaterthanzero = greaterthanzero || "true".Equals(attributes.getString("deny-extract-for-accessibility"));
			greaterthanzero = greaterthanzero || "true".Equals(attributes.getString("deny-fill-form-fields"));
			greaterthanzero = greaterthanzero || "true".Equals(attributes.getString("deny-modify"));
			greaterthanzero = greaterthanzero || "true".Equals(attributes.getString("deny-modify-annotations"));
			greaterthanzero = greaterthanzero || "true".Equals(attributes.getString("deny-print"));
			greaterthanzero = greaterthanzero || "true".Equals(attributes.getString("deny-print-high-resolution"));
			greaterthanzero = greaterthanzero || !StringHelper.empty(attributes.getString("user-password"));
			greaterthanzero = greaterthanzero || !StringHelper.empty(attributes.getString("owner-password"));

			// 40-bit is set on every call, including when no encryption follows.
			_rc.setUsing40BitEncryptor(true);

			if (greaterthanzero)
			{
				// A "bits" value of "128", or any of the four deny flags checked below, selects
				// 128-bit. For example, deny-print alone keeps 40-bit, while deny-assembly
				// switches to 128-bit.
				bool use128 = "128".Equals(attributes.getString("bits"));
				if (! use128)
				{
					use128 = use128 || "true".Equals(attributes.getString("deny-assembly"));
					use128 = use128 || "true".Equals(attributes.getString("deny-extract-for-accessibility"));
					use128 = use128 || "true".Equals(attributes.getString("deny-modify-annotations"));
					use128 = use128 || "true".Equals(attributes.getString("deny-print-high-resolution"));
				}
				if ( use128 )
				{
					ibex4.logging.Logger.getLogger().info("using 128 bit encryption");
					_rc.setUsing40BitEncryptor(false);
				}				
				// Once this encryptor is set, getEncrypted reports true.
				_rc.setEncryptor(ibex4.destinations.pdf.StandardSecurityHandlerFactory.getHandler(_rc, this, attributes));
			}
		}

		public bool getEncrypted()
		{
			return _rc.getEncryptor() != null;
		}

		public void setRenderingContext(RenderingContext rc)
		{
			_rc = rc;
		}

		public RenderingContext getRenderingContext()
		{
			return _rc;
		}

		public GenericMap getPendingRelativelyPostionedBlocks()
		{
			if (_pendingRelativelyPostionedBlocks == null)
			{
				_pendingRelativelyPostionedBlocks = new GenericMap();
			}
			return _pendingRelativelyPostionedBlocks;
		}

		public void addNamedObject(String name, Object theObject)
		{
			// A null or empty name throws. A null object is ignored and leaves any existing entry
			// under that name as it was.
			if (name == null || name.Length == 0)
			{
				throw new ibex4.exceptions.IbexException("addNamedObject: Object name cannot be null");
			}
			else
			{
				if (theObject != null)
				{
					// A later object with the same name replaces the earlier one.
					_namedObjects[name] = theObject;
				}
			}
		}

		public GenericMap getNamedObjects()
		{
			return _namedObjects;
		}

		public UsedFontCollection getFontsUsedInFields()
		{
			return _fontsInFields;
		}

		public int getPagesCreated()
		{
			return _pagesCreated;
		}

		public void incrementCreatedPageCount()
		{
			_pagesCreated++;
		}

		public virtual void initialiseRenderer()
		{

		}

		public ibex4.constants.eDocumentColorSpace getDocumentColorSpace()
		{
			return _colorSpace;
		}

		public void setColorSpaceCMYK()
		{
			_colorSpace = ibex4.constants.eDocumentColorSpace.CMYK;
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
			String s = attrs.getString("page-mode");
			// Values not listed here, null included, leave the current mode unchanged; "bookmarks"
			// maps to outlines.
			if ("none".Equals(s))
			{
				_pageMode = ePageMode.none;
			}
			else if ("bookmarks".Equals(s))
			{
				_pageMode = ePageMode.outlines;
			}
			else if ("thumbs".Equals(s))
			{
				_pageMode = ePageMode.thumbs;
			}
			else if ("fullscreen".Equals(s))
			{
				_pageMode = ePageMode.fullscreen;
			}
		}

		public ePageMode getPageMode()
		{
			return _pageMode;
		}

		public void addCustomAttribute(String key, String value)
		{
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
			// A rooted value is pushed as given. A relative one is first made rooted and passed
			// through stripFileNameLeavingPath.
			if (IOHelper.isPathRooted(value))
			{
				setBaseURI_XML(value, true);
			}
			else
			{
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
			// Unlike the XML variant, a relative value is ignored here.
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
			// Every call pushes the value, null included, whatever userIsChangingIt says.
			_baseURI_XML.push_back(value);
		}

		public void setBaseURI_XSL(string value, bool userIsChangingIt)
		{
			// A user call sets the flag before the check below, so it always gets past the check;
			// after that, non-user calls return early. For example, a user call with "a" followed
			// by a non-user call with "b" leaves "a" in place.
			if (userIsChangingIt)
			{
				_baseURI_XSL_SetByUser = true;
			}
			if (! userIsChangingIt && _baseURI_XSL_SetByUser)
			{
				return;
			}
			// A null value still leaves the flag set if a user call made it.
			if (value == null)
			{
				return;
			}
			if (!IOHelper.isPathRooted(value))
			{
				value = IOHelper.makeRooted(value);
			}
			// The stored value is always rooted, because relative values are rooted first.
			_baseURI_XSL = value;
		}

		public virtual void ForcePDFVersion(string value)
		{
			if ("1.3".Equals(value))
			{
				_pdfVersion = "1.3";
				return;
			}
			if ("1.4".Equals(value))
			{
				_pdfVersion = "1.4";
				return;
			}
			if ("1.5".Equals(value))
			{
				_pdfVersion = "1.5";
				return;
			}
			if ("1.6".Equals(value))
			{
				_pdfVersion = "1.6";
				return;
			}			
			// Any other value is logged as severe and the current version is kept.
			ibex4.logging.Logger.getLogger().severe("cannot set PDF version to " + value);
		}

		public string getPDFVersion()
		{
			return _pdfVersion;
		}
	}
}
