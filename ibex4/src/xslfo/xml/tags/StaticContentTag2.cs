using System;
using System.Xml;
using torbera.exceptions;
using torbera.logging;
using xslfo.collections;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.utils;

namespace xslfo.xml.tags {
	/// <summary>
	/// Handles an fo:static-content element: checks that it is inside an fo:page-sequence
	/// and has a flow-name attribute, then adds an FOStaticContent holding the element's XML
	/// to the page sequence so it can be processed later.
	/// </summary>
	internal class StaticContentTag2 : Tag {
		public override void start(XMLContext context, GenericMap attrs) {

			int line = 0;
			int lpos = 0;
			// The position is read before ReadOuterXml moves the reader past the element, so
			// errors point at its start tag.
			if (context.reader is IXmlLineInfo) {
				IXmlLineInfo li = (IXmlLineInfo)context.reader;
				if (li.HasLineInfo()) {
					line = li.LineNumber;
					lpos = li.LinePosition;
				}
			}

			XmlReader xr = context.reader;

			// we get the XML for the fo:static-content element
			string xml = xr.ReadOuterXml();
			// skip over static content element
			context.noSkipOnNextLoop = true;

			// check that we are in a page sequence
			ObjectWithAttributes peek = context.peek();
			if (peek is PageSequence == false) {
				throw new TORBERAException(context.getXMLLocation() + " Found a fo:static-content element not inside a fo:page-sequence element");
			}
			PageSequence owner = (PageSequence)(peek as PageSequence);
			// the rec says fo:static-content elements should come before fo:flow elements
			if (owner.getFlowElementCount() > 0) {
				Logger.getLogger().warning(context.getXMLLocation()
					+ " found a fo:static-content after an fo:flow in an fo:page-sequence, the XSL-FO standard requires "
					+ "that fo:static-content elements come before fo:flow elements.  Output may be incorrect.");
			}

			System.Xml.XmlTextReader xtr;
			try {
				// The element's text is parsed again only to collect its attributes, with external
				// resolution turned off.
				xtr = new XmlTextReader(
					xml, XmlNodeType.Document, context.getParserContext());
				xtr.XmlResolver = null;
				if (attrs == null) {
					attrs = new GenericMap();
				}

				if (XmlNodeType.Element == xtr.MoveToContent()) {
					if (xtr.HasAttributes) {
						while (xtr.MoveToNextAttribute()) {
							attrs.Add(xtr.Name, xtr.Value);
						}
					}
				}
				xtr = null;
			} catch (Exception ex) {
				Logger.getLogger().warning("failed to read attributes of fo:static-content", ex);
				// If the attributes cannot be read, the element is dropped after a warning and
				// nothing is added.
				return;
			}

			string flow_name = (string)attrs["flow-name"];
			if (flow_name == null || flow_name.Length == 0) {
				throw new TORBERAException(context.getXMLLocation()
					+ " fo:static-content has no flow-name attribute ");
			}

			FOStaticContent sc = new FOStaticContent(context.rc);

			sc.setProperties_ZOrder_Parent(attrs, context);
			sc.setLocation(line, lpos);

			// The properties and location are set before the element is added to its owner.
			owner.add(sc);

			// save the xml to process it later
			sc.setOuterXML(xml);
		}

		public override void end(XMLContext context) {
			base.end(context);
		}
	}
}
