/*
 * Edits an XMP metadata packet held as XML text. The caller sets the content, calls initialiseDOM
 * to parse it, applies the update and query methods, then calls getContent to serialise it again
 * without an XML declaration. If parsing fails, or there is no rendering context, the document
 * stays null: updates then do nothing, the queries return false and getContent returns null.
 * Creation date, modification date and producer are each either overwritten in the first matching
 * element or added inside a new rdf:Description under rdf:RDF.
 */
using ibex4.constants;
using ibex4.renderer;
using ibex4.logging;
using System.Xml;
using System;
using System.Text;
using ibex4.versioning;

namespace ibex4.utils.metadata
{
	class MetadataHelper
	{
		/// <summary>
		/// Raw XML text as set by the caller; it is only read by initialiseDOM.
		/// </summary>
		string _content;
		XmlDocument _xml_doc;
		RenderingContext _rc;

		public MetadataHelper(RenderingContext rc)
		{
			_rc=rc;
		}

		public void setContent(string content)
		{
			_content=content;
		}

		public void initialiseDOM()
		{
			_xml_doc=new XmlDocument();
			// With no resolver, no external DTD or entity is fetched while the content loads.
			_xml_doc.XmlResolver=null;
			try
			{
				_xml_doc.LoadXml(_content);
			}
			catch(Exception e)
			{
				// A load failure is logged and the DOM is cleared, which turns all later calls
				// into no-ops.
				_xml_doc=null;
				Logger.getLogger().severe("error loading pdf/a xml:"+e.Message);
			}

		}

		/// <summary>
		/// If writing throws partway, the exception is logged and whatever text was already written
		/// is still flushed and returned.
		/// </summary>
		public string getContent()
		{
			if ( _xml_doc==null )
			{
				return null;
			}
			StringBuilder sb=new StringBuilder();
			XmlWriterSettings settings=new XmlWriterSettings();
			settings.OmitXmlDeclaration=true;
			XmlWriter writer=XmlWriter.Create(sb, settings);
			try
			{
				_xml_doc.WriteContentTo(writer);
			}
			catch(Exception e)
			{
				Logger.getLogger().severe("exception in pdf/a xml:"
											+e.Message);
			}
			writer.Flush();
			return sb.ToString();
		}

		/// <summary>
		/// Finds the first element named RDF in the RDF namespace, anywhere in the document.
		/// Returns null if it is missing, if the first match is not an element, or if either the
		/// context or the DOM is null.
		/// </summary>
		XmlElement getRDFRDFElement()
		{
			if ( _rc==null || _xml_doc==null )
			{
				return null;
			}
			XmlNodeList xnl=_xml_doc.GetElementsByTagName("RDF",
															Namespaces.RDF);
			if ( xnl==null || xnl.Count==0 )
			{
				Logger.getLogger().warning("could not find <rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">");
				return null;
			}
			XmlNode xn=xnl[0];
			if ( xn.NodeType==XmlNodeType.Element )
			{
				XmlElement xe=xn as XmlElement;
				return xe;
			}
			return null;
		}
		
		/// <summary>
		/// Sets the element with the given local name and namespace to the context's creation time,
		/// formatted with "o" as an ISO 8601 round-trip string (seven fractional-second digits,
		/// with a zone part that depends on the DateTime kind). Both the creation and the
		/// modification date use that same creation time.
		/// </summary>
		void updateDate(string element_name, string element_uri)
		{
			if ( _rc==null || _xml_doc==null )
			{
				return ;
			}
			XmlNodeList xnl=_xml_doc.GetElementsByTagName(element_name,
															element_uri);
			if ( xnl==null || xnl.Count==0 )
			{
				Logger.getLogger().info("did not find "
										+element_name
										+", adding it");
				// If rdf:RDF cannot be found, the missing date is not added.
				XmlElement xe=getRDFRDFElement();
				if ( xe!=null )
				{
					XmlElement desc=_xml_doc.CreateElement
																("rdf"
																	, "Description"
																	, Namespaces.RDF);
					addRDFAboutAttribute(desc);
					XmlElement creator=_xml_doc.CreateElement("xmp",
																element_name,
																Namespaces.XMP);
					DateTime dt=_rc.getCreationDateTime();
					StringBuilder sb=new StringBuilder();
					sb.AppendFormat("{0:o}",dt);
					creator.InnerText=sb.ToString();
					desc.AppendChild(creator);
					xe.AppendChild(desc);
				}
			}
			else
			{
				// When there are duplicates, only the first element in document order is updated;
				// the others keep their old text.
				if ( xnl.Count>1 )
				{
					Logger.getLogger().warning("found more than one "
												+element_name
												+" nodes");
				}
				XmlNode xn=xnl[0];
				if ( xn.NodeType==XmlNodeType.Element )
				{
					XmlElement xe=xn as XmlElement;
					DateTime dt=_rc.getCreationDateTime();
					StringBuilder sb=new StringBuilder();
					sb.AppendFormat("{0:o}",dt);
					xe.InnerText=sb.ToString();
				}
			}
		}

		public void updateCreationDate()
		{
			updateDate("CreateDate", Namespaces.XMP);
		}

		public void updateModificationDate()
		{

			updateDate("ModifyDate", Namespaces.XMP);
		}

		/// <summary>
		/// Adds an rdf:about attribute with an empty value, which ties the new Description to the
		/// document itself.
		/// </summary>
		void addRDFAboutAttribute(XmlElement container)
		{
			if ( container!=null )
			{
				XmlAttribute xa=_xml_doc.CreateAttribute("rdf", "about", Namespaces.RDF);
				container.SetAttributeNode(xa);
			}
		}

		/// <summary>
		/// Works like updateDate, except that the text written is the product version string and
		/// the element is pdf:Producer.
		/// </summary>
		public void updateProducer()
		{
			if ( _rc==null || _xml_doc==null )
			{
				return ;
			}
			XmlNodeList xnl=_xml_doc.GetElementsByTagName("Producer",
															Namespaces.PDF);
			if ( xnl==null || xnl.Count==0 )
			{
				Logger.getLogger().info("did not find pdf:Producer, adding it");
				XmlElement xe=getRDFRDFElement();
				if ( xe!=null )
				{
					XmlElement desc=_xml_doc.CreateElement
																("rdf"
																	, "Description"
																	, Namespaces.RDF);
					addRDFAboutAttribute(desc);
					XmlElement producer=_xml_doc.CreateElement("pdf",
																"Producer",
																Namespaces.PDF);
					producer.InnerText=XVersion.getInfoVersion();
					desc.AppendChild(producer);
					xe.AppendChild(desc);
				}
			}
			else
			{
				if ( xnl.Count>1 )
				{
					Logger.getLogger().warning("found more than one pdf:Producer nodes");
				}
				XmlNode xn=xnl[0];
				if ( xn.NodeType==XmlNodeType.Element )
				{
					XmlElement xe=xn as XmlElement;
					xe.InnerText=XVersion.getInfoVersion();
				}
			}
		}

		/// <summary>
		/// True when a default-language title alternative exists at any depth. The XPath needs the
		/// rdf and dc prefixes bound in the namespace manager, whatever prefixes the document uses
		/// itself.
		/// </summary>
		public bool getTitleIsInXML()
		{
			if ( _rc==null || _xml_doc==null )
			{
				return false;
			}
			// RDF/Description/Title/Alt/li[@xml:lang="x-default"]
			XmlDocument doc = this._xml_doc;
			System.Xml.XPath.XPathNavigator nav = doc.CreateNavigator();

			XmlNamespaceManager xmlns=new XmlNamespaceManager(_xml_doc.NameTable);
			xmlns.AddNamespace("rdf",Namespaces.RDF);
			xmlns.AddNamespace("dc",Namespaces.DC);

			System.Xml.XPath.XPathNodeIterator iterator =
				nav.Select("//dc:title/rdf:Alt/rdf:li[@xml:lang = 'x-default']",xmlns);

			if ( iterator!=null && iterator.Count>0 )
			{
				return true;
			}
			return false;
		}

		public bool getIsAuthorInXML()
		{
			if ( _rc==null || _xml_doc==null )
			{
				return false;
			}
			// RDF/Description/Creator/Seq
			XmlDocument doc = this._xml_doc;
			System.Xml.XPath.XPathNavigator nav = doc.CreateNavigator();

			XmlNamespaceManager xmlns=new XmlNamespaceManager(_xml_doc.NameTable);
			xmlns.AddNamespace("rdf",Namespaces.RDF);
			xmlns.AddNamespace("dc",Namespaces.DC);

			// Any list item in a creator sequence counts, whatever its language.
			System.Xml.XPath.XPathNodeIterator iterator =
				nav.Select("//dc:creator/rdf:Seq/rdf:li",xmlns);

			if ( iterator!=null && iterator.Count>0 )
			{
				return true;
			}
			return false;
		}

		public bool getSubjectIsInXML()
		{
			if ( _rc==null || _xml_doc==null )
			{
				return false;
			}
			// RDF/Description/Description/Alt
			XmlDocument doc = this._xml_doc;
			System.Xml.XPath.XPathNavigator nav = doc.CreateNavigator();

			XmlNamespaceManager xmlns=new XmlNamespaceManager(_xml_doc.NameTable);
			xmlns.AddNamespace("rdf",Namespaces.RDF);
			xmlns.AddNamespace("dc",Namespaces.DC);

			// The subject is read from dc:description, and only its x-default alternative counts.
			System.Xml.XPath.XPathNodeIterator iterator =
				nav.Select("//dc:description/rdf:Alt/rdf:li[@xml:lang = 'x-default']",xmlns);

			if ( iterator!=null && iterator.Count>0 )
			{
				return true;
			}
			return false;
		}
	}
}
