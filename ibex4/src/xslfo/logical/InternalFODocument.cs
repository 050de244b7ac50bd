/*
 * Converts an XSL-FO document, or XML plus an XSLT stylesheet, into PDF output, and holds
 * document-wide registries for page masters, bookmarks and named images. The stream-based generate
 * overloads funnel into generateStreams. It binds the output stream to the rendering context and
 * fills in XML and stylesheet base URIs from file streams or the xml-file-name run parameter. It
 * then optionally runs the transform into memory, parses the FO through SAXLoaderFO and terminates
 * the rendering context. During the transform, CustomUrlResolver resolves relative references by
 * probing each XML base path, then the stylesheet base, before falling back to default resolution.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Policy;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using torbera;
using torbera.exceptions;
using torbera.logging;
using xslfo.collections;
using xslfo.destinations;
using xslfo.fonts;
using xslfo.interfaces;
using xslfo.masters;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;
using xslfo.xml;
namespace xslfo.logical
{
    /// <summary>
    /// Summary description for InternalFODocument.
    /// </summary>
    internal class InternalFODocument : PDFDocumentBase, IFODocument
    {

		/// <summary>
		/// Image bytes keyed by lower-cased name, so getNamedImage lookups ignore case.
		/// </summary>
		private GenericMap _namedImages = new GenericMap();
		private GenericList _bookmarks = new GenericList();
		
		/// <summary>
		/// initialiseRenderer hands this renderer the rendering context, and render asks it to end
		/// the PDF file.
		/// </summary>
		protected Renderer _renderer = new Renderer();
		
		/// <summary>
		/// Simple page masters and page-sequence masters share this single map, so one name cannot
		/// be used by both kinds.
		/// </summary>
		private GenericMap _pageMasters = new GenericMap();
		
        /// <summary>
        /// The default constructor uses a PDF destination manager; the other overload accepts any
        /// destination manager.
        /// </summary>
        public InternalFODocument() : base (new XSLFOFontFactory(), new PDFDestinationManager())
		{

		}
		public InternalFODocument(DestinationManager manager) : base(new XSLFOFontFactory(), manager)
		{
		
		}
		
		/// <summary>
		/// A FileStream supplies its full file name as the XML base. Otherwise the xml-file-name
		/// run parameter is used: it is rooted via IOHelper.makeRooted if not already rooted, then
		/// cut to its folder path. A null stream leaves the base unset.
		/// </summary>
		private void tryAndSetBaseURI_XML(Stream stream)
		{
			// best case 1 - we're using file input
			if(stream == null)
				return;
			bool shouldTry = true;
			if(stream is FileStream)
			{
				FileStream fileStream = (FileStream)stream;
				setBaseURI_XML(fileStream.Name, false);
				shouldTry = false;
			}
			
			// best case 2 - the rc has been given a file name 
			if(shouldTry)
			{
				RenderingContext rc = getRC();
				if(rc != null)
				{
					string xml_file_name = rc.getRunParameter("xml-file-name");
					if(xml_file_name != null)
					{
						if(!IOHelper.isPathRooted(xml_file_name))
							xml_file_name = IOHelper.makeRooted(xml_file_name);
						xml_file_name = IOHelper.stripFileNameLeavingPath(xml_file_name);
						setBaseURI_XML(xml_file_name, false);
					}
				}
			}
		}
		
		/// <summary>
		/// Only a FileStream yields an XSL base here; any other stream leaves it unset.
		/// </summary>
		private void tryAndSetBaseURI_XSL(Stream stream)
		{
			// best case 1 - we're using file input
			if(stream == null)
				return;
			if(stream is FileStream)
			{
				FileStream fileStream = (FileStream)stream;
				setBaseURI_XSL(fileStream.Name, false);
			}
		}
		
		/// <summary>
		/// Path for plain FO input, with no stylesheet and no XSLT parameters.
		/// </summary>
		private void generateStreams(Stream template, Stream output, bool closeOutputStream)
		{
			tryAndSetBaseURI_XML(template);
			generateStreams(template, null, output, closeOutputStream, null);
		}
		
		#region IFODocument Members
		/// <summary>
		/// Stores the input name as the xml-file-name run parameter so a base URI can be recovered
		/// from it. It opens the input for reading and creates or truncates the PDF file, and the
		/// using blocks dispose both streams whether generation returns or throws.
		/// </summary>
		public  void generate(String templateFileName, String pdfFileName)
		{
			RenderingContext rc = getRC();
			if(rc != null)
			{
				rc.setRunParameter("xml-file-name", templateFileName);
			}
			setBaseURI_XML_IfPathIsRooted(templateFileName);
			Stream templateStream = new FileStream(templateFileName, FileMode.Open, FileAccess.Read);
			Stream PDFStream = new FileStream(pdfFileName, FileMode.Create, FileAccess.Write);
			using(templateStream)
			{
				using(PDFStream)
				{
					generateStreams(templateStream, PDFStream, true);
				}
			}
		}
        public void generate(Stream documentStream, Stream PDFStream, bool closeOutputStream)
        {
            generateStreams(documentStream, PDFStream, closeOutputStream);
        }
        public void generate(Stream documentStream, Stream xslStream, Stream PDFStream, bool closeOutputStream)
        {
            generateStreams(documentStream, xslStream, PDFStream, closeOutputStream, null);
        }
        public void generate(Stream documentStream, Stream xslStream, Stream PDFStream, bool closeOutputStream, Hashtable xsltParams)
        {
            generateStreams(documentStream, xslStream, PDFStream, closeOutputStream, xsltParams);
        }
        /// <summary>
        /// A duplicate name throws here, whereas the page-sequence overload only logs and keeps the
        /// first master.
        /// </summary>
        internal void addPageMaster(SimplePageMaster m)
        {
            if (_pageMasters[m.getName()] != null)
                throw new TORBERAException("attempted to add two Page Masters with same name");
            _pageMasters[m.getName()] = m;
        }
        internal void addPageMaster(PageSequenceMaster m)
        {
            if (_pageMasters[m.getName()] != null)
            {
                Logger.getLogger().severe("attempted to add two Page Masters with same name"
                    + " '" + m.getName() + "'");
                return;
            }
            _pageMasters[m.getName()] = m;
        }
		
		public override void render()
		{
			_renderer.endPDFFile();
		}

		public override void initialiseRenderer()
		{

			_renderer.initialise(getRC());

		}

		public Renderer getRenderer()
		{
			return _renderer;
		}

        public GenericMap getPageMasters()
        {
            return _pageMasters;
        }
        public void outputStaticsOnPageWithNoFlows(XMLContext context)
        {
            IAssembler assembler = getRC().getAssembler();
            assembler.outputStaticsOnPageWithNoFlows(context);
        }

        /// <summary>
        /// Queues the block and flushes the formatting queue within this same call.
        /// </summary>
        public void add(XMLContext context, xslfo.formattingobjects.FOBlock block)
        {
            if(block == null)
                return;
            // assume that an invocation is required
            RenderingContext rc = getRC();
            rc.queueBlockForFormatting(block);
            rc.flushFormattingQueue(context);
			
        }

		
		

		
		/// <summary>
		/// The destination stream is set first, and base URIs are filled only when the user agent
		/// has none yet. With a stylesheet, both documents are loaded with external resolution off,
		/// and the transform runs with the parameters and CustomUrlResolver into a MemoryStream
		/// that feeds the FO loader. Any exception in that block is logged, closes the output if
		/// closeOutputStream is set, and returns without parsing or terminating.
		/// </summary>
		private void generateStreams(Stream xml, Stream xsl, Stream output, bool closeOutputStream, Hashtable xsltParams)
        {

        	RenderingContext rc = getRC();

        	rc.setDestinationStream(output);
			DocumentUserAgent agent = rc.getUserAgent();

			if(StringHelper.nullOrEmpty(agent.BaseURI_XML))
				tryAndSetBaseURI_XML(xml);
			if(StringHelper.nullOrEmpty(agent.BaseURI_XSL))
				tryAndSetBaseURI_XSL(xsl);

			IAssembler assembler = getPDFRC().getAssembler();
			SAXLoaderFO loader=null;
			if(xsl==null)
				loader = new SAXLoaderFO(this, xml);
			else
			{
				Logger.getLogger().info("doing XSLT transform");
				try
				{
					XmlDocument stylesheetDoc = new XmlDocument();
					XmlDocument xmlInputDoc = new XmlDocument();
					XslTransform transform = new XslTransform();
					
					
					XsltArgumentList argList = new XsltArgumentList();

					// add external parameters if present
					if(xsltParams != null && xsltParams.Count > 0)
					{
						// Each parameter is added with an empty namespace URI; a non-string key or
						// value makes the cast throw, which the catch below logs as a failed
						// transform.
						foreach(DictionaryEntry entry in xsltParams)
						{
							Logger.getLogger().info("[" + entry.Key + "]=[" + entry.Value + "]");
							argList.AddParam((string)entry.Key, "", (string)entry.Value);
						}
					}
					
					GenericList baseUri_XML = getBaseUri_XML();
					string baseUri_XSL = getBaseUri_XSL();
					
					
					XmlResolver urlResolver = new CustomUrlResolver(baseUri_XML, baseUri_XSL);
					
					// The evidence handed to transform.Load is taken from the assembly that
					// defines System.Object.
					Evidence e = new Object().GetType().Assembly.Evidence;
					
					// With a null XmlResolver, loading these documents resolves no external
					// resources; only the transform uses the custom resolver.
					xmlInputDoc.XmlResolver = null;
					stylesheetDoc.XmlResolver = null;

					stylesheetDoc.Load(xsl);
					xmlInputDoc.Load(xml);
					
					transform.Load((IXPathNavigable)stylesheetDoc, urlResolver, e);
					// The whole transform result is buffered in memory before FO parsing starts.
					MemoryStream outputStream = new MemoryStream();
					transform.Transform((IXPathNavigable)xmlInputDoc, argList, outputStream, urlResolver);
					loader = new SAXLoaderFO(this, outputStream);
					Logger.getLogger().info("XSLT transform completed");
				}
				catch(Exception e)
				{
					Logger.getLogger().severe("XSLT Transformation failed(1).", e);
					if(closeOutputStream)
					{
						try
						{
							output.Close();
						}
						catch(Exception){}
					}
					return;
				}
			}
			// The assembler is given the loader's SAX implementation before
			// parseXMLFillingDocument runs, and rc.terminate follows parsing.
			assembler.setSAXImpl(loader.getSAXLoaderImpl());
			loader.parseXMLFillingDocument();
			rc.terminate();
			// Closing is left to the caller when closeOutputStream is false; an exception from
			// Close is ignored.
			if(closeOutputStream)
			{
				try
				{
					output.Close();
				}
				catch(Exception){}
			}
		}
	
		public void add(Bookmark value)
		{
			_bookmarks.Add(value);
		}

		public GenericList getBookmarks()
		{
			return _bookmarks;
		}
		
		/// <summary>
		/// Reads the whole image into a byte array. A MemoryStream is copied with ToArray, which
		/// returns all its content regardless of position, while other streams are read from their
		/// current position in 65536-byte chunks until Read returns 0. An empty result is not
		/// stored.
		/// </summary>
		public void addNamedImage(String key, Stream stream)
		{
			if(key == null || stream == null)
			{
				Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
				return;
			}
			
			byte [] imageData = null;
				
			if(stream is MemoryStream)
			{
				MemoryStream memStream = (MemoryStream)stream;
				imageData = memStream.ToArray();
			}
			else
			{
				MemoryStream imageDataStream = new MemoryStream();
				int bufferSize = 65536;
                byte[] buf = new byte[bufferSize];
                int count = 0;
                count = stream.Read(buf, 0, bufferSize);
                while (count > 0)
                {
                    imageDataStream.Write(buf, 0, count);
                    count = stream.Read(buf, 0, bufferSize);
                }
				imageData = imageDataStream.ToArray();
			}
			
			if(imageData != null && imageData.Length > 0)
				this._namedImages[key.ToLower()]=imageData;

		}
		
		/// <summary>
		/// Unlike the stream overload, an empty array is still stored.
		/// </summary>
		public void addNamedImage(String key, byte [] image)
		{
			if(key == null || image == null)
			{
				Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
				return;
			}
			
			this._namedImages[key.ToLower()]=image;

		}
		
		/// <summary>
		/// The key is lower-cased to match how addNamedImage stores entries.
		/// </summary>
		internal byte [] getNamedImage(String key)
		{
			if(key == null)
				return null;

			return (byte [])_namedImages[key.ToLower()];
		}

		public int getPageCount()
		{
			return getPagesCreated();
		}

		public override void ForcePDFVersion(String value)
		{
			base.ForcePDFVersion(value);
		}





		public void generate(Stream xml, 
							 XslTransform transform, 
			                 Stream output, 
							 bool closeOutputStream,
							 Hashtable xsltParams)
		
		{
			generateWithStylesheet(xml, transform, output, closeOutputStream, xsltParams);
		}

		public void generate(Stream xml,
			                 XslTransform transform, 
			                 Stream output, 
							 bool closeOutputStream)
		{
			generateWithStylesheet(xml, transform, output, closeOutputStream, null);
		}
		/// <summary>
		/// Follows the transform path of generateStreams, but with a transform the caller has
		/// already loaded. Only the XML input is loaded, with external resolution off, and the
		/// result is buffered in memory for SAXLoaderFO. No XSL base URI is derived from a stream
		/// here.
		/// </summary>
		private void generateWithStylesheet(Stream xml, 
			                XslTransform transform, 
			                Stream output, 
							bool closeOutputStream,
							Hashtable xsltParams)
		{
			RenderingContext rc = getRC();
			rc.setDestinationStream(output);
			DocumentUserAgent agent = rc.getUserAgent();
			if(StringHelper.nullOrEmpty(agent.BaseURI_XML))
				tryAndSetBaseURI_XML(xml);
			getPDFRC().getAssembler();
			Logger.getLogger().info("doing XSLT transform using pre-loaded stylesheet");
			try
			{
				XmlDocument xmlInputDoc = new XmlDocument();
					
					
				XsltArgumentList argList = new XsltArgumentList();

				// add external parameters if present
				if(xsltParams != null && xsltParams.Count > 0)
				{
					foreach(DictionaryEntry entry in xsltParams)
					{
						Logger.getLogger().info("[" + entry.Key + "]=[" + entry.Value + "]");
						argList.AddParam((string)entry.Key, "", (string)entry.Value);
					}
				}
				GenericList baseUri_XML = getBaseUri_XML();
				string baseUri_XSL = getBaseUri_XSL();
				
				
				XmlResolver urlResolver = new CustomUrlResolver(baseUri_XML, baseUri_XSL);
				Evidence e = new Object().GetType().Assembly.Evidence;
				xmlInputDoc.XmlResolver = null;

				xmlInputDoc.Load(xml);
				MemoryStream outputStream = new MemoryStream();
				transform.Transform((IXPathNavigable)xmlInputDoc, argList, outputStream, urlResolver);
				new SAXLoaderFO(this, outputStream);
				Logger.getLogger().info("XSLT transform completed");
			}
			catch(Exception e)
			{
				Logger.getLogger().severe("XSLT Transformation failed(2).", e);
				return;
			}
			
		}
		#endregion
		#region credentials

		/// <summary>
		/// Credentials are registered on the rendering context for the given prefix; with no
		/// rendering context the call does nothing.
		/// </summary>
		public void setNetworkCredentials(string prefix, string username, string password, string domain)
		{
			RenderingContext rc = getRC();
			if(rc != null)
				rc.addCredentials(prefix, username, password, domain);
		}
		#endregion
	}

	/// <summary>
	/// XmlUrlResolver that tries each XML base path in order, then the stylesheet base, and accepts
	/// a candidate only if GetEntity can open it.
	/// </summary>
	internal class CustomUrlResolver : XmlUrlResolver
	{
		/// <summary>
		/// Base paths kept as strings; each one is turned into a URI by calculateURI at resolve
		/// time.
		/// </summary>
		private GenericList _baseUri_XML;
		private Uri _baseUri_XSL;

		public CustomUrlResolver(GenericList baseUri_XML, string baseUri_XSL)
		{
			this._baseUri_XML = baseUri_XML;
			this._baseUri_XSL = calculateURI(baseUri_XSL, "xsl");
		}

		private Uri calculateURI(string basePath, string xmlorxsl)
		{
			Uri baseUri = null;
			if(StringHelper.nullOrEmpty(basePath))
				baseUri = new Uri(IOHelper.currentDir());
			else
			{
				if(basePath.EndsWith(".xml"))
					basePath = IOHelper.stripFileNameLeavingPath(basePath);
				basePath = basePath.Replace("\\", "/");
				if(!basePath.EndsWith("/"))
					basePath += "/";
				try
				{
					baseUri = new Uri(basePath);
				}
				catch(UriFormatException )
				{
					if(basePath.StartsWith("\\") || basePath.StartsWith("/"))
					{
						string uribasePath = "file:///" + IOHelper.currentDrive() + basePath;
						Logger.getLogger().info("trying to use " + uribasePath + " as base URI for " + xmlorxsl);
						baseUri = new Uri(uribasePath);
						Logger.getLogger().info("absolute path is now " + baseUri.AbsolutePath);
					}
					else if(basePath.Length > 1 && basePath[1] == ':')
					{
						string uribasePath = "file:///" + basePath;
						Logger.getLogger().info("trying to use " + uribasePath + " as base URI for " + xmlorxsl);
						baseUri = new Uri(uribasePath);
						Logger.getLogger().info("absolute path is now " + baseUri.AbsolutePath);
					}
					else
					{
						string uribasePath = "file:///" + IOHelper.currentDir();
						if(!uribasePath.EndsWith("/"))
							uribasePath += "/";
						uribasePath += basePath;
						uribasePath = uribasePath.Replace("\\", "/");
						Logger.getLogger().info("trying to use " + uribasePath + " as base URI for " + xmlorxsl);
						baseUri = new Uri(uribasePath);
						Logger.getLogger().info("absolute path is now " + baseUri.AbsolutePath);
					}
				}
			}
			return baseUri;
		}
		
	
		public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
		{
			return base.GetEntity (absoluteUri, role, ofObjectToReturn);
		}
						
		/// <summary>
		/// With no stored bases, or with an incoming base and no XSL base, default resolution is
		/// used. A rooted relative string is resolved on its own. Otherwise the XML bases are tried
		/// in order, then the XSL base, and any base that throws is skipped. If no candidate opens,
		/// the incoming base is used as usual.
		/// </summary>
		public override System.Uri ResolveUri(System.Uri incomingBaseUri, string relativeUri)
		{
			if(_baseUri_XML == null && _baseUri_XSL == null)
				return base.ResolveUri(incomingBaseUri, relativeUri);
			if(incomingBaseUri != null && _baseUri_XSL == null)
				return base.ResolveUri (incomingBaseUri, relativeUri);

			if(relativeUri != null)
			{
				string text = relativeUri.ToString();
				if(IOHelper.isPathRooted(text))
				{
					object entity = base.ResolveUri ((Uri)null, relativeUri);
					return (Uri)entity;
				}
	
				for(int i = 0; i < _baseUri_XML.Count; i++)
				{
					string basePath = (string)_baseUri_XML[i];
					try
					{
						Uri baseUri_XMLTemp = calculateURI(basePath, "xml");
						object entity = base.ResolveUri (baseUri_XMLTemp, relativeUri);
						if(entity != null && entity is Uri)
						{
							bool found = true;
							try
							{
								// Opening the entity is the existence test, and the opened object
								// is disposed at once.
								object probe = base.GetEntity((Uri)entity, null, null);
								if(probe is IDisposable) ((IDisposable)probe).Dispose();
							}
							catch(Exception){found = false;}
							if(found)
								return (Uri)entity;
						}
					}
					catch(Exception){}
				}
				// now try XSL base URI
				if(_baseUri_XSL != null)
				{
					object entity = base.ResolveUri (_baseUri_XSL, relativeUri);
					if(entity != null && entity is Uri)
					{
						bool found = true;
						try
						{
							object probe = base.GetEntity((Uri)entity, null, null);
							if(probe is IDisposable) ((IDisposable)probe).Dispose();
						}
						catch(Exception){found = false;}
						if(found)
							return (Uri)entity;
					}
				}
			}
			// now try the original
			return base.ResolveUri (incomingBaseUri, relativeUri);
		}
		
	
	}
}
