/*
 * Reads SVG XML from bytes, a file or an inline string and forwards each reader node to the
 * SvgTree in info.tree as element, end, text or processing-instruction events. Alongside, it keeps
 * a stack of default namespaces and a stack of current namespace URIs, plus a document-wide prefix
 * map, so each element is passed the namespace URI that addElement uses to tell SVG from other
 * elements. Each start pushes both stacks once and each end pops them, empty elements included, in
 * step with the tree's own node stack.
 */
using System;
using System.Collections;
using System.Xml;
using ibex4.collections;
using ibex4.constants;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.renderer;
using System.IO;
using System.Net;
using ibex4.utils.helpers;
namespace ibex4.svg.xml
{
	class LanguageSpecificSvgLoader
	{
		static String NS_UNDEFINED;
		/// <summary>
		/// Reads from data when it holds bytes, otherwise opens url as a file path.
		/// </summary>
		public void loadTreeFromXML(SvgInfo info, byte[] data, Uri baseUri, String url)
		{
			loadTreeFromXML(info, makeReaderExternalXML(info.rc, data, url));
		}
	
		public void loadTreeFromXML(SvgInfo info, String xml)
		{
			XmlReader reader = makeReaderFromInlineXML(info.rc, xml);
			loadTreeFromXML(info, reader);
		}
	
		/// <summary>
		/// Prefixes from the intermediate format are registered so an inline fragment can use
		/// prefixes declared outside it.
		/// </summary>
		XmlReader makeReaderFromInlineXML(RenderingContext rc, String xml)
		{
		
			XmlReader reader = null;
			
			var nameTable = new NameTable();
			var nsmgr = new XmlNamespaceManager(nameTable);
			var iff = rc.getIntermediateFormat();
			if (iff != null) {
				var map = iff.getNamespacePrefixToURIMap();
				if (!GenericMap.empty(map)) {
					foreach (DictionaryEntry entry in map) {
						nsmgr.AddNamespace((String)entry.Key, (String)entry.Value);
					}
				}
			}
			var xmlParserContext = new XmlParserContext(null, nsmgr, null, XmlSpace.None);
			reader = new XmlValidatingReader(xml, XmlNodeType.Document, xmlParserContext);
			((XmlValidatingReader)reader).Namespaces = true;
			((XmlValidatingReader)reader).EntityHandling = EntityHandling.ExpandEntities;
            ((XmlValidatingReader)reader).ValidationType = ValidationType.None;
        
            return reader;
		}
	
		/// <summary>
		/// A memory stream is used when data is non-empty; otherwise xml_file_name is opened
		/// read-only.
		/// </summary>
		XmlReader makeReaderExternalXML(RenderingContext rc, byte[] data, String xml_file_name)
		{
			XmlReader reader = null;
			XmlTextReader txt_reader = null;
			Stream encapsulatingStream = null;
		
			if (data != null && data.Length > 0) {
				encapsulatingStream = new MemoryStream(data);
			}
			else {
				encapsulatingStream = new FileStream(xml_file_name, FileMode.Open, FileAccess.Read);
			}
			txt_reader = new XmlTextReader(encapsulatingStream);
			
			txt_reader.Normalization = true;
			reader = new XmlValidatingReader(txt_reader);
			((XmlValidatingReader)reader).Namespaces = true;
			((XmlValidatingReader)reader).EntityHandling = EntityHandling.ExpandEntities;
			((XmlValidatingReader)reader).ValidationType = ValidationType.None;
			
			return reader;
		}
	
		/// <summary>
		/// Leaves a validating reader with validation off and XmlResolver set to null, so the
		/// reader resolves no external resources.
		/// </summary>
		void prepareXmlResolver(XmlReader reader)
		{
			var resolver = new LocalDtdXmlUrlResolver();
			resolver.AddDtd("http://www.w3.org/TR/2001/REC-SVG-20010904/DTD/svg10.dtd", "dtd\\svg10.dtd");
			resolver.AddDtd("http://www.w3.org/TR/SVG/DTD/svg10.dtd", "dtd\\svg10.dtd");
			resolver.AddDtd("http://www.w3.org/Graphics/SVG/1.1/DTD/svg11-tiny.dtd", "dtd\\svg11-tiny.dtd");
			resolver.AddDtd("http://www.w3.org/Graphics/SVG/1.1/DTD/svg11-basic.dtd", "dtd\\svg11-basic.dtd");
			resolver.AddDtd("http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd", "dtd\\svg11.dtd");
			
			if (reader != null && reader is XmlValidatingReader) {
				var validating_reader = (XmlValidatingReader)reader;
				validating_reader.ValidationType = ValidationType.None;
				validating_reader.XmlResolver = null;
			}
		}

		void loadTreeFromXML(SvgInfo info, XmlReader reader)
		{
            try {
				var request = WebRequest.Create("http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd");
			}
			catch(Exception) {
				prepareXmlResolver(reader);
			}

			prepareXmlResolver(reader);
			// Base entries so the Peek in findCurrentNamespaceURI has a value for the document
			// element.
			_namespace_default_stack.Push(NS_UNDEFINED);
			_namespace_current_stack.Push(NS_UNDEFINED);
			try {
				
				IXmlLineInfo li = (IXmlLineInfo)reader;
				// Comments and the XML declaration are skipped; every other node is passed on with
				// its line information. An XmlException is logged and rethrown, and the reader is
				// closed either way.
				while (reader.Read()) {
					if (reader.NodeType == XmlNodeType.Comment) {
						continue;
					}
					if (reader.NodeType == XmlNodeType.XmlDeclaration) {
						
						continue;
					}
					addXMLNode(info, reader, li.LineNumber, li.LinePosition);
				}
			}
			catch (XmlException e) {
				Logger.getLogger().severe("XML Exception " + e.Message);
				throw (e);
			}
			finally {
				reader.Close();
			}
	
		}
	
		/// <summary>
		/// One map is cleared and refilled on every call, so the caller must finish with it before
		/// the next element. Keys are qualified names, including xmlns declarations.
		/// </summary>
		GenericMap _tmpHashTable = new GenericMap();
		GenericMap getAttributes(XmlReader reader)
		{
			_tmpHashTable.Clear();
			if (reader.HasAttributes) {
				while (reader.MoveToNextAttribute()) {
					_tmpHashTable.Add(reader.Name, reader.Value);
				}
			}
			return _tmpHashTable;
		}
		
		
		StringStack _namespace_default_stack = new StringStack();
		StringStack _namespace_current_stack = new StringStack();
		/// <summary>
		/// Shared by the whole document, and the first binding of a prefix wins. Example:
		/// xmlns:a="u1" followed later by xmlns:a="u2" leaves a mapped to u1.
		/// </summary>
		GenericMap _nsPrefixToURI = new GenericMap();
		void discoverNewNamespaces(GenericMap attrs)
		{
			if (attrs == null || attrs.empty()) {
				return;
			}
			var xmlns_length = StringHelper.length("xmlns");
			foreach (DictionaryEntry entry in attrs) {
				var key = (String)entry.Key;
				if (key.StartsWith("xmlns:") && key.Length > xmlns_length) {
					var prefix = XMLHelper.removePrefix(key);
					if (_nsPrefixToURI.ContainsKey(prefix)) {
						continue;
					}
					var nsURI = (String)entry.Value;
					_nsPrefixToURI.setStringString(prefix, nsURI);
				}
			}
		}
		
		/// <summary>
		/// An unprefixed element takes its own xmlns attribute or else the inherited default. A
		/// prefixed one takes the mapped URI, or null if the prefix is unknown or is "xmlns".
		/// </summary>
		String findCurrentNamespaceURI(String prefix, GenericMap attrs)
		{
			String current = null;
			if (prefix == null || prefix.Length == 0) {
				if (attrs.ContainsKey("xmlns")) {
					current = attrs.getString("xmlns");
				}
				else {
					current = _namespace_default_stack.Peek();
				}
			}
			else {
				if (!"xmlns".Equals(prefix) && _nsPrefixToURI.ContainsKey(prefix)) {
					current = _nsPrefixToURI.getString(prefix);
				}
			}
			return current;
		}
		
		void addXMLNode(SvgInfo info, XmlReader reader, int line_number, int line_position)
		{
			switch (reader.NodeType) {
				case XmlNodeType.Element:
					var local_name = reader.LocalName;
					var prefix = reader.Prefix;
					// Read before getAttributes moves the reader onto attributes, where
					// IsEmptyElement no longer reports the element.
					bool is_empty_element = reader.IsEmptyElement;
					var attrs = getAttributes(reader);
					discoverNewNamespaces(attrs);
					var current_namespace_uri = findCurrentNamespaceURI(prefix, attrs);
					var namespace_default_set = false;
					if (!GenericMap.empty(attrs)) {
						if (attrs.ContainsKey("xmlns")) {
							var s = (string)attrs["xmlns"];
							_namespace_default_stack.Push(s);
							namespace_default_set = true;
						}
					}
					// Without its own xmlns, the element repeats its parent's default, so every
					// start pushes exactly once and the pops stay balanced.
					if (!namespace_default_set) {
						if (_namespace_default_stack.size() > 0) {
							_namespace_default_stack.Push(_namespace_default_stack.Peek());
						}
					}
					_namespace_current_stack.Push(current_namespace_uri);
					info.tree.addElement(info.rc, info, current_namespace_uri, prefix, local_name, attrs, line_number, line_position);
					// A self-closing element produces no EndElement node, so its end and both pops
					// happen here.
					if (is_empty_element) {
						info.tree.endElement();
						_namespace_default_stack.Pop();
						_namespace_current_stack.Pop();
					}
					break;
				case XmlNodeType.EndElement:
					
					info.tree.endElement();
					_namespace_default_stack.Pop();
					_namespace_current_stack.Pop();
					break;
				case	XmlNodeType.Text: 
				case XmlNodeType.CDATA:
				case XmlNodeType.Whitespace: 
				case XmlNodeType.SignificantWhitespace:
					info.tree.characters(info.rc, reader.Value, line_number);
					break;
				case XmlNodeType.EntityReference:
					// A reference named "document" is left unresolved; any other entity reference
					// is expanded in place.
					if ("document".Equals(reader.Name)) {
						return;
					}
					reader.ResolveEntity();
					break;
				case XmlNodeType.ProcessingInstruction:
					info.tree.handleProcessingInstuction(reader.Name, reader.Value);
					break;
			}
		}
	}
}
