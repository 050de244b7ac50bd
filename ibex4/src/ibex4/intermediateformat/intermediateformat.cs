/*
 * Turns the node stream of an XmlReader into a compact binary record stream written to a temporary
 * file, and builds an in-memory tree of headers that records the byte offset of each structural
 * element so iterators can later seek straight to it. initialiseTempFile must run first because it
 * creates the writer; addXMLNode is then called once per reader node, and finialise writes the
 * closing code and closes the writer. The get...Iterator methods hand a header's offset and the
 * temp file name to an iterator that reads the records back. Static maps built once give known
 * element and property names integer ids, so those are written as numbers and other names as
 * strings. deleteTempFile closes the writer and any open iterators and removes the file.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.io;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.xml;
using System.Xml;
namespace ibex4.intermediateformat
{
	
/// <summary>
/// Each instance holds the state for one document (stacks, header tree, temp file), while the
/// static name/id maps are shared by every instance.
/// </summary>
class IntermediateFormat
{
	private const int INPUT_BUFFER_SIZE = 1048576;
	
	/// <summary>
	/// Only incremented while the rendering context has a progress callback, so it stays 0
	/// otherwise.
	/// </summary>
	private int _block_elements_in_page_sequences_count = 0;
	
	/// <summary>
	/// Counter of the most recent page-sequence header; remains 0 until the first page-sequence
	/// element is pushed.
	/// </summary>
	private long _last_page_sequence_header_id = 0;
	
	/// <summary>
	/// Names that may occur once per document; the per-instance _uniqueElementsFound records which
	/// have been seen.
	/// </summary>
	private static GenericMap _unique_element_names = new GenericMap();
	
	/// <summary>
	/// Namespace URI to the index written in element records; indexes are handed out 0, 1, 2 in
	/// order of first appearance.
	/// </summary>
	private GenericMap _uri_to_index_map = new GenericMap();
	
	/// <summary>
	/// Reverse of _uri_to_index_map, so the list position equals the index written to the file.
	/// </summary>
	private GenericList _index_to_uri_list = new GenericList();
	
	/// <summary>
	/// Local element name to id; also decides whether an element is written by id or by name.
	/// </summary>
	private static GenericMap _element_name_to_id_map = new GenericMap();
	
	private static GenericMap _element_id_to_name_map = new GenericMap();
	
	private static GenericMap _property_name_to_id_map = new GenericMap();
	
	private static GenericMap _property_id_to_name_map = new GenericMap();
	
	/// <summary>
	/// Value of each id attribute mapped to the counter of the page-sequence header it was found
	/// under; the first occurrence of an id wins.
	/// </summary>
	private GenericMap _idToContainingPageSequenceMap = new GenericMap();
	
	private GenericList _all_flow_and_content_headers = new GenericList();
	
	/// <summary>
	/// Iterators that deleteTempFile closes before removing the file.
	/// </summary>
	private GenericList _open_iterators = new GenericList();
	
	private IntermediateFormatWriter _intemediate_format_writer;
	
	private GenericList _header_processors = new GenericList();
	
	private GenericMap _header_element_processors_by_name = new GenericMap();
	
	/// <summary>
	/// Default namespace in force at each nesting level; one entry is pushed per element so every
	/// end element can pop exactly one.
	/// </summary>
	private StringStack _namespace_default_stack = new StringStack();
	
	/// <summary>
	/// Resolved namespace URI of each open element, top being the innermost.
	/// </summary>
	private StringStack _namespace_current_stack = new StringStack();
	
	private string _temp_file_name;
	
	/// <summary>
	/// Incremented once per element and written into its record, giving every element a distinct
	/// number in document order.
	/// </summary>
	private int _ibexSequenceNumber = 0;
	
	/// <summary>
	/// Prefix bindings from xmlns: attributes; not scoped, so the first URI bound to a prefix
	/// applies to the rest of the document.
	/// </summary>
	private GenericMap _nsPrefixToURI = new GenericMap();
	
	private static string NS_UNDEFINED = null;
	
	private System.Collections.Stack _header_stack = new System.Collections.Stack();
	
	private GenericMap _bypassAddresses = new GenericMap();
	
	/// <summary>
	/// One map reused by getAttributes for every element, cleared on each call.
	/// </summary>
	private GenericMap _tmpHashTable = new GenericMap();
	
	/// <summary>
	/// Local names of open elements, pushed for every element regardless of namespace.
	/// </summary>
	private System.Collections.Stack _element_name_stack = new System.Collections.Stack();
	
	/// <summary>
	/// Used as a set: elements whose text content is written to the stream.
	/// </summary>
	private GenericMap _text_elements = new GenericMap();
	
	/// <summary>
	/// Page-sequence headers in document order, including those nested in wrappers; built lazily
	/// and shared by two lookups.
	/// </summary>
	private GenericList _psheadersFlattened;
	
	/// <summary>
	/// Top-level headers; nested headers live in each header's _subheaders.
	/// </summary>
	private GenericList _headers = new GenericList();
	
	private GenericMap _uniqueElementsFound = new GenericMap();
	
	public IntermediateFormat()
	{
		
		// Seeding both stacks with a null entry lets Peek succeed for the outermost element, which
		// has no parent namespace.
		_namespace_default_stack.Push(NS_UNDEFINED);
		_namespace_current_stack.Push(NS_UNDEFINED);
		
		// List order matters: assignHeaderType asks processors in this order and the first that
		// accepts an element decides its header type.
		_header_processors.push_back(new HeaderProcessor_Root()).push_back(new HeaderProcessor_Declarations()).push_back(new HeaderProcessor_PageSequenceWrapper()).push_back(new HeaderProcessor_PageSequence()).push_back(new HeaderProcessor_StaticContent()).push_back(new HeaderProcessor_Flow()).push_back(new HeaderProcessor_BookmarkTree()).push_back(new HeaderProcessor_PDFX()).push_back(new HeaderProcessor_PDFA()).push_back(new HeaderProcessor_Properties()).push_back(new HeaderProcessor_Attachments()).push_back(new HeaderProcessor_Security()).push_back(new HeaderProcessor_ViewerPreferences()).push_back(new HeaderProcessor_Script()).push_back(new HeaderProcessor_LayoutMasterSet()).push_back(new HeaderProcessor_FolioPrefix()).push_back(new HeaderProcessor_FolioSuffix());
		_header_element_processors_by_name.clear();
		foreach(HeaderProcessor processor in _header_processors)
		{
			// Keyed by each processor's own name, so if two processors reported the same name the
			// later one would replace the earlier.
			_header_element_processors_by_name.setObject(processor.getName(), processor);
		}
		
		{
			// Only text inside these elements, or inside elements with no id, is written; text in
			// other known elements is reported and dropped.
			string[] textElementNames = new string[]{"basic-link", "bidi-override", "block", "bookmark-title", "folio-prefix", "folio-suffix", "index-page-citation-list-separator", "index-page-citation-range-separator", "index-page-number-prefix", "index-page-number-suffix", "inline", "leader", "marker", "wrapper", "title" };
			for (int i = 0; i < textElementNames.Length; i++)
			{
				_text_elements.setStringString(textElementNames[i], textElementNames[i]);
			}
		}
	}
	static IntermediateFormat()
	{
		{
			// One counter runs across element names and all property families, so an element id
			// never equals a property id; the first element gets 1.
			int id = 0x0001;
			{
				string[] unique = IntermediateFormatConstants.uniqueElementNames;
				{
					string[] names = IntermediateFormatConstants.names;
					{
						string[] props = IntermediateFormatConstants.props;
						{
							string[] keeps = IntermediateFormatConstants.keeps;
							{
								string[] spaces = IntermediateFormatConstants.spaces;
								{
									// build a list of the element names which must not be duplicated
									for (int j = 0, k = unique.Length; j < k; j++)
										_unique_element_names.setString(unique[j], unique[j]);
									
									// generate elementIds:  (element - Namespace stripped)
									for (int j = 0, k = names.Length; j < k; j++)
									{
										// Stored without namespace prefix because lookups later
										// use the reader's local name.
										string element = XMLHelper.removePrefix(names[j]);
										_element_name_to_id_map.setStringInt(element, id); // name to id
										_element_id_to_name_map.setIntString(id, element); // id to name
										id++;
									}
									
									// generate properties:
									for (int j = 0, k = props.Length; j < k; j++)
									{
										// Property ids continue from where element ids stopped;
										// with 3 element names the first property gets 4.
										_property_name_to_id_map.setStringInt(props[j], id); // name to id
										_property_id_to_name_map.setIntString(id, props[j]); // id to name
										id++;
									}
									
									// generate KeepTexts:
									for (int j = 0, k = keeps.Length; j < k; j++)
									{
										_property_name_to_id_map.setStringInt(keeps[j], id); // name to id
										_property_id_to_name_map.setIntString(id, keeps[j]); // id to name
										id++;
										string attname = keeps[j] + ".within-column";
										_property_name_to_id_map.setStringInt(attname, id); // name to id
										_property_id_to_name_map.setIntString(id, attname); // id to name
										id++;
										attname = keeps[j] + ".within-line";
										_property_name_to_id_map.setStringInt(attname, id); // name to id
										_property_id_to_name_map.setIntString(id, attname); // id to name
										id++;
										attname = keeps[j] + ".within-page";
										_property_name_to_id_map.setStringInt(attname, id); // name to id
										_property_id_to_name_map.setIntString(id, attname); // id to name
										id++;
									}
									
									// generate Spaces:
									for (int j = 0, k = spaces.Length; j < k; j++)
									{
										// Each spaces entry uses six ids: if S gets 20, then
										// .minimum 21, .maximum 22, .optimum 23, .conditionality
										// 24 and .precedence 25.
										_property_name_to_id_map.setStringInt(spaces[j], id); // name to id
										_property_id_to_name_map.setIntString(id, spaces[j]); // id to name
										id++;
										string attname = spaces[j] + ".minimum";
										_property_name_to_id_map.setStringInt(attname, id); // name to id
										_property_id_to_name_map.setIntString(id, attname); // id to name
										id++;
										attname = spaces[j] + ".maximum";
										_property_name_to_id_map.setStringInt(attname, id); // name to id
										_property_id_to_name_map.setIntString(id, attname); // id to name
										id++;
										attname = spaces[j] + ".optimum";
										_property_name_to_id_map.setStringInt(attname, id); // name to id
										_property_id_to_name_map.setIntString(id, attname); // id to name
										id++;
										attname = spaces[j] + ".conditionality";
										_property_name_to_id_map.setStringInt(attname, id); // name to id
										_property_id_to_name_map.setIntString(id, attname); // id to name
										id++;
										attname = spaces[j] + ".precedence";
										_property_name_to_id_map.setStringInt(attname, id); // name to id
										_property_id_to_name_map.setIntString(id, attname); // id to name
										id++;
									}
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns the element name for an id, the reverse of the mapping built in the static
	/// constructor.
	/// </summary>
	static public string getElementName(int id)
	{
		return _element_id_to_name_map.getStringWithInt(id);
	}
	/// <summary>
	/// Returns the property name for an id, including the generated keep and space component names.
	/// </summary>
	static public string getAttributeName(int id)
	{
		return _property_id_to_name_map.getStringWithInt(id);
	}
	private void  writeElementToTempFile(RenderingContext rc, string namespace_uri, string prefix, string name, GenericMap attributes, int lineNumber, int linePosition)
	{
		if (rc.getProgressCallback() != null && "block".Equals(name))
		{
			_block_elements_in_page_sequences_count++;
		}
		
		// Pushed for every element so writeEndOfElementToTempFile can always pop one entry per end
		// element.
		_element_name_stack.Push(name);
		
		// Runs before any bytes of this element are written, so the header's byte_offset points at
		// the start of this element's own record.
		updateHeadersPush(rc, namespace_uri, name, attributes, lineNumber);
		
		// Recorded after updateHeadersPush, so an id on a page-sequence element maps to that
		// page-sequence's own counter.
		if (attributes != null && attributes.ContainsKey("id"))
		{
			string id = attributes.getString("id");
			if (!_idToContainingPageSequenceMap.ContainsKey(id))
			{
				_idToContainingPageSequenceMap[id] = _last_page_sequence_header_id;
			}
		}
		
		bool inFONamespace = false;
		
		// Both tests must pass: a local name known to the id map but in another namespace is still
		// written by name.
		if (getIsFONamespace(namespace_uri) && _element_name_to_id_map.ContainsKey(name))
		{
			inFONamespace = true; // it's an element, not an attribute
		}
		
		// The first int of a record tells the reader whether the element is identified by id (1)
		// or by name (5).
		if (!inFONamespace)
		{
			// unknown element - xmlns=
			_intemediate_format_writer.writeInt(5);
		}
		else
		{
			// element is identified by a uid
			_intemediate_format_writer.writeInt(1);
		}
		
		// Record layout after the code: line, position, sequence number, namespace index, prefix,
		// then element id or name.
		_intemediate_format_writer.writeInt(lineNumber);
		_intemediate_format_writer.writeInt(linePosition);
		_intemediate_format_writer.writeInt(_ibexSequenceNumber++);
		
		// A null URI is written as -1; a new URI gets the next index, e.g. the first URI seen is 0
		// and the second 1.
		int urindex = 0;
		if (namespace_uri == null)
		{
			urindex = -1;
		}
		else if (_uri_to_index_map.ContainsKey(namespace_uri))
		{
			urindex = _uri_to_index_map.getInt(namespace_uri);
		}
		else
		{
			urindex = _uri_to_index_map.size();
			_uri_to_index_map.setStringInt(namespace_uri, urindex);
			_index_to_uri_list.push_back(namespace_uri);
		}
		_intemediate_format_writer.writeInt(urindex);
		_intemediate_format_writer.writeString(prefix);
		
		if (!inFONamespace)
		{
			// Foreign or unrecognised elements carry their local name as a string.
			_intemediate_format_writer.writeString(name); // escaped because not found in _element_name_to_id_map
		}
		else
		{
			int elid = _element_name_to_id_map.getInt(name);
			_intemediate_format_writer.writeInt(elid);
		}
		
		// now do the attributes
		
		if (attributes != null)
		{
			// Each attribute is code 4 plus property id, or code 6 plus the attribute name,
			// followed in both cases by its value string.
			for (System.Collections.IEnumerator attsitr = attributes.GetEnumerator(); attsitr.MoveNext(); )
			{
				System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry) attsitr.Current;
				
				if (_property_name_to_id_map.ContainsKey((string) entry.Key))
				{
					int prid = _property_name_to_id_map.getInt((string) entry.Key);
					_intemediate_format_writer.writeInt(4);
					_intemediate_format_writer.writeInt(prid);
				}
				else
				{
					_intemediate_format_writer.writeInt(6);
					_intemediate_format_writer.writeString((string) entry.Key);
				}
				_intemediate_format_writer.writeString((string) entry.Value);
			}
		}
		// Code 7 ends the attribute list, telling the reader the start-tag record is complete.
		_intemediate_format_writer.writeInt(7);
	}
	/// <summary>
	/// True only when the innermost open element resolved to the Ibex namespace.
	/// </summary>
	private bool getPrevailingNamespaceIsIbex()
	{
		if (_namespace_current_stack.size() == 0)
		{
			return false;
		}
		
		string currentns = _namespace_current_stack.Peek();
		if (Namespaces.IBEX.Equals(currentns))
		{
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// True only when the innermost open element resolved to the FO namespace.
	/// </summary>
	private bool getPrevailingNamespaceIsFO()
	{
		if (_namespace_current_stack.size() == 0)
		{
			return false;
		}
		
		string currentns = _namespace_current_stack.Peek();
		if (Namespaces.FO.Equals(currentns))
		{
			return true;
		}
		
		return false;
	}
	private void  writeEndOfElementToTempFile(RenderingContext rc, int line_number, string diag)
	{
		// Called before addXMLNode pops the namespace stacks, so the check sees the namespace of
		// the element being closed and only FO or Ibex elements can pop headers.
		if (getPrevailingNamespaceIsFO() || getPrevailingNamespaceIsIbex())
		{
			if (_element_name_stack.Count > 0)
			{
				string name = (string) _element_name_stack.Peek();
				updateHeadersPop(rc, name);
			}
		}
		// Popped unconditionally, matching the push made for every element in
		// writeElementToTempFile.
		_element_name_stack.Pop();
		// Code 2 marks the end of the innermost open element.
		_intemediate_format_writer.writeInt(2);
	}
	/// <summary>
	/// Writes text for the innermost open element; text arriving with no open element is dropped.
	/// </summary>
	public void  characters(RenderingContext rc, string text, int line_number)
	{
		if (StringHelper.empty(text))
		{
			return ;
		}
		
		if (_element_name_stack.Count > 0)
		{
			string name = (string) _element_name_stack.Peek();
			// Checks the local name only, so an FO name in another namespace is treated as a known
			// element here too.
			if (_element_name_to_id_map.ContainsKey(name))
			{
				if (_text_elements.ContainsKey(name))
				{
					writeEscapedText(rc, text);
				}
				else
				{
					// in this case we have found some text that is not that
					// intended to be processed by the area tree
					
					int nameCount = 0;
					// Stops at the first character other than space, newline, carriage return or
					// tab; whitespace-only text is dropped without a log entry.
					for (int i = 0, len = text.Length; i < len; i++)
					{
						char c = text[i];
						if (c != ' ' && c != '\n' && c != '\r' && c != '\t')
						{
							nameCount++;
							break;
						}
					}
					if (nameCount > 0)
					{
						System.Text.StringBuilder buffer = new System.Text.StringBuilder();
						System.Text.StringBuilder tmp12 = buffer;
						tmp12.Append("found text [").Append(text).Append("] inside element ").Append(name).Append(" at line ").Append(line_number).Append(" which does not support text");
						Logger.getLogger().info(buffer);
					}
				}
			}
			else
			{
				// element with no id - just write the text
				writeEscapedText(rc, text);
			}
		}
		// else no element so do not write text
	}
	
	/// <summary>
	/// Writes one text record whose code tells the reader whether escaping is needed.
	/// </summary>
	private void  writeEscapedText(RenderingContext rc, string text)
	{
		if (text == null || text.Length == 0)
		{
			return ;
		}
		char[] chars = new char[]{ '>', '<', '&', '\'', '"' };
		// Code 8 marks text containing any of > < & ' "; code 3 marks text without them.
		if (text.IndexOfAny(chars) > - 1)
		{
			_intemediate_format_writer.writeInt(8);
		}
		else
		{
			_intemediate_format_writer.writeInt(3);
		}
		_intemediate_format_writer.writeString(text);
		
		// Lets the rendering context note whether this text needs bidirectional handling.
		rc.setBidiCharactersFoundFlag(text);
	}
	
	/// <summary>
	/// Code 41 ends the record stream; the writer is flushed and closed, so no more elements can be
	/// added afterwards.
	/// </summary>
	public void  finialise()
	{
		_intemediate_format_writer.writeInt(41);
		_intemediate_format_writer.flush();
		_intemediate_format_writer.close();
	}
	/// <summary>
	/// Logs the header tree depth first, indenting each line by one space per nesting level.
	/// </summary>
	private void  dumpHeaders(GenericList headers, int depth)
	{
		string spaces;
		for (System.Collections.IEnumerator hitr = headers.GetEnumerator(); hitr.MoveNext(); )
		{
			IntermediateFormatHeader header = (IntermediateFormatHeader) hitr.Current;
			
			spaces = ("                                                                    ").Substring(0, (depth) - (0));
			switch (header.type)
			{
				
				case header_type.page_sequence:
					Logger.getLogger().info(spaces + "(" + header.type + ") @ " + header.byte_offset + " flow-map-reference=" + header.flowMapReference);
					break;
				
				case header_type.flow:
					Logger.getLogger().info(spaces + "(" + header.type + ") @ " + header.byte_offset + " flow-name=" +
					                        header.flowName);
					// For flow headers the records themselves are also dumped, starting at the
					// flow's byte offset.
					Dumpiterator flgiter = new Dumpiterator(this, header.byte_offset, _temp_file_name);
					flgiter.dump();
					break;
				
				case header_type.static_content:
					Logger.getLogger().info(spaces + "(" + header.type + ") @ " + header.byte_offset + " flow-name=" +
					                        header.flowName);
					break;
				
				default: 
					Logger.getLogger().info(spaces + "(" + header.type + ") @ " + header.byte_offset);
					break;
				
			}
			dumpHeaders(header._subheaders, depth + 1);
		}
	}
	public void  dump()
	{
		dumpHeaders(_headers, 0);
	}
	/// <summary>
	/// Pops only for names that have a header processor, mirroring updateHeadersPush, which pushes
	/// a header only for those names.
	/// </summary>
	private void  updateHeadersPop(RenderingContext rc, string name)
	{
		if (_header_element_processors_by_name.ContainsKey(name))
		{
			_header_stack.Pop();
		}
	}
	public bool getIsFONamespace(string uri)
	{
		if (Namespaces.FO.Equals(uri))
		{
			return true;
		}
		return false;
	}
	public bool getIsIbexNamespace(string uri)
	{
		if (Namespaces.IBEX.Equals(uri))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Searches top-level headers only; headers nested inside others are not found.
	/// </summary>
	private IntermediateFormatHeader getFirstHeader(header_type requiredType)
	{
		for (System.Collections.IEnumerator itr = _headers.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
			if (header.type == requiredType)
			{
				return header;
			}
		}
		return null;
	}
	/// <summary>
	/// Unlike the optional sections, a missing layout-master-set or root throws instead of
	/// returning null.
	/// </summary>
	public IFIterator getLayoutMasterSetIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.layout_master_set);
		if (header != null)
		{
			return new LayoutMasterSetIterator(this, header.byte_offset, _temp_file_name);
		}
		else
		{
			throw new System.Exception("could not locate fo:layout-master-set");
		}
	}
	public IFIterator getRootIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.root);
		if (header != null)
		{
			return new RootIterator(this, header.byte_offset, _temp_file_name);
		}
		else
		{
			throw new System.Exception("could not locate fo:root");
		}
	}
	/// <summary>
	/// Declarations and the following sections are optional and return null when the document has
	/// no such header.
	/// </summary>
	public IFIterator getDeclarationsIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.declarations);
		if (header != null)
		{
			return new DeclarationsIterator(this, header.byte_offset, _temp_file_name);
		}
		return null;
	}
	public IFIterator getJavascriptIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.javascript);
		if (header != null)
		{
			return new JavascriptIterator(this, header.byte_offset, _temp_file_name);
		}
		return null;
	}
	public IFIterator getPropertiesIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.properties);
		if (header != null)
		{
			return new PropertiesIterator(this, header.byte_offset, _temp_file_name);
		}
		return null;
	}
	public IFIterator getSecurityIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.security);
		if (header != null)
		{
			return new SecurityIterator(this, header.byte_offset, _temp_file_name);
		}
		return null;
	}
	public IFIterator getViewerPreferencesIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.viewer_preferences);
		if (header != null)
		{
			return new ViewerPreferencesIterator(this, header.byte_offset, _temp_file_name);
		}
		return null;
	}
	public IFIterator getPDFXIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.pdfx);
		if (header != null)
		{
			return new PDFXIterator(this, header.byte_offset, _temp_file_name);
		}
		return null;
	}
	public IFIterator getPDFAIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.pdfa);
		if (header != null)
		{
			return new PDFAIterator(this, header.byte_offset, _temp_file_name);
		}
		return null;
	}
	public IFIterator getBookmarkTreeIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.bookmark_tree);
		if (header != null)
		{
			return new BookmarkTreeIterator(this, header.byte_offset, _temp_file_name);
		}
		return null;
	}
	/// <summary>
	/// Walks the top-level header list rather than reading the temp file.
	/// </summary>
	public PageSequenceOrPageSequenceWrapperIterator getPageSequenceIterator()
	{
		return new PageSequenceOrPageSequenceWrapperIterator(_headers);
	}
	/// <summary>
	/// The content, flow, marker and static-content iterators start reading at the given header's
	/// offset.
	/// </summary>
	public PageSequenceContentIterator getPageSequenceContentIterator(IntermediateFormatHeader header)
	{
		return new PageSequenceContentIterator(this, header.byte_offset, _temp_file_name);
	}
	public FlowIterator getFlowIterator(IntermediateFormatHeader flowheader)
	{
		return new FlowIterator(this, flowheader.byte_offset, _temp_file_name);
	}
	public MarkerIterator getMarkerIterator(IntermediateFormatHeader header)
	{
		return new MarkerIterator(this, header.byte_offset, _temp_file_name);
	}
	public StaticContentIterator getStaticContentIterator(IntermediateFormatHeader header)
	{
		return new StaticContentIterator(this, header.byte_offset, _temp_file_name);
	}
	/// <summary>
	/// Returns flow names of direct children only, in document order; an empty list if the header
	/// is null or has no subheaders.
	/// </summary>
	static public GenericList getFlowNames(IntermediateFormatHeader psheader)
	{
		GenericList names = new GenericList();
		if (IntermediateFormatHeader.empty(psheader))
		{
			return names;
		}
		for (System.Collections.IEnumerator itr = psheader._subheaders.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
			if (header.type == header_type.flow)
			{
				names.push_back(header.flowName);
			}
		}
		return names;
	}
	/// <summary>
	/// Same selection as getFlowNames but returns the headers themselves.
	/// </summary>
	static public GenericList getFlowHeaders(IntermediateFormatHeader psheader)
	{
		GenericList headers = new GenericList();
		if (psheader == null || psheader.empty())
		{
			return headers;
		}
		for (System.Collections.IEnumerator itr = psheader._subheaders.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
			if (header.type == header_type.flow)
			{
				headers.push_back(header);
			}
		}
		return headers;
	}
	
	static public GenericList getStaticContentNames(IntermediateFormatHeader psheader)
	{
		GenericList names = new GenericList();
		if (psheader == null || psheader.empty())
		{
			return names;
		}
		for (System.Collections.IEnumerator itr = psheader._subheaders.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
			if (header.type == header_type.static_content)
			{
				names.push_back(header.flowName);
			}
		}
		return names;
	}
	
	static public GenericList getStaticContentHeaders(IntermediateFormatHeader psheader)
	{
		GenericList headers = new GenericList();
		if (psheader == null || psheader.empty())
		{
			return headers;
		}
		for (System.Collections.IEnumerator itr = psheader._subheaders.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
			if (header.type == header_type.static_content)
			{
				headers.push_back(header);
			}
		}
		return headers;
	}
	/// <summary>
	/// Matches both flow and static-content children by flow name, returning the first match or
	/// null.
	/// </summary>
	static public IntermediateFormatHeader getChildFlowHeader(IntermediateFormatHeader psheader, string flowName)
	{
		if (psheader == null || psheader._subheaders == null)
		{
			return null;
		}
		for (System.Collections.IEnumerator itr = psheader._subheaders.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
			if (header.type == header_type.static_content || header.type == header_type.flow)
			{
				if (header.flowName != null)
				{
					if (header.flowName.Equals(flowName))
					{
						return header;
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the first direct child of the required type, or null.
	/// </summary>
	static private IntermediateFormatHeader getChildSpecifiedHeader(IntermediateFormatHeader psheader, header_type required)
	{
		if (psheader == null)
		{
			return null;
		}
		if (GenericList.empty(psheader._subheaders))
		{
			return null;
		}
		for (System.Collections.IEnumerator itr = psheader._subheaders.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
			if (header.type == required)
			{
				return header;
			}
		}
		return null;
	}
	static public IntermediateFormatHeader getChildFolioPrefixHeader(IntermediateFormatHeader psheader)
	{
		return getChildSpecifiedHeader(psheader, header_type.folio_prefix);
	}
	static public IntermediateFormatHeader getChildFolioSuffixHeader(IntermediateFormatHeader psheader)
	{
		return getChildSpecifiedHeader(psheader, header_type.folio_suffix);
	}
	/// <summary>
	/// Finds the static-content child whose flow name is the XSL footnote-separator region name.
	/// </summary>
	static public IntermediateFormatHeader getFootnoteSeparatorHeader(IntermediateFormatHeader psheader)
	{
		if (psheader == null || psheader._subheaders == null)
		{
			return null;
		}
		for (System.Collections.IEnumerator itr = psheader._subheaders.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
			if (header.type == header_type.static_content)
			{
				if (RegionNames.XSL_FOOTNOTE_SEPARATOR.Equals(header.flowName))
				{
					return header;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Tests a qualified name by suffix, then asks the rendering context whether its prefix maps to
	/// FO.
	/// </summary>
	private bool getIsElementWeCache(RenderingContext rc, XMLContext context, string localname)
	{
		if (localname == null)
		{
			return false;
		}
		
		if (!localname.EndsWith(":static-content") && !localname.EndsWith(":marker") && !localname.EndsWith(":title"))
		{
			return false;
		}
		
		string prefix = XMLHelper.getPrefix(localname);
		if (rc.prefixIsFO(prefix))
		{
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// Adds each xmlns:prefix attribute to the prefix map only if the prefix is not yet bound.
	/// </summary>
	private void  discoverNewNamespaces(GenericMap attrs)
	{
		if (attrs == null)
		{
			return ;
		}
		if (attrs.empty())
		{
			return ;
		}
		
		int xmlnsLength = StringHelper.length("xmlns");
		foreach(System.Collections.DictionaryEntry kv in attrs)
		{
			string key = (string) kv.Key;
			if (key.StartsWith("xmlns:"))
			{
				if (key.Length > xmlnsLength)
				{
					string prefix = XMLHelper.removePrefix(key);
					if (!_nsPrefixToURI.ContainsKey(prefix))
					{
						string value = (string) kv.Value;
						_nsPrefixToURI.setStringString(prefix, value);
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns null when the prefix is unbound or no prefixes have been seen.
	/// </summary>
	public string getURIForNamespacePrefix(string prefix)
	{
		if (!GenericMap.empty(_nsPrefixToURI))
		{
			if (_nsPrefixToURI.ContainsKey(prefix))
			{
				return _nsPrefixToURI.getString(prefix);
			}
		}
		return null;
	}
	
	/// <summary>
	/// Unprefixed names use the element's own xmlns attribute, else the inherited default; a prefix
	/// of xmlns or an unbound prefix yields null.
	/// </summary>
	private string findCurrentNamespaceURI(string prefix, GenericMap attrs)
	{
		string currentURI = null;
		if (prefix == null || prefix.Length == 0)
		{
			if (attrs.ContainsKey("xmlns"))
			{
				currentURI = attrs.getString("xmlns");
			}
			else
			{
				currentURI = _namespace_default_stack.Peek();
			}
		}
		else if (!"xmlns".Equals(prefix) && _nsPrefixToURI.ContainsKey(prefix))
		{
			currentURI = _nsPrefixToURI.getString(prefix);
		}
		return currentURI;
	}
	/// <summary>
	/// Moves the reader onto its attributes, so element properties must be read first; the returned
	/// map is reused and is overwritten by the next call.
	/// </summary>
	public GenericMap getAttributes(XmlReader reader)
	{
		_tmpHashTable.Clear();
		if (reader.HasAttributes)
		{
			while (reader.MoveToNextAttribute())
			{
				_tmpHashTable.Add(reader.Name, reader.Value);
			}
		}
		return _tmpHashTable;
	}
	/// <summary>
	/// Appends page-sequence headers inside a wrapper depth first, descending into nested wrappers
	/// and ignoring other types.
	/// </summary>
	private void  recursivelyGetSubHeaders(GenericList destination, IntermediateFormatHeader header)
	{
		if (header == null || header.type != header_type.page_sequence_wrapper || header.empty())
		{
			return ;
		}
		for (System.Collections.IEnumerator itr = header._subheaders.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader subheader = (IntermediateFormatHeader) itr.Current;
			if (subheader.type == header_type.page_sequence)
			{
				destination.push_back(subheader);
			}
			else if (subheader.type == header_type.page_sequence_wrapper)
			{
				recursivelyGetSubHeaders(destination, subheader);
			}
		}
	}
	/// <summary>
	/// Returns the initial page number of the first page-sequence after target in document order,
	/// or "auto" if target is last or absent.
	/// </summary>
	public string getNextPageSequenceInitialPageNumber(IntermediateFormatHeader target)
	{
		if (_headers == null)
		{
			return "auto"; // that is an assumption, but reasonable
		}
		
		// The cache is built only while null or empty, so it reflects the headers present at the
		// first call and is reused afterwards.
		if (_psheadersFlattened == null || _psheadersFlattened.empty())
		{
			_psheadersFlattened = new GenericList();
			for (System.Collections.IEnumerator itr = _headers.GetEnumerator(); itr.MoveNext(); )
			{
				IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
				if (header.type == header_type.page_sequence)
				{
					_psheadersFlattened.push_back(header);
				}
				else if (header.type == header_type.page_sequence_wrapper)
				{
					if (!header.empty())
					{
						recursivelyGetSubHeaders(_psheadersFlattened, header);
					}
				}
			}
		}
		
		bool foundTarget = false;
		for (System.Collections.IEnumerator itr = _psheadersFlattened.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
			// Compared by reference, so target must be a header from this tree, not a copy.
			if (System.Object.ReferenceEquals(header, target))
			{
				foundTarget = true;
			}
			else if (foundTarget && header.type == header_type.page_sequence)
			{
				string initialPageNumber = header.initialPageNumber;
				return initialPageNumber;
			}
		}
		return "auto"; // that is an assumption, but reasonable
	}
	/// <summary>
	/// Creates a header for FO or Ibex elements that have a header processor and pushes it; other
	/// elements leave the header stack untouched.
	/// </summary>
	private void  updateHeadersPush(RenderingContext rc, string uri, string name, GenericMap attributes, int lineNumber)
	{
		if (!getIsFONamespace(uri) && !getIsIbexNamespace(uri))
		{
			return ;
		}
		
		// A second occurrence of a unique element throws IbexException, stopping the conversion.
		if (_unique_element_names.ContainsKey(name))
		{
			if (_uniqueElementsFound.ContainsKey(name))
			{
				throw new IbexException("The element \"" + name + "\" appears more than once");
			}
			
			_uniqueElementsFound.setString(name, name);
		}
		
		HeaderProcessor processor = (HeaderProcessor) _header_element_processors_by_name.getObject(name);
		if (processor == null)
		{
			return ;
		}
		
		IntermediateFormatHeader header = new IntermediateFormatHeader();
		assignHeaderType(header, name, attributes);
		
		if (header.type == header_type.page_sequence)
		{
			_last_page_sequence_header_id = header.counter;
		}
		
		if (header.type == header_type.flow || header.type == header_type.static_content)
		{
			_all_flow_and_content_headers.push_back(header);
		}
		// Taken from the writer before the element's record is written, so iterators start at the
		// element itself.
		header.byte_offset = _intemediate_format_writer.getCurrentPosition();
		header.lineNumber = lineNumber;
		
		if (processor != null)
		{
			// The processor decides where the header goes, either under a header on the stack or
			// in the top-level list.
			processor.updateHeaderStack(header, _header_stack, _headers);
		}
		else
		{
			rc.diagnostic("updateHeadersPush: applicableHeaderProcessor is null");
			_headers.push_back(header);
		}
		
		_header_stack.Push(header);
	}
	public GenericList getAllFlowAndStaticContentHeaders()
	{
		return _all_flow_and_content_headers;
	}
	/// <summary>
	/// Asks processors in constructor order; throws IbexException when none claims the element.
	/// </summary>
	private void  assignHeaderType(IntermediateFormatHeader header, string name, GenericMap attributes)
	{
		for (int i = 0, len = _header_processors.size(); i < len; i++)
		{
			HeaderProcessor processor = (HeaderProcessor) _header_processors.getAt(i);
			if (processor.assignHeaderType(header, name, attributes))
			{
				return ;
			}
		}
		throw new IbexException("unable to assign header type for \"" + name + "\"");
	}
	
	public string getTempFileFullPath()
	{
		return _temp_file_name;
	}
	/// <summary>
	/// Uses the rendering context's temporary file manager, falling back to the default manager
	/// when there is none or it gives no name.
	/// </summary>
	public void  initialiseTempFile(RenderingContext rc)
	{
		_temp_file_name = null;
		
		ITemporaryFileManager mngr = rc.getTemporaryFileManager();
		if (mngr != null)
		{
			_temp_file_name = mngr.getFileName();
		}
		if (_temp_file_name == null)
		{
			mngr = new DefaultTemporaryFileManager(); // defaults to the temp folder on the system
			_temp_file_name = mngr.getFileName();
		}
		
		_intemediate_format_writer = new IntermediateFormatWriter(_temp_file_name);
	}
	/// <summary>
	/// Best-effort cleanup: every exception is swallowed so deletion never throws.
	/// </summary>
	public void  deleteTempFile()
	{
		try
		{
			try
			{
				if (_intemediate_format_writer != null)
				{
					_intemediate_format_writer.close();
				}
			}
			catch (System.Exception)
			{
			}
			
			// A copy is iterated so the loop is unaffected if closing an iterator removes it from
			// _open_iterators through removeClosedIterator.
			GenericList tmp_open_iterators = new GenericList(_open_iterators);
			for (System.Collections.IEnumerator itr = tmp_open_iterators.GetEnumerator(); itr.MoveNext(); )
			{
				IFIterator iter = (IFIterator) itr.Current;
				iter.close();
			}
			IOHelper.deleteFile(_temp_file_name);
		}
		catch (System.Exception)
		{
		}
	}
	public void  addOpenIterator(IFIterator itr)
	{
		_open_iterators.push_back(itr);
	}
	public void  removeClosedIterator(IFIterator itr)
	{
		_open_iterators.remove(itr);
	}
	public GenericMap getIdToPageSequenceHeaderNumberMap()
	{
		return _idToContainingPageSequenceMap;
	}
	
	/// <summary>
	/// Finds a page-sequence header by counter using the same lazily built cache as
	/// getNextPageSequenceInitialPageNumber.
	/// </summary>
	private IntermediateFormatHeader getHeaderForCounter(long counter)
	{
		if (_headers == null)
		{
			return null;
		}
		
		if (_psheadersFlattened == null || _psheadersFlattened.empty())
		{
			_psheadersFlattened = new GenericList();
			for (System.Collections.IEnumerator itr = _headers.GetEnumerator(); itr.MoveNext(); )
			{
				IntermediateFormatHeader header = (IntermediateFormatHeader) itr.Current;
				if (header.type == header_type.page_sequence)
				{
					_psheadersFlattened.push_back(header);
				}
				else if (header.type == header_type.page_sequence_wrapper)
				{
					if (!header.empty())
					{
						recursivelyGetSubHeaders(_psheadersFlattened, header);
					}
				}
			}
		}
		for (System.Collections.IEnumerator itr = _psheadersFlattened.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader psh = (IntermediateFormatHeader) itr.Current;
			if (psh.counter == counter)
			{
				return psh;
			}
		}
		return null;
	}
	/// <summary>
	/// Combines the id map with getHeaderForCounter; an unknown id is logged and gives null.
	/// </summary>
	public IntermediateFormatHeader getPageSequenceHeaderForRefId(string ref_id)
	{
		if (!_idToContainingPageSequenceMap.ContainsKey(ref_id))
		{
			Logger.getLogger().info(("element with id=\"" + ref_id + "\" was not found"));
			return null;
		}
		long containing_page_sequence_header_counter = _idToContainingPageSequenceMap.getLong(ref_id);
		IntermediateFormatHeader header = getHeaderForCounter(containing_page_sequence_header_counter);
		return header;
	}
	/// <summary>
	/// Searches top-level headers only, so page sequences inside wrappers are not matched.
	/// </summary>
	public IntermediateFormatHeader getPageSeqHeaderWithOffset(long byte_offset)
	{
		for (System.Collections.IEnumerator itr = _headers.GetEnumerator(); itr.MoveNext(); )
		{
			IntermediateFormatHeader psh = (IntermediateFormatHeader) itr.Current;
			if (psh.byte_offset == byte_offset)
			{
				return psh;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Dispatches one reader node; namespace stacks are pushed on element start and popped on
	/// element end so their depths stay equal.
	/// </summary>
	public void  addXMLNode(RenderingContext rc, XmlReader reader, int line_number, int line_position)
	{
		switch (reader.NodeType)
		{
			
			case XmlNodeType.Element: 
				{
					// Name, prefix and IsEmptyElement are read before getAttributes moves the
					// reader onto the attributes.
					string name = reader.LocalName;
					string     uri;
					string     prefix = reader.Prefix;
					bool   is_empty_element = reader.IsEmptyElement;
					GenericMap attributes = getAttributes(reader);
					discoverNewNamespaces(attributes);
					
					// Resolved using the element's own attributes, so an xmlns on this element
					// applies to the element itself.
					uri = this.findCurrentNamespaceURI(prefix, attributes);
					
					bool foundxmlns = false;
					if (!GenericMap.empty(attributes))
					{
						if (attributes.ContainsKey("xmlns"))
						{
							string xmlnsuri = (string) attributes["xmlns"];
							_namespace_default_stack.Push(xmlnsuri);
							foundxmlns = true;
						}
					}
					// When there is no xmlns, the inherited default is pushed again so the pop at
					// element end stays balanced.
					if (!foundxmlns)
					{
						if (_namespace_default_stack.size() > 0)
						{
							_namespace_default_stack.Push(_namespace_default_stack.Peek());
						}
					}
					
					_namespace_current_stack.Push(uri);
					writeElementToTempFile(rc, uri, prefix, name, attributes, line_number, line_position);
					
					// C# == on strings compares values, so any element with this local name sets
					// the flag, whatever its namespace.
					if ("custom-counter" == name || "custom-counter-max" == name)
					{
						// identify if certain XSL elements are being used
						rc.setCustomNumbersUsed(true);
					}
					
					// The reader reports no EndElement for an empty element, so its end record and
					// stack pops are written here.
					if (is_empty_element)
					{
						writeEndOfElementToTempFile(rc, line_number, "empty element"); // empty element
						_namespace_default_stack.Pop();
						_namespace_current_stack.Pop();
					}
				}
				
				break;
			
			
			case XmlNodeType.EndElement: 
				writeEndOfElementToTempFile(rc, line_number, "XmlNodeType.EndElement");
				_namespace_default_stack.Pop();
				_namespace_current_stack.Pop();
				break;
			
			
			case XmlNodeType.Text: 
			case XmlNodeType.CDATA: 
			case XmlNodeType.Whitespace: 
			case XmlNodeType.SignificantWhitespace: 
				characters(rc, reader.Value, line_number);
				break;
			
			
			// Every entity reference except one named document is resolved by the reader.
			case XmlNodeType.EntityReference: 
				if (!"document".Equals(reader.Name))
				{
					reader.ResolveEntity();
				}
				break;
			
			case XmlNodeType.Attribute: 
				break;
			
			
			case XmlNodeType.Entity: 
				break;
			
			
			case XmlNodeType.ProcessingInstruction: 
				break;
			
			
			case XmlNodeType.Comment: 
				break;
			
			
			case XmlNodeType.Document: 
				break;
			
			
			case XmlNodeType.DocumentType: 
				break;
			
			
			case XmlNodeType.DocumentFragment: 
				break;
			
			
			case XmlNodeType.Notation: 
				break;
			
			
			case XmlNodeType.EndEntity: 
				break;
			
			
			case XmlNodeType.XmlDeclaration: 
				break;
		}
	}
	/// <summary>
	/// Reverses the index written in element records; -1 and out-of-range indexes both give null.
	/// </summary>
	public string getNamespaceURI(int namespace_index)
	{
		if (namespace_index == - 1)
		{
			return null;
		}
		
		if (namespace_index >= 0 && namespace_index < _index_to_uri_list.size())
		{
			return (string) _index_to_uri_list.getAt(namespace_index);
		}
		return null;
	}
	/// <summary>
	/// Stays 0 unless a progress callback was set while elements were written.
	/// </summary>
	public int getCountOfBlockElementsInPageSequences()
	{
		return _block_elements_in_page_sequences_count;
	}
	
	/// <summary>
	/// An attach header is read back with an AttachIterator, which stops at the end of the
	/// attachments element.
	/// </summary>
	public IFIterator getAttachIterator()
	{
		IntermediateFormatHeader header = getFirstHeader(header_type.attach);
		if (header != null)
		{
			return new AttachIterator(this, header.byte_offset, _temp_file_name);
		}
		return null;
	}

	/// <summary>
	/// Returns the live prefix map, not a copy, so changes made by callers affect later lookups.
	/// </summary>
	public GenericMap getNamespacePrefixToURIMap() {
		return _nsPrefixToURI;
	}
	
}
}
