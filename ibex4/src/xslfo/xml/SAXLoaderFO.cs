/*
 * Turns an XSL-FO XML stream into SAX-style callbacks (startElement, endElement, characters,
 * endDocument) sent to an IXMLDestination, by default a SAXLoaderImplFO built in the constructor.
 * parseXMLFillingDocument builds a reader and an XMLContext that carries it along with the
 * document, its rendering context and assembler. It then reads node by node and hands each one to
 * processNode, which maps node types to callbacks. A handler that sets noSkipOnNextLoop makes the
 * loop handle the reader's current node again without calling Read. The attribute map and name
 * buffer are reused on every call.
 */
namespace xslfo.xml
{
	using System;
	using System.IO;
	using System.Text;
	using System.Xml;

	using xslfo.collections;
	using xslfo.constants.xml;
	using xslfo.logical;
	using xslfo.renderer;
	using xslfo.utils;
	using xslfo.xml.tags;

	using torbera.interfaces;
	using torbera.logging;

	/// <summary>
	/// Summary description for SAXLoaderFO.
	/// </summary>
	internal class SAXLoaderFO 
	{
		private Stream  _documentStream;
		private IXMLDestination  _documentLoader;   
		private XmlReader _templateReader;
		private InternalFODocument  _document;
		private StringBuilder       _nameCreatingBuffer = new StringBuilder();
		/// <summary>
		/// getAttributes clears and returns this same map each time, so a caller must copy any
		/// entries it needs after the next element is read.
		/// </summary>
		private GenericMap                _tmpHashTable = new GenericMap();
		
		public SAXLoaderFO(InternalFODocument document,Stream documentStream) 
		{
			this._document       = document;
			this._documentStream = documentStream;
			
			this._documentLoader = new SAXLoaderImplFO(document,this);
		}

		public SAXLoaderImplFO getSAXLoaderImpl()
		{
			// This cast, and the one in parseXMLFillingDocument, throws if setDocumentLoader
			// installed a loader of another type.
			return (SAXLoaderImplFO) _documentLoader;
		}
		
		public void setDocumentLoader(IXMLDestination loader)
		{
			_documentLoader = loader;
		}
		
		public void endDocument()
		{
			_documentLoader.endDocument();
		}
		
		public GenericMap  getAttributes(XmlReader reader)
		{
			this._tmpHashTable.Clear();

			if (reader.HasAttributes)
			{
				// This moves the reader onto the attributes and leaves it on the last one, so
				// processNode reads IsEmptyElement before calling here.
				while (reader.MoveToNextAttribute())
				{
					_tmpHashTable.Add(reader.Name, reader.Value);
				}
			}

			return _tmpHashTable;
		}
		
		private XmlReader makeNewReader(PDFDocumentBase doc)
		{
			XmlReader ret = null;

			try 
			{
				// A MemoryStream that is not at the start is rewound. Any other stream is read
				// from where it stands, after a warning. An exception while checking Position,
				// such as from a stream without seeking, is ignored and reading goes on.
				if (_documentStream.Position != 0 ) 
				{
					if (_documentStream is MemoryStream)
					{
						MemoryStream ms = (MemoryStream)_documentStream;
						ms.Position = 0;
					}
					else 
					{
						Logger.getLogger().warning("XML stream position at start of processing is not zero");
					}
				}
			}
			catch (Exception) 
			{
			}

			XmlTextReader tr  = new XmlTextReader(_documentStream);
			XmlValidatingReader vr  = new XmlValidatingReader(tr);

			vr.Namespaces       = true;
			// Validation is off. Entities are expanded in place, so their text normally arrives as
			// ordinary nodes rather than as EntityReference nodes.
			vr.EntityHandling   = EntityHandling.ExpandEntities;
			vr.ValidationType   = ValidationType.None;

			ret = vr;
			
			// since we create our own reader we need to
			// set its resolver ourselves: the document type declaration
			// is still read, but no external entities or DTDs are fetched
			tr.XmlResolver = null;
			vr.XmlResolver = null;

			return ret;			
		}

		private string getFullElementName(XmlReader reader)
		{
			string qualifiedName = reader.LocalName;

			// For example, prefix "fo" and local name "block" give "fo:block". An unprefixed
			// element in the FO namespace also gets "fo:". A name with any other prefix is kept as
			// written, and an unprefixed element outside that namespace keeps just its local name.
			if (reader.Prefix != null && reader.Prefix.Length > 0) 
			{
				_nameCreatingBuffer.Length=0;
				_nameCreatingBuffer
					.Append(reader.Prefix)
					.Append(":")
					.Append(reader.LocalName);

				qualifiedName =_nameCreatingBuffer.ToString();
			}
			else if (RootTag.FO_NAMESPACE.Equals(reader.NamespaceURI)) 
			{
				_nameCreatingBuffer.Length=0;
				_nameCreatingBuffer
					.Append("fo:")
					.Append(reader.LocalName);
				qualifiedName = _nameCreatingBuffer.ToString();
			}
			return qualifiedName;
		}

		public void processNode(XMLContext context,IXMLDestination handler)
		{
			XmlReader    reader = context.reader;
			string     nodeName;

			switch (reader.NodeType) 
			{
				case XmlNodeType.Element: 
					nodeName   = getFullElementName(reader);
					// Read before getAttributes moves the reader onto an attribute, where
					// IsEmptyElement no longer describes the element.
					bool isEmpty = reader.IsEmptyElement;

					GenericMap atts = null;
					// For fo:static-content, fo:marker and fo:title no attributes are collected,
					// and startElement receives null.
					if (!"fo:static-content".Equals(nodeName)
						&& !"fo:marker".Equals(nodeName)
						&& !"fo:title".Equals(nodeName)
						) 
					{
						atts = getAttributes(reader);
					}
					handler.startElement(context, nodeName, atts);

					// An empty element produces no EndElement node from the reader, so it is
					// closed here. This is skipped if the handler set noSkipOnNextLoop during
					// startElement.
					if (isEmpty && !context.noSkipOnNextLoop) 
					{
						handler.endElement(context,nodeName);
					}
					break;

				case XmlNodeType.EndElement:
					nodeName = getFullElementName(reader);
					handler.endElement(context,nodeName);
					break;

				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
				case XmlNodeType.Whitespace:
				case XmlNodeType.SignificantWhitespace:
					handler.characters(context,reader.Value);
					break;
                case XmlNodeType.EntityReference:
                    // A reference named "document" is ignored. Others are resolved only for an
                    // XmlNodeReader, whose next Read then returns the entity's content. On any
                    // other reader they are logged at info level and dropped.
                    if (!"document".Equals(reader.Name))
                    {
                        if (reader is XmlNodeReader)
                        {
                            XmlNodeReader nr = (reader as XmlNodeReader);
                            nr.ResolveEntity();
                        }
                        else
                        {
                            Logger.getLogger().info("did not handle EntityReference name=" + reader.Name);
                        }
                    }
					break;
				// All remaining node types produce no callback.
				case XmlNodeType.None:            
				case XmlNodeType.Attribute:       
				case XmlNodeType.Entity:          
				case XmlNodeType.ProcessingInstruction:	
				case XmlNodeType.Comment:          
				case XmlNodeType.Document:         
				case XmlNodeType.DocumentType:     
				case XmlNodeType.DocumentFragment: 
				case XmlNodeType.Notation:      
				case XmlNodeType.EndEntity:        
				case XmlNodeType.XmlDeclaration:   
				default:
					break;
			}
		}

		public void parseXMLFillingDocument() 
		{
			this._templateReader  = makeNewReader(_document);
			XMLContext xmlcontext = new XMLContext();
			xmlcontext.reader     = this._templateReader;
			xmlcontext.saxloaderimpl= (SAXLoaderImplFO)this._documentLoader;
			xmlcontext.document   = this._document;
			xmlcontext.rc         = this._document.getRC();
			xmlcontext.assembler  = xmlcontext.rc.getAssembler();
			xmlcontext.noSkipOnNextLoop = false;
			xmlcontext.overallLoader= this;
			try 
			{
				// When noSkipOnNextLoop is true, the condition short-circuits and Read is skipped.
				// The flag is then reset, so it applies to one pass only.
				while (xmlcontext.noSkipOnNextLoop || this._templateReader.Read()) 
				{
					if (xmlcontext.noSkipOnNextLoop )
					{
						xmlcontext.noSkipOnNextLoop = false;
					}
					if ((this._templateReader.NodeType) 
						!= XmlNodeType.Comment 
						&& (this._templateReader.NodeType) 
						!= XmlNodeType.XmlDeclaration
						)
					{
						processNode(xmlcontext,this._documentLoader);
					}
				}
			}
			catch (XmlException xe) 
			{
				// The XmlException is logged and thrown again, so endDocument is not called. Other
				// exception types leave without this log entry.
				Logger.getLogger().severe("XML Exception "+xe.Message);
				throw xe;
			}
			// Called only after Read reports the end of the stream.
			endDocument();
		}
	}
}
