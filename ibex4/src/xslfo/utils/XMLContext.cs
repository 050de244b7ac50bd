/*
 * Carries the state the tag handlers share during a parse: the active XmlReader with a stack of
 * readers it replaced, the rendering context, the loader objects and a few counters.
 * Formatting-object and text-destination stack calls are forwarded to saxloaderimpl, which must be
 * set before they are used. Readers can be swapped in to parse XML fragments and later restored.
 */
using torbera.destinations;
using torbera.interfaces;
using xslfo.interfaces;
using xslfo.collections;
using xslfo.constants;
using xslfo.logical;
using xslfo.logical.properties;
using xslfo.renderer;
using xslfo.xml;
using System.Xml;
using System.Text;
using System.Collections; // for the Stack

namespace xslfo.utils
{
	/// <summary>Holds the state of a parse: the current XML reader and the readers
	/// pushed before it, the rendering context and access to the formatting object
	/// stack of the loader.</summary>
	internal class XMLContext
	{
		private Stack _xmlreaderStack = new Stack();
		private NameTable _nt = new NameTable();
		private XmlParserContext _xmlParserContext;

		public int depthAdjustment = 0;
		public XmlReader reader;
		public SAXLoaderImplFO saxloaderimpl;
		public IAssembler assembler;
		public RenderingContext rc;
		public SAXLoaderFO overallLoader;
		public ePageBreak lastPageBreak;
		public int blockCounter = 0;
		public bool noSkipOnNextLoop = false;
		public InternalFODocument document;


		/// <summary>
		/// Binds the "fo" prefix in the shared namespace manager, so fragments parsed through
		/// pushReaderForElement can use fo: elements without declaring the namespace.
		/// </summary>
		public XMLContext()
		{
			XmlNamespaceManager nm = new XmlNamespaceManager(_nt);
			nm.AddNamespace("fo", "http://www.w3.org/1999/XSL/Format");
			this._xmlParserContext = new XmlParserContext(_nt, nm, null, XmlSpace.None);
		}

		public XmlParserContext getParserContext()
		{
			return _xmlParserContext ;
		}

		public IXMLDestination getXMLDest()
		{
			return this.saxloaderimpl;
		}

		public ObjectWithAttributes peek()
		{
			return saxloaderimpl.peek();
		}

		public void push(ObjectWithAttributes e)
		{
			saxloaderimpl.push(e);
		}

		public ObjectWithAttributes pop()
		{
			return saxloaderimpl.pop();
		}

		public void pushTextDestination(ITextDestination p)
		{
			saxloaderimpl.pushTextDestination(p);
		}

		public void popTextDestination()
		{
			saxloaderimpl.popTextDestination();
		}

		public ITextDestination peekTextDestination()
		{
			return saxloaderimpl.peekTextDestination();
		}

		public string getXMLLocation()
		{
			StringBuilder sb = new StringBuilder();
			if (reader != null && reader is IXmlLineInfo)
			{
				IXmlLineInfo xxr = reader as IXmlLineInfo;
				if (xxr.HasLineInfo())
				{
					sb.Append("line ").Append(xxr.LineNumber).Append(" pos ").Append(xxr.LinePosition);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Depth is the loader's object stack depth plus depthAdjustment; 3 objects with an
		/// adjustment of -1 give 2.
		/// </summary>
		public int getDepth()
		{
			return this.saxloaderimpl.getFoStackDepth() + this.depthAdjustment;
		}

		public string getLocalName()
		{
			return this.reader.LocalName;
		}

		public void skip()
		{
			this.reader.Skip();
		}

		/// <summary>
		/// The current reader is saved, even if null, and popReader restores it; calls must pair up
		/// so the outer document's reader comes back.
		/// </summary>
		public void pushReader(XmlReader newReader)
		{
			_xmlreaderStack.Push(this.reader);
			this.reader = newReader;
		}

		public void pushReaderForElement(string xml)
		{
			pushReader(new XmlTextReader(xml, XmlNodeType.Element, _xmlParserContext));
		}

		/// <summary>
		/// With nothing saved, the current reader is kept.
		/// </summary>
		public void popReader()
		{
			if (_xmlreaderStack.Count > 0)
			{
				this.reader = (XmlReader)_xmlreaderStack.Pop();
			}
		}
	}
}
