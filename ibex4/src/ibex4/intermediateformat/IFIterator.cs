/*
 * Reads marker-tagged records from an intermediate-format temp file, starting at a byte offset,
 * and exposes them one node at a time in the manner of a pull parser. Each read() decodes a start
 * element, end element or text record into the current-node fields. Start elements push name,
 * namespace and prefix onto three parallel stacks so that end records, which carry no name, can
 * recover them. The iterator registers with its IntermediateFormat on construction and unregisters
 * in close(). Subclasses decide where iteration stops by overriding endOfIterator.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.io;
using ibex4.logging;

namespace ibex4.intermediateformat
{
    class IFIterator
    {
        /// <summary>
        /// Record markers: read() and readAttributes() read one of these as an int and dispatch on
        /// it, and an unknown value throws.
        /// </summary>
        private const int STARTELEMENT = 1;
        private const int ENDELEMENT = 2;
        private const int CHAR_DATA = 3;
        private const int ATTRIBUTE = 4;
        private const int FREESTANDING_START_ELEMENT_WITH_PREFIXED_NAME = 5;
        private const int ATTRIBUTE_WITH_PREFIXED_NAME = 6;
        private const int EOA = 7;
        private const int CHAR_DATA_FOR_XSLFO = 8;
        private const int ENDDOCUMENT = 41;

        /// <summary>
        /// Each iterator opens its own reader on the temp file and seeks to offset, so it keeps a
        /// read position of its own.
        /// </summary>
        public IFIterator(IntermediateFormat inter, long offset, string temp_file_name)
        {
            _intermediateformat = inter;
            _intermediate_format_reader = new IntermediateFormatReader(temp_file_name);
            _intermediate_format_reader.seekFromBeginning(offset);
            inter.addOpenIterator(this);
        }

        /// <summary>
        /// The null check lets close() run more than once without closing the reader twice;
        /// removeClosedIterator is still called every time.
        /// </summary>
        public void close()
        {
            if (_intermediate_format_reader != null)
            {
                _intermediate_format_reader.close();
                _intermediate_format_reader = null;
            }
            _intermediateformat.removeClosedIterator(this);
        }

        public node_type getType()
        {
            return _type;
        }

        public int getSequenceNumber()
        {
            return _ibex_sequence_no;
        }

        public string getName()
        {
            return _name;
        }

        public string getPrefix()
        {
            return _prefix;
        }


        public int getLineNumber()
        {
            return _line_no;
        }

        public int getLinePosition()
        {
            return _line_position;
        }

        public string getNamespaceURI()
        {
            return _namespace_uri;

        }

        /// <summary>
        /// Maps the id to a name through Ids.names and looks it up. Returns null if no element so
        /// far has had attributes, and id must be a valid index into Ids.names.
        /// </summary>
        public string getAttribute(short id)
        {
            if (_attributes == null) return null;
            string name = Ids.names[id];
            return _attributes.getString(name);
        }


        /// <summary>
        /// Consumes attribute records until EOA. ATTRIBUTE stores the name as an id resolved
        /// through IntermediateFormat, while ATTRIBUTE_WITH_PREFIXED_NAME stores it inline as a
        /// string. The map is created lazily and then cleared and reused, so the map getAttributes
        /// returned earlier is overwritten by the next start element.
        /// </summary>
        private void readAttributes()
        {
            int c;
            if (_attributes != null) _attributes.Clear();
            string name = "";
            string value = "";

            while (true)
            {
                c = _intermediate_format_reader.readInt();
                switch (c)
                {
                    case EOA:
                        return;
                    case ATTRIBUTE:
                        {
                            int ap = _intermediate_format_reader.readInt();
                            name = IntermediateFormat.getAttributeName(ap);
                            value = _intermediate_format_reader.readString();
                            if (_attributes == null) _attributes = new GenericMap();
                            _attributes.Add(name, value);
                        }
                        continue;
                    case ATTRIBUTE_WITH_PREFIXED_NAME:
                        name = _intermediate_format_reader.readString();
                        value = _intermediate_format_reader.readString();
                        if (_attributes == null) _attributes = new GenericMap();
                        _attributes.Add(name, value);
                        continue;
                    default:
                        // Any other marker aborts with an exception naming it.
                        throw new Exception("failed to read attribute from XML - no support for marker type " + c);
                }
            }
        }


        /// <summary>
        /// Byte offset of the marker of the most recent start element; end and text records do not
        /// change it. ScanAheadIterator restarts from this point.
        /// </summary>
        public long getOffsetOfCurrentElement()
        {
            return _offsetOfCurrentElement;
        }

        /// <summary>
        /// Passing true makes every later read() return false immediately.
        /// </summary>
        public void setFinished(bool arg)
        {
            _finished = arg;
        }

        /// <summary>
        /// Returns false once finished, on ENDDOCUMENT, or when endOfIterator accepts the closing
        /// element; otherwise it consumes one record and returns true.
        /// </summary>
        public bool read()
        {
            if (_finished) return false;
            int i, namespace_index;
            long pos;
            // The position is captured before the marker, so a start element's offset points at
            // its own marker.
            pos = _intermediate_format_reader.getCurrentPosition();
            i = _intermediate_format_reader.readInt();
            namespace_index = 0;

            switch (i)
            {
                // A start record holds line, column, sequence number, namespace index, prefix
                // string and element-name id, followed by the attribute records.
                case STARTELEMENT:
                    _offsetOfCurrentElement = pos;
                    _type = node_type.start_element;
                    _line_no = _intermediate_format_reader.readInt();
                    _line_position = _intermediate_format_reader.readInt();
                    _ibex_sequence_no = _intermediate_format_reader.readInt();
                    namespace_index = _intermediate_format_reader.readInt();
                    _namespace_uri = _intermediateformat.getNamespaceURI(namespace_index);
                    _prefix = _intermediate_format_reader.readString();
                    int element_name_id = _intermediate_format_reader.readInt();
                    _name = IntermediateFormat.getElementName(element_name_id);
                    _stack_element_names.Push(_name);
                    _stack_namespace_uri.Push(_namespace_uri);
                    _stack_prefix.Push(_prefix);
                    readAttributes();
                    break;
                // Same layout as STARTELEMENT, except the element name is an inline string rather
                // than an id.
                case FREESTANDING_START_ELEMENT_WITH_PREFIXED_NAME:
                    _offsetOfCurrentElement = pos;
                    _type = node_type.start_element;
                    _line_no = _intermediate_format_reader.readInt();
                    _line_position = _intermediate_format_reader.readInt();
                    _ibex_sequence_no = _intermediate_format_reader.readInt();
                    namespace_index = _intermediate_format_reader.readInt();
                    _namespace_uri = _intermediateformat.getNamespaceURI(namespace_index);
                    _prefix = _intermediate_format_reader.readString();
                    _name = _intermediate_format_reader.readString();
                    _stack_element_names.Push(_name);
                    _stack_namespace_uri.Push(_namespace_uri);
                    _stack_prefix.Push(_prefix);
                    readAttributes();
                    break;
                // End records carry no payload, so the closing element's name, namespace and
                // prefix come from the stack tops.
                case ENDELEMENT:
                    _type = node_type.end_element;
                    bool end_of_iterator = false;
                    if (_stack_element_names.size() > 0)
                    {
                        _name = _stack_element_names.Peek();
                        _namespace_uri = _stack_namespace_uri.Peek();
                        _prefix = _stack_prefix.Peek();
                        end_of_iterator = endOfIterator(_intermediateformat, _namespace_uri, _name);
                    }
                    // On the halting element the stacks are left unpopped and read() returns
                    // false, so that end tag is never reported as a node and the iterator stays
                    // finished.
                    if (end_of_iterator)
                    {
                        _finished = true;
                        return false;
                    }
                    else
                    {
                        // The pop happens after the node fields are set, so getName() still
                        // reports the element that just closed.
                        _stack_element_names.Pop();
                        _stack_namespace_uri.Pop();
                        _stack_prefix.Pop();
                    }
                    break;
                case ENDDOCUMENT:
                    _finished = true;
                    return false;
                // Both text markers are handled alike, and a text record leaves the name, prefix
                // and attributes of the previous element in place.
                case CHAR_DATA:
                    _characters = _intermediate_format_reader.readString();
                    _type = node_type.characters;
                    return true;
                case CHAR_DATA_FOR_XSLFO:
                    _characters = _intermediate_format_reader.readString();
                    _type = node_type.characters;
                    return true;
                default:
                    throw new Exception("failed to read element from XML - no support for marker type " + i);
            }
            return true;
        }


        /// <summary>
        /// The base iterator never halts on an end element; it runs until ENDDOCUMENT or
        /// setFinished(true).
        /// </summary>
        protected virtual bool endOfIterator(IntermediateFormat inter, string namespace_uri, string element_name)
        {
            return false;
        }


        public string getCharacters()
        {
            return _characters;
        }

        public GenericMap getAttributes()
        {
            return _attributes;
        }


        /// <summary>
        /// Meant to be called on a start element. It counts start and end tags with the same name,
        /// and the same namespace unless that is null, from depth 1, and returns when the count
        /// reaches 0, leaving that end tag as the current node. Example: at &lt;block&gt;, reading
        /// &lt;block&gt;, &lt;/block&gt;, &lt;/block&gt; moves the count 1→2→1→0. It also returns
        /// early if read() returns false.
        /// </summary>
        public void skipRestOfCurrentElement()
        {
            string element_name = _name;
            string namespace_uri = _namespace_uri;
            int s = 1;
            while (s > 0)
            {
                if (!read())
                {
                    return;
                }
                if (element_name != null && element_name.Equals(_name)
                   && (namespace_uri == null || namespace_uri.Equals(_namespace_uri)))
                {
                    if (_type == node_type.start_element) s++;
                    else if (_type == node_type.end_element) s--;
                }

            }
        }

        private char[] _readStringBuffer = new char[128];
        private IntermediateFormat _intermediateformat;
        private bool _finished;
        private IntermediateFormatReader _intermediate_format_reader;

        private string _name;

        private GenericMap _attributes;
        private string _characters;
        /// <summary>
        /// Parallel stacks of open element names, namespace URIs and prefixes, pushed and popped
        /// together.
        /// </summary>
        StringStack _stack_element_names = new StringStack();
        StringStack _stack_namespace_uri = new StringStack();
        StringStack _stack_prefix = new StringStack();
        private long _offsetOfCurrentElement;
        private node_type _type;
        private int _ibex_sequence_no;
        private string _prefix;
        private string _namespace_uri;
        private int _line_no;

        private int _line_position;
    }
}
