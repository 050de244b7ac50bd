/*
 * Carries the state of one rendering run and writes PDF syntax to an output stream. Output goes
 * through the write methods, which keep a running byte offset; pushStream and popStream switch to
 * another stream for a while and then restore the previous stream and its offset. Alongside
 * writing, it keeps lookup tables that layout fills and later stages read: element ids to pages,
 * marker occurrences, index entries, change-bar generations, footnote and float queues per flow
 * routing, font handles and image XObjects. Object numbers come from the ObjectNumberer passed in,
 * and also from a separate local counter. A few working lists are single instances that are
 * cleared and handed out again on each request, so each user must be finished with one before it
 * is requested again.
 */
namespace ibex4.renderer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;
    using ICSharpCode.SharpZipLib.Zip.Compression;
    using ibex4.collections;
    using ibex4.constants;
    using ibex4.creation;
    using ibex4.destinations;
    using ibex4.destinations.pdf;
    using ibex4.destinations.pdf.fonts;
    using ibex4.destinations.pdf.primitives;
    using ibex4.exceptions;
    using ibex4.fontdatabase;
    using ibex4.formatters;
    using ibex4.formattingobjects;
    using ibex4.formattingobjects.inline;
    using ibex4.hyperobjects;
    using ibex4.imageloaders;
    using ibex4.indexing;
    using ibex4.interfaces;
    using ibex4.layout;
    using ibex4.logging;
    using ibex4.logical;
    using ibex4.pathcomponents;
    using ibex4.properties;
    using ibex4.properties.shorthand;
    using ibex4.reading.ps;
    using ibex4.regions;
    using ibex4.regularex;
    using ibex4.utils;
    using ibex4.utils.helpers;
    using ibex4.utils.security;
    using ibex4.utils.spaceresolvers;
    using ibex4.xml;
    using ibex4.zip;
    using ibex4.fonts;
    using ibex4.bidi;
    using ibex4.intermediateformat;
    using ibex4.stackers;

    /// <summary>
    /// RenderingContext performs several "orchestration" functions, such
    /// as creating graphics context and storing stuff that's needed throughout
    /// the process of can't be compartmentalised.
    /// </summary>
    internal class RenderingContext
    {
        public const int DEFAULT_BUFFER_SIZE = 4096;
        /// <summary>
        /// Counter behind getNextObjectNumber and getLastAllocatedObjectNumber. It starts at 1 and
        /// is incremented before it is returned, so the first number handed out is 2. It is
        /// separate from the ObjectNumberer that getNext and the XObject code use.
        /// </summary>
        private int _object_counter = 1;
        private StringBuilder _diagnostics = new StringBuilder();
        private GenericMap _embedded_file_id_to_object_number_map = new GenericMap();
        private GenericMap _font_callback_identifiers = new GenericMap();

        private int _block_elements_written;
        private PathComponentFactory _path_component_factory = new PathComponentFactory();
        private FloatHelper _float_helper_instance = new FloatHelper();
        private bool _markers_are_used;
        private Deflater _deflater = new Deflater();
        private RegexWrapperFactory _regex_wrapper_factory = new RegexWrapperFactory();
        private GenericMap _custom_numbers;
        private bool _custom_numbers_used;
        bool _in_final_bidi_processing;
        /// <summary>
        /// Starts true and is only read and written through getUsing40BitEncryptor and
        /// setUsing40BitEncryptor.
        /// </summary>
        private bool _using_40_bit_enryptor = true;
        /// <summary>
        /// Two maps kept in step by getFontHandle(ILogicalFont): handle to font for getFont, and
        /// font to handle so that a font seen twice gets the same handle.
        /// </summary>
        private Dictionary<short, ILogicalFont> _font_handle_to_font_map = new Dictionary<short, ILogicalFont>();
        private Dictionary<ILogicalFont, short> _font_object_to_font_handle = new Dictionary<ILogicalFont, short>();
        private bool _title_loaded_from_metadata = false;
        private bool _author_loaded_from_metadata = false;
        private bool _subject_loaded_from_metadata = false;
        bool _keywords_loaded_from_metadata = false;
        /// <summary>
        /// Assigned again in the constructor; getCreationDateTime returns it.
        /// </summary>
        private DateTime _creation_date_time = DateTime.Now;
        private bool _using_default_color_profile;
        private int _colorspace_main_object_number = 0;
        private int _colorspace_stream_object_number = 0;
        private HyperObjectsOverflowChecker _checker = new HyperObjectsOverflowChecker();
        private FormattingResult _last_formatting_result;
        private IProgressCallback _progress_callback;
        private IPageNumberFormatCallback _page_number_format_callback;
        private IFontCallback _font_callback;
        private ITemporaryFileManager _temporary_file_manager = new DefaultTemporaryFileManager();
        private bool _bidi_processing_or_shaping_required;
        private bool _bidi_characters_in_document;
        private int _change_bar_generation_sequence;
        /// <summary>
        /// Each change-bar begin or end appends a new ChangeBarGeneration snapshot, so the last
        /// entry is the set of bars currently in force.
        /// </summary>
        private GenericList _change_bar_generations = new GenericList();
        /// <summary>
        /// _streamStack and _offsetStack are pushed and popped together by pushStream and
        /// popStream, so each saved stream is paired with the offset it had when it was saved.
        /// </summary>
        private Stack _streamStack = new Stack();

        private Stack _offsetStack = new Stack();

        /// <summary>
        /// Number of bytes written through this context to _current_stream since that stream was
        /// set or pushed. Every write method adds its byte count here, and getOffset reports it.
        /// </summary>
        private long _current_offset;

        private Stream _current_stream;

        private EncryptorBase _encryptor;

        private ObjectNumberer _objectNumberer;

        private DocumentBase _document;

        private int _pageSequenceCounter;
        /// <summary>
        /// Created by the first addTableFragment; until then getTableFragmentsForTableId returns
        /// null.
        /// </summary>
        private GenericMap _fragmentsByTableId;
        private GenericMap _badImagePaths = new GenericMap();

        private IbexSettings _settings;

        /// <summary>
        /// getNextFootnoteSequence returns this value and then increments it, so the first footnote
        /// number handed out is 101.
        /// </summary>
        private int _footnoteNumberSequence = 101;

        private Catalog m_catalog;

        private Assembler _assembler;

        private Destination _destination;

        /// <summary>
        /// Static counter shared by all instances. Each new context takes its current value as _id
        /// and increments it, so contexts get ids 0, 1, 2 in construction order.
        /// </summary>
        private static long _sId = 0;

        private long _id = _sId++;
        private bool _floatsUsed;

        private JavascriptCodeBlock _javascriptCodeBlock;


        private PDFSignatureField _sig;

        private System.Net.IWebProxy _proxy;
        private GenericMap _namespace_mappings = new GenericMap();
        private GenericMap _foNamespacePrefixes = new GenericMap();

        private GenericMap _ibexNamespacePrefixes = new GenericMap();

        private int _elementCount;
        private FlowRouting _currentFlowRouting;

        private PendingFootnoteMap _pendingFootnotesMap = new PendingFootnoteMap();

        private PendingFootnoteMap _pending_before_floats_map = new PendingFootnoteMap();
        private PendingBlockMap _pendingBlockMap = new PendingBlockMap();
        private ibex4.formattingobjects.FOSimplePageMaster _currentSimplePageMaster;

        private ibex4.intermediateformat.IntermediateFormatHeader _currentPageSequenceHeader;
        private FOPageSequence _currentPageSequence;

        private FOLayoutMasterSet _layoutMasterSet;

        private Declarations _declarations;
        private JavascriptNode _js;

        private GenericList _embedded_files = new GenericList();
        private PropertiesNode _propertiesNode;

        private PDFXNode _pdfxNode;

        private PDFANode _pdfaNode;

        private FOBookmarkTree _bookmarkTree;

        private SecurityNode _securityNode;


        /// <summary>
        /// Zero means the fallback font has not been resolved yet. getFontHandle never hands out
        /// zero, so a resolved handle can't be mistaken for the unset state.
        /// </summary>
        private short _fallback_font_handle = 0;


        private ViewerPreferencesNode _viewerPreferencesNode;

        private AbstractPageMaster _currentAbstractPageMaster;

        private IntermediateFormat _inter = new IntermediateFormat();

        private NewFactory _factory = null;

        /// <summary>
        /// Shared instances that getBlockToHoldBordersCleared and getBlockToHoldBackgroundsCleared
        /// empty and hand out again on every call.
        /// </summary>
        private SegmentListWrapper _segment_list_for_borders = null;

        private SegmentListWrapper _segment_list_for_backgrounds = null;

        /// <summary>
        /// Reused list that getImageListCleared empties and returns.
        /// </summary>
        private GenericList _imageList = new GenericList();

        /// <summary>
        /// Maps a URL prefix to its Credentials. The map is created by the first addCredentials, so
        /// it stays null when no credentials were given.
        /// </summary>
        private GenericMap _credentials;

        private GenericMap _runParameters = new GenericMap();

        /// <summary>
        /// Maps a logical image to the XObject used to draw it, which is either a plain image
        /// XObject or a transparency group; getTransparentImagesUsed scans its values.
        /// </summary>
        protected GenericMap _logical_image_to_xobject_image_or_transparency_group = new GenericMap();

        /// <summary>
        /// Cache used by getPhysicalFontFromLogicalFont, so that each logical font is turned into a
        /// physical font object only once.
        /// </summary>
        protected GenericMap _logicalToPhysicalFontMap = new GenericMap();

        /// <summary>
        /// Maps an index key to a list of IndexEntry and IndexEntryRangeBegin objects, kept in the
        /// order they were added.
        /// </summary>
        private GenericMap _index = new GenericMap();

        private GenericList _wrapperList = new GenericList();

        private GenericList _wordList = new GenericList();

        private InlineSpaceResolver2 _inlineSpaceResolver2 = new InlineSpaceResolver2();

        private VerticalAlignmentHelperForFOBlock _verticalAlignmentHelperForFOBlock = new VerticalAlignmentHelperForFOBlock();

        private VerticalAlignmentHelperForBlockWithBlockLevelChildren _verticalAlignmentHelperForBlockWithBlockLevelChildren = new VerticalAlignmentHelperForBlockWithBlockLevelChildren();

        private VerticalAlignmentHelperForSubRegion _verticalAlignmentHelperForSubRegion = new VerticalAlignmentHelperForSubRegion();


        private bool _creating_pdf_x_file;

        private bool _creating_pdf_a_file;

        private PDFXInfo _pdf_x_info = new PDFXInfo();

        private PDFAInfo _pdf_a_info = new PDFAInfo();

        private ShorthandExpanderCache _expanderCache = new ShorthandExpanderCache();


        private ShapingWrapper _shapingWrapper = new ShapingWrapper();

        private ibex4.stackers.LineStacker4 _line_stacker_MaxHeight000 = null;

        private ibex4.stackers.LineStacker4 _line_stacker_LineHeight000 = null;

        private ibex4.stackers.LineStacker4 _line_stacker_FontHeight000 = null;

        private Justifier _justifier = new Justifier();

        private ibex4.fonts.FontParser _fontParser = new ibex4.fonts.FontParser();

        private BidiTypeResolver _bidiTypeResolver = new BidiTypeResolver();

        private GenericMap _colorProfiles = new GenericMap();

        /// <summary>
        /// Maps a marker class name to the list of Occurrence records added by addMarkerOccurrence,
        /// in call order; getMarker reads it.
        /// </summary>
        private GenericMap _markers = new GenericMap();

        private bool _renderDeferredLines;

        private bool _disposing = false;

        private bool _inAdvance = false;

        private LogicalPage _currentPage;

        /// <summary>
        /// These three maps take an element id to its first logical page, its last logical page and
        /// the object number of its containing page sequence. saveId fills all three.
        /// </summary>
        private GenericMap _id_to_first_page_object_is_on = new GenericMap();

        private GenericMap _id_to_last_page_object_is_on = new GenericMap();

        private GenericMap _idToContainingPageSequenceObjectNumber = new GenericMap();

        /// <summary>
        /// Maps a page sequence object number to its number format string. Only the first format
        /// recorded for a sequence is kept.
        /// </summary>
        private GenericMap _pageSeqObjectIDToFormat = new GenericMap();

        private FontFactory _fontFactory = null;
        #region Constructors

        /// <summary>
        /// This should not be user-created
        /// </summary>
        public RenderingContext(ObjectNumberer on, DocumentBase doc, EncryptorBase enc, Catalog cat, Assembler assembler, FontFactory fontfact)
        {
            // The four maps and the creation time were already set by the field declarations and
            // are given fresh values here. doc must not be null, because its Settings are read
            // below. The factory, segment lists and line stackers are built last and receive this
            // context, after the numberer, encryptor, document, catalog and font factory fields
            // have been set.
            this._id_to_first_page_object_is_on = new GenericMap();
            this._id_to_last_page_object_is_on = new GenericMap();
            this._idToContainingPageSequenceObjectNumber = new GenericMap();
            this._pageSeqObjectIDToFormat = new GenericMap();
            this._creation_date_time = DateTime.Now;
            this.setObjectNumberer(on);
            this.setEncryptor(enc);
            this._assembler = assembler;
            this._document = doc;
            this.m_catalog = cat;
            this._fontFactory = fontfact;
            _settings = doc.Settings;

            _factory = new NewFactory(this);

            _segment_list_for_borders = new SegmentListWrapper(this);

            _segment_list_for_backgrounds = new SegmentListWrapper(this);

            _line_stacker_MaxHeight000 = new LineStacker4MaxHeight(this);

            _line_stacker_FontHeight000 = new LineStacker4FontHeight(this);

            _line_stacker_LineHeight000 = new LineStacker4LineHeight(this);

        }
        #endregion

        /// <summary>
        ///   pushes the current stream and associated offset on the stack and replaces the current stream
        ///   the data is NOT copied to a new buffer
        /// </summary>
        public RenderingContext pushStream(Stream new_stream)
        {
            // Saves the current stream and its byte offset, then makes new_stream current and
            // resets the offset to zero. From here on, getOffset reports positions relative to the
            // start of new_stream. Every push must be matched by a popStream; returning this
            // allows calls to be chained.
            _streamStack.Push(_current_stream);

            _offsetStack.Push(_current_offset);

            _current_stream = new_stream;

            _current_offset = 0;

            return this;
        }

        public void popStream()
        {
            // Restores the stream and offset saved by the latest pushStream. Bytes written to the
            // pushed stream are not added to the restored offset. Calling this with nothing pushed
            // makes Stack.Pop throw InvalidOperationException.
            _current_stream = (Stream)_streamStack.Pop();

            _current_offset = (long)_offsetStack.Pop();
        }

        public ObjectNumberer getObjectNumberer()
        {
            return _objectNumberer;
        }

        public virtual void setDestinationStream(Stream stream)
        {
            // Replaces the current stream without saving the old one and restarts offset counting
            // at zero. The saved-stream stacks are left as they were.
            _current_stream = stream;

            _current_offset = 0;
        }
        public void initialiseRenderer()
        {
            getDocument().initialiseRenderer();
        }

        public RenderingContext setDestination(Destination @file)
        {
            _destination = @file;

            return this;
        }

        public EncryptorBase setEncryptor(EncryptorBase encryptor)
        {
            _encryptor = encryptor;

            return _encryptor;
        }

        private void setObjectNumberer(ObjectNumberer numberer)
        {
            _objectNumberer = numberer;
        }

        /// <summary>
        ///   convenience method to send a string to the
        ///   output stream
        /// </summary>
        public RenderingContext write(StringBuilder buff)
        {
            // Every write overload writes to the current stream and adds exactly the number of
            // bytes written to _current_offset. Writing to _current_stream by any other route
            // would leave getOffset wrong. Strings are turned into bytes with ByteHelper.getBytes.
            byte[] toWrite = ByteHelper.getBytes(buff.ToString());

            _current_stream.Write(toWrite, 0, toWrite.Length);

            _current_offset += toWrite.Length;

            return this;
        }
        public RenderingContext write(int i)
        {
            // For numbers, ByteHelper.write returns the count of bytes it emitted, and that count
            // is what gets added to the offset.
            _current_offset += ByteHelper.write(_current_stream, i);

            return this;
        }
        public RenderingContext write(string str)
        {
            byte[] toWrite = ByteHelper.getBytes(str);
            _current_stream.Write(toWrite, 0, toWrite.Length);
            _current_offset += toWrite.Length;
            return this;
        }
        public RenderingContext write(byte[] b)
        {
            _current_stream.Write(b, 0, b.Length);
            _current_offset += b.Length;
            return this;
        }
        public RenderingContext write(long n)
        {
            _current_offset += ByteHelper.write(_current_stream, n);

            return this;
        }
        public RenderingContext write(float n)
        {
            _current_offset += ByteHelper.write(_current_stream, n);

            return this;
        }
        public RenderingContext write(float n, int decimals)
        {
            // The value is rounded before it is formatted: 1.23456 with 2 decimals becomes 1.23,
            // which is then written in whatever form ByteHelper.write gives for that float.
            n = (float)Math.Round(n, decimals);
            _current_offset += ByteHelper.write(_current_stream, n);

            return this;
        }

        public void space()
        {
            write(ColorIndependentCodes.SPACE_BYTES);
        }

        public void cr()
        {
            write(Bytes.CR);
        }
        public byte[] toArray()
        {
            // Only a MemoryStream can give its contents back. For any other current stream, an
            // empty array is returned rather than null.
            if (_current_stream is MemoryStream)
            {
                return ((MemoryStream)_current_stream).ToArray();
            }
            return new byte[0];
        }

        /// <summary>
        ///   the command to make it all work.
        /// </summary>
        public virtual void terminate()
        {
            // Renders the whole document through the document object, then flushes the current
            // stream so that buffered bytes reach it. The stream is not closed here.
            _document.render();

            _current_stream.Flush();
        }

        /// <summary>
        ///   take each byte and convert it to hex, padding with a leading zero if required.
        ///   combine all the hex into a single string and return it.
        /// </summary>
        public static string toUnicode(byte[] source)
        {
            // Each byte becomes two uppercase hex digits. Convert.ToString with base 16 drops the
            // leading zero, so one-digit results are padded. For example, the bytes 0x0A and 0xFF
            // give "0AFF", and an empty array gives an empty string.
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < source.Length; i++)
            {
                string next_byte = System.Convert.ToString(source[i], 16);

                if (next_byte.Length < 2)
                {
                    sb.Append("0");
                }
                sb.Append(next_byte.ToUpper());
            }

            return sb.ToString();
        }

        public void writePotentiallyEncryptedString(PDFObject obj, StringBuilder buff)
        {
            writePotentiallyEncryptedString(obj, buff.ToString());
        }

        /// <summary>
        ///   if there is an encryptor, we want to encrypt the stream and write it out
        ///   as a hex-String.
        ///
        ///   >> REMEMBER TO CHANGE ANY LENGTH VALUE IN THE SAME ENTRY IN THE RESULTING PDF FILE!
        /// </summary>
        public void writePotentiallyEncryptedString(PDFObject obj, string str)
        {
            // With an encryptor, the bytes of str are encrypted for obj and written as a hex
            // string in angle brackets, because encrypted bytes can take any value; the written
            // length then differs from str. Without an encryptor, the bytes are written as they
            // are between round brackets. The offset is counted in both cases.
            byte[] toWrite = ByteHelper.getBytes(str);

            if (_encryptor != null)
            {
                toWrite = _encryptor.encryptStream(obj, toWrite);
                write(Bytes.OPEN_ANGLE);
                write(toUnicode(toWrite));
                write(Bytes.CLOSE_ANGLE);
            }
            else
            {
                write(Bytes.OPEN_ROUND);
                _current_stream.Write(toWrite, 0, toWrite.Length);
                _current_offset += toWrite.Length;
                write(Bytes.CLOSE_ROUND);
            }
        }

        public DocumentBase getDocument()
        {
            return _document;
        }

        public int getNext()
        {
            return _objectNumberer.getNext();
        }

        public Catalog getCatalog()
        {
            return m_catalog;
        }
        public void setCatalog(Catalog value)
        {
            m_catalog = value;
        }

        public EncryptorBase getEncryptor()
        {
            return _encryptor;
        }

        /// <summary>
        ///   if there is an encryptor, we want to encrypt the stream and write it out
        ///   as an "ascii string". Always write without brackets or angle-brackets.
        ///
        ///   >> REMEMBER TO CHANGE ANY LENGTH VALUE IN THE SAME ENTRY IN THE RESULTING PDF FILE!
        /// </summary>
        public void writeStreamPotentiallyEncrypted(PDFObject obj, byte[] bytes)
        {
            // Once encrypted, the bytes written may differ in length from the input. Any Length
            // entry for the stream must therefore match what is written here, not the input.
            if (_encryptor != null)
            {
                bytes = _encryptor.encryptStream(obj, bytes);
            }
            _current_stream.Write(bytes, 0, bytes.Length);

            _current_offset += bytes.Length;
        }
        public void startStream()
        {
            write("stream\n");
        }
        public void endStream()
        {
            write("\nendstream\n");
        }
        public void openObject(int number)
        {
            openObject(number, 0);
        }
        public void openObject(int number, int generation)
        {
            // Writes the header of an indirect object: number 12 with generation 0 gives "12 0
            // obj" and a newline, and generation 3 gives "12 3 obj". closeObject writes the
            // matching "endobj".
            StringBuilder b = new StringBuilder();
            b.Append(number);

            if (generation == 0)
            {
                b.Append(" 0 obj\n");
            }
            else
            {
                b.Append(" ").Append(generation).Append(" obj\n");
            }
            write(b);
        }
        public void closeObject()
        {
            write("endobj\n");
        }

        public void startMap()
        {
            write(Bytes.MAP);
        }
        public void endMap()
        {
            write(Bytes.END_MAP);
        }

        public void openSquare()
        {
            write(Bytes.OPEN_SQ);
        }
        public void closeSquare()
        {
            write(Bytes.CLOSE_SQ);
        }

        public Assembler getAssembler()
        {
            return _assembler;
        }

        public long getOffset()
        {
            return _current_offset;
        }

        public List<LogicalImage> getImage(string url, ObjectWithAttributes containing_fo, int dpi, GenericMap raw_attributes)
        {
            // A null url returns null and loads nothing.
            if (url == null) { return null; }

            // The page to take from a multi-page image defaults to 1. An ibex:page attribute
            // overrides it; a value that fails to parse only logs a warning and leaves the page at
            // 1.
            int page_number_of_image = 1;

            if (raw_attributes != null && raw_attributes.Contains("ibex:page"))
            {
                try
                {
                    page_number_of_image = IntHelper.intFromString((string)raw_attributes["ibex:page"]);
                }
                catch (Exception)
                {
                    Logger.getLogger().warning("exception getting page number from ibex:page=\"" + raw_attributes["ibex:page"] + "\"");
                }
            }

            // The cache key is the url plus "-page-" plus the page number, so page 2 of "a.tif" is
            // cached as "a.tif-page-2" and each page of one file is cached separately. The dpi is
            // passed along with the key to the document's lookup.
            StringBuilder logical_name = new StringBuilder(url);

            logical_name.Append("-page-").Append(page_number_of_image);

            LogicalImage prior = _document.getImage(logical_name.ToString(), dpi);

            // On a cache hit, only the image stored under the main name is returned, in a
            // one-element list.
            if (prior != null)
            {
                List<LogicalImage> retval1 = new List<LogicalImage>();

                retval1.Add(prior);

                return retval1;
            }

            // On a cache miss, the loader may return several images. The first is the main image
            // and takes the cache name, so a later call with the same url, page and dpi finds it.
            ImageLoader loader = new ImageLoader(100, dpi, raw_attributes);

            List<LogicalImage> retval = null;

            retval = loader.load(this, containing_fo, url, page_number_of_image);

            if (retval != null)
            {
                if (retval.Count > 0)
                {
                    LogicalImage li = retval[0];

                    li.setLogicalName(logical_name.ToString());
                    
                    li.setFileName(logical_name.ToString());

                    // Interpolation is switched off only when ibex:anti-alias is exactly "false";
                    // any other value leaves the loader's setting.
                    if (raw_attributes != null && raw_attributes.Contains("ibex:anti-alias"))
                    {
                        string aa = (string)raw_attributes.getString("ibex:anti-alias");

                        if ("false".Equals(aa))
                        {
                            li.setInterpolate(false);
                        }
                    }


                    // Every image after the first gets the name with "-smask" appended. All of the
                    // images, the first included, are added to the document's image store.
                    bool first = true;

                    foreach (LogicalImage current in retval)
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            current.setLogicalName(logical_name.ToString() + "-smask");
                            current.setFileName(logical_name.ToString() + "-smask");
                        }
                        _document.addLogicalImage(current, dpi);
                    }
                }
            }

            return retval;
        }

        public LogicalImage getImage(ObjectWithAttributes containing_fo, string url, string svg, int dpi)
        {
            // The SVG text is loaded from the string, and the result is named by url alone, with
            // no page suffix. No cached copy is looked up first, but the result is added to the
            // document's store under that name.
            ImageLoader loader = new ImageLoader(100, dpi, null);

            LogicalImage retval = loader.loadSVGFromString(this, containing_fo, url, svg);

            if (retval != null)
            {
                retval.setLogicalName(url);
                
                retval.setFileName(url);

                _document.addLogicalImage(retval, dpi);
            }
            return retval;
        }

        public eDocumentColorSpace getDocumentColorSpace()
        {
            // When there is no document, the colour space defaults to RGB.
            if (_document == null)
            {
                return eDocumentColorSpace.RGB;
            }
            return _document.getDocumentColorSpace();
        }

        public FontFactory getFontFactory()
        {
            return _fontFactory;
        }
        private void setFontFactory(FontFactory ff)
        {
            _fontFactory = ff;
        }

        public void saveId(string id, int logicalPageNumber, long objectNumberOfContainingPageSequence )
        {
            // The first call for an id fixes its first page and its page sequence; every later
            // call only moves the last page. For calls with pages 3, 4 and 6, the first page stays
            // 3 and the last page becomes 6.
            if( !_id_to_first_page_object_is_on.ContainsKey(id) )
            {
                _id_to_first_page_object_is_on[id] = logicalPageNumber;

                _id_to_last_page_object_is_on[id] = logicalPageNumber;

                _idToContainingPageSequenceObjectNumber[ id ] = objectNumberOfContainingPageSequence;

                return;
            }

            _id_to_last_page_object_is_on[id] = logicalPageNumber;
        }

        public void recordNumberFormatForPageSequence(long pageSequenceObjectID, string format)
        {
            // The first format recorded for a page sequence wins; later calls for the same
            // sequence are ignored.
            if(_pageSeqObjectIDToFormat.containsKeyLong( pageSequenceObjectID ))
            {
                return;
            }
            _pageSeqObjectIDToFormat.setLongString(pageSequenceObjectID, format);
        }

        /// <summary>
        ///  get the number-to-string format for a particular id.<p/>
        /// Formats: 1, i, I(?), R(?), r(?), A, a <p/>
        /// (set in RSFOPageSequence)
        /// </summary>
        public string getNumberFormatForPageSequence(string wordid)
        {
            // Goes from the id to the page sequence that saveId recorded for it, then to that
            // sequence's format. An id that was never saved gives null.
            string retval = null;

            if( _idToContainingPageSequenceObjectNumber.ContainsKey(wordid) )
            {
                long
                pageSequenceObjectID = _idToContainingPageSequenceObjectNumber.getLong(wordid);

                retval = _pageSeqObjectIDToFormat.getStringWithLong(pageSequenceObjectID);
            }

            return retval;
        }

        public string getNumberFormatForPageSequence(long page_sequence_ono)
        {
            // A page sequence with no recorded format gives "1".
            string retval = "1";

            if (_pageSeqObjectIDToFormat.ContainsKey(page_sequence_ono))
            {
                retval = _pageSeqObjectIDToFormat.getStringWithLong(page_sequence_ono);
            }

            return retval;
        }

        /// <summary>
        /// return the page number on which we first encounterted the id
        /// </summary>
        public int getFirstPageNumberForId(string refid)
        {
            // An unknown id logs a warning and gives 0, so a citation of that id shows 0.
            if( _id_to_first_page_object_is_on.ContainsKey(refid) )
            {
                return IntHelper.intFromObject(_id_to_first_page_object_is_on[refid]);
            }
            Logger.getLogger().warning("Cannot find a page number for page-number-citation with ref-id = \"" + refid + "\"");
            return 0;
        }

        /// <summary>
        /// return the page number on which we last encounterted the id
        /// </summary>
        public int getLastPageNumberForId(string refid)
        {
            // An unknown id logs a warning and gives 0, as in getFirstPageNumberForId.
            if( _id_to_last_page_object_is_on.ContainsKey(refid) )
            {
                return IntHelper.intFromObject(_id_to_last_page_object_is_on[refid]);
            }
            Logger.getLogger().warning("Cannot find a page number for page-number-citation-last with ref-id = \"" + refid + "\"");
            return 0;
        }

        public bool getRenderDeferredLines()
        {
            return _renderDeferredLines;
        }

        public bool getDisposing()
        {
            return _disposing;
        }
        public bool getInAdvanceCall()
        {
            return _inAdvance;
        }
        public RenderingContext setInAdvanceCall(bool val)
        {
            _inAdvance = val;

            return this;
        }
        public void setDisposing(bool value)
        {
            _disposing = value;
        }
        public void setRenderDeferredLines(bool b) { _renderDeferredLines = b; }

        /// <summary>
        /// This is NOT THREAD SAFE
        /// Does not need to be, because we should only ever
        /// be doing things sequentially for this stuff.
        /// </summary>
        public SegmentListWrapper getBlockToHoldBordersCleared()
        {
            // The same instance comes back on every call, emptied first, so anything a previous
            // caller left in it is lost. A caller must be finished with it before anyone calls
            // again.
            _segment_list_for_borders.clear();

            return _segment_list_for_borders;
        }

        public SegmentListWrapper getBlockToHoldBackgroundsCleared()
        {
            // Works like getBlockToHoldBordersCleared, with its own separate instance, so borders
            // and backgrounds can be held at the same time.
            _segment_list_for_backgrounds.clear();

            return _segment_list_for_backgrounds;
        }

        /// <summary>
        /// see getBlockToHoldBordersCleared();
        /// </summary>
        public GenericList getImageListCleared()
        {
            _imageList.clear();

            return _imageList;
        }

        public void setCurrentPage(LogicalPage p)
        {
            _currentPage = p;
        }

        /// <summary>
        /// public method to get the logical page. Abstracts from physical pages
        /// which should never be created.
        /// </summary>
        public LogicalPage getLogicalPage()
        {
            return _currentPage;
        }
        public int getPageNumberLogical()
        {
            return _currentPage.getPageNumberLogical();
        }
        public bool getLogicalPageNumberIsOdd()
        {
            // Page 3 gives true and page 4 gives false. A current page must have been set through
            // setCurrentPage.
            bool retval = (_currentPage.getPageNumberLogical() % 2 == 1);

            return retval;
        }
        public int getPageNumberPhysical() { return _currentPage.getPageNumberPhysical(); }
        public void writePage(LogicalPage page)
        {
            // Hands the page to the destination set by setDestination.
            _destination.addLogicalPage(page);
        }
        public virtual void disposePage(LogicalPage page)
        {
            page.Dispose();
        }

        private FOMarker getFirstStartingWithinPage(int current_page_no, GenericList markers_on_prior_pages, GenericList markers_on_this_page)
        {
            // First looks on this page for the first occurrence whose part is all or head, that
            // is, whose container starts here. Failing that, it takes the first occurrence on this
            // page, and failing that, the last occurrence from other pages. current_page_no is not
            // read.
            foreach (Occurrence occurrence in markers_on_this_page)
            {
                if (ePart.all == occurrence.part || ePart.head == occurrence.part)
                {
                    return occurrence.marker;
                }
            }

            if (GenericList.empty(markers_on_this_page) == false)
            {
                Occurrence last = (Occurrence)markers_on_this_page.first();

                return last.marker;
            }

            if (GenericList.empty(markers_on_prior_pages) == false)
            {
                Occurrence last = (Occurrence)markers_on_prior_pages.last();

                return last.marker;
            }
            return null;
        }

        private FOMarker getFirstIncludingCarryover(int current_page_no, GenericList markers_on_prior_pages, GenericList markers_on_this_page)
        {
            // Takes the first occurrence on this page whatever its part; otherwise, the last
            // occurrence from other pages.
            if (GenericList.empty(markers_on_this_page) == false)
            {
                Occurrence last = (Occurrence)markers_on_this_page.first();

                return last.marker;
            }

            if (GenericList.empty(markers_on_prior_pages) == false)
            {
                Occurrence last = (Occurrence)markers_on_prior_pages.last();

                return last.marker;
            }

            return null;
        }

        private FOMarker getLastStartingWithinPage(int current_page_no, GenericList markers_on_prior_pages, GenericList markers_on_this_page)
        {
            // Walks this page's occurrences from the end, looking for one whose part is all or
            // head. Otherwise it takes the last occurrence on this page, and otherwise the last
            // one from other pages.
            foreach (Occurrence occurrence in markers_on_this_page.reversed())
            {
                if (ePart.all == occurrence.part || ePart.head == occurrence.part)
                {
                    return occurrence.marker;
                }
            }

            if (GenericList.empty(markers_on_this_page) == false)
            {
                Occurrence last = (Occurrence)markers_on_this_page.last();

                return last.marker;
            }

            if (GenericList.empty(markers_on_prior_pages) == false)
            {
                Occurrence last = (Occurrence)markers_on_prior_pages.last();

                return last.marker;
            }
            return null;
        }

        private FOMarker getLastEndingWithinPage(int current_page_no, GenericList markers_on_prior_pages, GenericList markers_on_this_page)
        {
            // Works like getLastStartingWithinPage but looks for part all or tail, that is, a
            // container that ends on this page.
            foreach (Occurrence occurrence in markers_on_this_page.reversed())
            {
                if (ePart.all == occurrence.part || ePart.tail == occurrence.part)
                {
                    return occurrence.marker;
                }
            }

            if (GenericList.empty(markers_on_this_page) == false)
            {
                Occurrence last = (Occurrence)markers_on_this_page.last();

                return last.marker;
            }

            if (GenericList.empty(markers_on_prior_pages) == false)
            {
                Occurrence last = (Occurrence)markers_on_prior_pages.last();

                return last.marker;
            }

            return null;
        }

        /// <summary>
        /// The position is based upon the position of the marker wrt the current page, so if there is no marker on the current page,
        /// or if the maker does not start/end on the current page then the marker on a prior page becomes relevant.
        ///  position="first-starting-within-page”
        ///      Will retrieve the content of the first fo:marker in order of FO-tree that has the given class, and that is placed on the current page.
        ///      If no fo:marker with the given class is found on the current page, then the fo:marker in document order that is placed on a preceding page is retrieved.
        ///      "first-including-carryover”
        ///      Will retrieve the content of the first fo:marker in order of FO-tree that has the given class, and that is placed on or before the current page.
        /// position="last-starting-within-page”
        ///      Will retrieve the content of the last fo:marker in order of FO-tree that has the given class, and that is placed on the current page.
        ///      If no fo:marker with the given class is found on the current page, then the fo:marker in document order that is placed on a preceding page is retrieved.
        /// position="last-ending-within-page”
        ///      Will retrieve the content of the last fo:marker in order of FO-tree that has the given class, that has the value "start" or "start-and-end" for
        ///      attribute marker-class-name, and that is placed on the current page. If no fo:marker with the given class is found on the current page, then the
        ///      fo:marker in document order that has the value "start" or "start-and-end" for attribute marker-class-name, and that is placed on a preceding page is retrieved.
        ///
        /// </summary>
        public FOMarker getMarker(string id, string position, int current_page_no, string boundary, long page_sequence_object_number)
        {
            // id is the marker class name, the key that addMarkerOccurrence uses. With no markers
            // at all, or none of this class, the result is null.
            if (GenericMap.empty(_markers))
            {
                return null;
            }
            GenericList markers = (GenericList)_markers[id];

            if (GenericList.empty(markers))
            {
                return null;
            }

            FOMarker retval = null;

            // Any boundary other than page-sequence, page or document is logged and then treated
            // as page.
            if (("page-sequence".Equals(boundary) == false)
                && ("page".Equals(boundary) == false)
                && ("document".Equals(boundary) == false))
            {
                Logger.getLogger().warning("unknown value [" + boundary + "] for retrieve-boundary, using page");
                boundary = "page";
            }

            /*
             * split the list into this page list and the prior pages list.
             */

            GenericList markers_on_this_page = new GenericList();

            GenericList markers_on_prior_pages = new GenericList();

            // Only placed markers count. A marker on current_page_no goes into the this-page list.
            // The rest go into the other-pages list as follows: with document, all of them; with
            // page, only those whose getIsOnPage is true for the current page; with page-sequence,
            // only those in the same page sequence object. Both lists keep the order of the
            // occurrence list.
            foreach (Occurrence o in markers)
            {
                if (o.marker.getHasBeenPlaced())
                {
                    if (o.page_number == current_page_no)
                    {
                        markers_on_this_page.push_back(o);
                    }
                    else if ("document".Equals(boundary))
                    {
                        markers_on_prior_pages.push_back(o);
                    }
                    else if ("page".Equals(boundary)
                        && o.marker.getIsOnPage(current_page_no))
                    {
                        markers_on_prior_pages.push_back(o);
                    }
                    else if ("page-sequence".Equals(boundary)
                        && (page_sequence_object_number == o.marker.getContainingPageSequenceObjectNumber()))
                    {
                        markers_on_prior_pages.push_back(o);
                    }
                    /// else it is boundary="page" but it has not yet been placed in this sequence.
                }
            }

            // A position that matches none of the four names leaves retval null.
            if ("first-starting-within-page".Equals(position))
            {
                retval = getFirstStartingWithinPage(current_page_no, markers_on_prior_pages, markers_on_this_page);
            }
            else if ("first-including-carryover".Equals(position))
            {
                retval = getFirstIncludingCarryover(current_page_no, markers_on_prior_pages, markers_on_this_page);
            }
            else if ("last-ending-within-page".Equals(position))
            {
                retval = getLastEndingWithinPage(current_page_no, markers_on_prior_pages, markers_on_this_page);
            }
            else if ("last-starting-within-page".Equals(position))
            {
                retval = getLastStartingWithinPage(current_page_no, markers_on_prior_pages, markers_on_this_page);
            }

            if (retval != null)
            {
                return retval;
            }

            return null;
        }

        public void addColorProfile(string name, FOColorProfile profile)
        {
            // A null or empty name, or a null profile, is ignored. Adding a name twice keeps the
            // latest profile.
            if (name == null || name.Length == 0 || profile == null)
            {
                return;
            }
            _colorProfiles[name] = profile;
        }

        public Destination getDestination()
        {
            return _destination;
        }

        public ShortHandPropertyExpander getExpander(int id)
        {
            return _expanderCache.get(id);
        }

        public BidiTypeResolver getBidiTypeResolver()
        {
            return _bidiTypeResolver;
        }


        public FontParser getFontParser()
        {
            return _fontParser;
        }

        public Justifier getJustifier()
        {
            return _justifier;
        }

        public LineStacker4 getLineStacker4MaxHeight000()
        {
            return _line_stacker_MaxHeight000;
        }

        public LineStacker4 getLineStacker4FontHeight000()
        {
            return _line_stacker_FontHeight000;
        }

        public LineStacker4 getLineStacker4LineHeight000()
        {
            return _line_stacker_LineHeight000;
        }

        public ShapingWrapper getShapingWrapper()
        {
            return _shapingWrapper;
        }

        /// <summary> return the fallback font,
        /// </summary>
        public short getFallbackFontHandle()
        {
            // Computed on first use and then cached. A throwaway FOBlock is given four properties
            // built by the factory with the values helvetica, 12pt, normal and normal, and the
            // handle of its font becomes the fallback. Because handles start at 1, a cached value
            // is never mistaken for the unset zero.
            if (_fallback_font_handle == 0)
            {
                FontFactory ff = getDocument().getFontFactory();

                ObjectWithAttributes block = new FOBlock(this);

                block.addProperty(64, _factory.make(64, "helvetica", (int)PrecisionLevels.NOT_FROM_SHORTHAND));

                block.addProperty(66, _factory.make(66, "12pt", (int)PrecisionLevels.NOT_FROM_SHORTHAND));

                block.addProperty(71, _factory.make(71, "normal", (int)PrecisionLevels.NOT_FROM_SHORTHAND));

                block.addProperty(69, _factory.make(69, "normal", (int)PrecisionLevels.NOT_FROM_SHORTHAND));

                _fallback_font_handle = getFontHandle(block);
            }

            return _fallback_font_handle;
        }

        public PDFSignatureField getDigitalSignatureField()
        {
            // Built once, with a font that the document's font factory chooses for a block
            // carrying the same four property values as the fallback font. The field gets an
            // object number if it has none yet, and later calls return the same field.
            if (_sig == null)
            {
                FontFactory ff = getDocument().getFontFactory();

                ObjectWithAttributes block = new FOBlock(this);

                block.addProperty(64, _factory.make(64, "helvetica", (int)PrecisionLevels.NOT_FROM_SHORTHAND));

                block.addProperty(66, _factory.make(66, "12pt", (int)PrecisionLevels.NOT_FROM_SHORTHAND));

                block.addProperty(71, _factory.make(71, "normal", (int)PrecisionLevels.NOT_FROM_SHORTHAND));

                block.addProperty(69, _factory.make(69, "normal", (int)PrecisionLevels.NOT_FROM_SHORTHAND));

                ILogicalFont font = ff.getFont(block, -1);

                _sig = new PDFSignatureField(this, font);

                _sig.setNumberIfZero(this);
            }
            return _sig;
        }

        public bool getCreatingPDFXFile() { return _creating_pdf_x_file; }
        public void setCreatingPDFXFile(bool arg) { _creating_pdf_x_file = arg; }

        public bool getCreatingPDFAFile() { return _creating_pdf_a_file; }
        public void setCreatingPDFAFile(bool arg) { _creating_pdf_a_file = arg; }

        public PDFXInfo getPDFXInfo() { return _pdf_x_info; }

        public PDFAInfo getPDFAInfo() { return _pdf_a_info; }

        public VerticalAlignmentHelperForFOBlock getVerticalAlignmentHelper(FOBlock item)
        {
            // The argument only selects the overload; each overload returns its one shared helper.
            return _verticalAlignmentHelperForFOBlock;
        }

        public VerticalAlignmentHelperForBlockWithBlockLevelChildren getVerticalAlignmentHelper(BlockWithBlockLevelChildren item)
        {
            return _verticalAlignmentHelperForBlockWithBlockLevelChildren;
        }
        public VerticalAlignmentHelperForSubRegion getVerticalAlignmentHelper(SubRegion item)
        {
            return _verticalAlignmentHelperForSubRegion;
        }


        public InlineSpaceResolver2 getInlineSpaceResolver2()
        {
            return _inlineSpaceResolver2;
        }
        public GenericList getWordList()
        {
            return _wordList;
        }
        public GenericList getWrapperList()
        {
            return _wrapperList;
        }


        public GenericList getIndexEntriesForIndexKey(string key)
        {
            // Asking for a key creates and stores an empty list for it, so even a plain read adds
            // the key to the index.
            GenericList retval = (GenericList)_index.getObject(key);

            if (retval == null)
            {
                retval = new GenericList();

                _index.Add(key, retval);
            }

            return retval;
        }

        public NamedExtendedGraphicsState createNewGState(int alphaValue, bool stroking)
        {
            // Without a catalog, no graphics state can be made, and null is returned.
            if (m_catalog != null)
            {
                return m_catalog.createNewGState(this, alphaValue, stroking);
            }
            return null;
        }


        public void setRunParameter(string paramName, string value)
        {
            _runParameters.Add(paramName, value);
        }
        public string getRunParameter(string paramName)
        {
            return (string)_runParameters.getObject(paramName);
        }

        public void writeUnwrittenObjects()
        {
            // Acts only when the document is an FODocument_Implementation that has a renderer; it
            // then calls writeUnwrittenObjects(false) on that renderer. Otherwise nothing happens.
            if (_document is FODocument_Implementation)
            {
                FODocument_Implementation impl = (FODocument_Implementation)_document;

                Renderer r = impl.getRenderer();

                if (r != null)
                {
                    r.writeUnwrittenObjects(false);
                }
            }
        }

        public void setWebProxy(IWebProxy proxy)
        {
            _proxy = proxy;
        }
        public IWebProxy getWebProxy()
        {
            return _proxy;
        }


        public void addCredentials(string url, string username, string password, string domain)
        {
            // An empty or null url is refused with a warning. The credentials map is created on
            // first use.
            if (StringHelper.empty(url))
            {
                Logger.getLogger().warning("cannot add credentials for empty or null url");
                return;
            }
            Credentials c = new Credentials();

            c.userName = username;
            c.password = password;
            c.domain = domain;

            if (_credentials == null)
            {
                _credentials = new GenericMap();
            }
            _credentials.Add(url, c);
        }

        public Credentials getCredentials(string url)
        {
            if (_credentials == null || url == null)
            {
                return null;
            }
            foreach (DictionaryEntry de in _credentials)
            {
                string spec = (string)de.Key;

                if (spec != null && url.StartsWith(spec))
                {
                    return (Credentials)de.Value;
                }
            }
            return null;
        }

        public void writePotentiallyEncryptedStringAsUnicode(PDFObject obj, StringBuilder str)
        {
            writePotentiallyEncryptedStringAsUnicode(obj, str.ToString());
        }
        public void writePotentiallyEncryptedStringAsUnicode(PDFObject obj, string str)
        {
            // The text is encoded as big-endian UTF-16 and prefixed with the bytes FE FF, the
            // byte-order mark that PDF uses for Unicode text strings. For "A", the bytes 00 41
            // become FE FF 00 41, and without an encryptor "<FEFF0041>" is written. The mark is
            // added before encryption, and the output is always hex in angle brackets.
            byte[] toWrite = ByteHelper.getBytesBigEndianUnicode(str);

            byte[] MARKER_OF_2 = new byte[toWrite.Length + 2];

            Array.Copy(toWrite, 0, MARKER_OF_2, 2, toWrite.Length);

            MARKER_OF_2[0] = (byte)0xFE;

            MARKER_OF_2[1] = (byte)0xFF;

            toWrite = MARKER_OF_2;

            if (_encryptor != null)
            {
                toWrite = _encryptor.encryptStream(obj, toWrite);
            }

            write(Bytes.OPEN_ANGLE);

            write(toUnicode(toWrite));

            write(Bytes.CLOSE_ANGLE);
        }

        public NewFactory getFactory()
        {
            return _factory;
        }

        public IntermediateFormat getIntermediateFormat()
        {
            return _inter;
        }

        /// <summary>
        /// layout master set, declarations and page sequences
        /// </summary>
        public void setLayoutMasterSet(FOLayoutMasterSet lms) { _layoutMasterSet = lms; }
        public FOLayoutMasterSet getLayoutMasterSet() { return _layoutMasterSet; }

        public void setDeclarations(Declarations lms) { _declarations = lms; }
        public Declarations getDeclarations() { return _declarations; }
        public void setJavascriptNode(JavascriptNode lms) { _js = lms; }
        public JavascriptNode getJavascriptNode() { return _js; }

        public void setPropertiesNode(PropertiesNode lms) { _propertiesNode = lms; }
        public PropertiesNode getPropertiesNode() { return _propertiesNode; }

        public void setSecurityNode(SecurityNode lms) { _securityNode = lms; }
        public SecurityNode getSecurityNode() { return _securityNode; }

        public void setViewerPreferencesNode(ViewerPreferencesNode lms) { _viewerPreferencesNode = lms; }
        public ViewerPreferencesNode getViewerPreferencesNode() { return _viewerPreferencesNode; }

        public void setPDFXNode(PDFXNode lms) { _pdfxNode = lms; }
        public PDFXNode getPDFXNode() { return _pdfxNode; }


        public void setPDFANode(PDFANode lms) { _pdfaNode = lms; }
        public PDFANode getPDFANode() { return _pdfaNode; }

        public void setBookmarkTree(FOBookmarkTree lms) { _bookmarkTree = lms; }
        public FOBookmarkTree getBookmarkTree() { return _bookmarkTree; }

        public void setCurrentPageSequenceHeader(IntermediateFormatHeader h)
        {
            _currentPageSequenceHeader = h;
        }
        public IntermediateFormatHeader getCurrentPageSequenceHeader()
        {
            return _currentPageSequenceHeader;
        }

        /// <summary>
        /// test if there are any footnotes in the queue.
        /// </summary>
        public bool anyPendingFootnotesOnAnyRegion()
        {
            // Returns true as soon as any flow routing has a non-empty footnote list. Lists that
            // getPendingFootnotes created empty do not count.
            if (_pendingFootnotesMap == null)
            {
                return false;
            }

            foreach (DictionaryEntry de in _pendingFootnotesMap)
            {
                GenericList value = (GenericList)de.Value;

                if (GenericList.empty(value) == false)
                {
                    return true;
                }
            }
            return false;
        }
        public GenericList getPendingFootnotes(FlowRouting fr)
        {
            // Creates and stores an empty list the first time a flow routing asks, so callers can
            // append to the returned list directly and the additions stay in the map.
            GenericList retval = (GenericList)_pendingFootnotesMap.getObject(fr);

            if (retval == null)
            {
                retval = new GenericList();
                _pendingFootnotesMap.setObject(fr, retval);
            }

            return retval;
        }

        public FlowRouting getCurrentFlowRouting()
        {
            return _currentFlowRouting;
        }
        public void setCurrentFlowRouting(FlowRouting fr)
        {
            _currentFlowRouting = fr;
        }
        /// <summary> put a block aside to allow the positively- and negatively-positioned
        /// context to run in a coordinated manner. See FOBlock.moveFrom/ToSpec()
        /// </summary>
        public GenericList getPendingBlocks(FlowRouting fr)
        {
            // Creates and stores an empty list on first request for a flow routing, as
            // getPendingFootnotes does, but in a separate map.
            GenericList retval = (GenericList)_pendingBlockMap.getObject(fr);

            if( retval == null )
            {
                retval = new GenericList();
                _pendingBlockMap.setObject(fr, retval);
            }
            return retval;
        }

        public void setCurrentPageSequence(FOPageSequence ps)
        {
            _currentPageSequence = ps;
        }
        public FOPageSequence getCurrentPageSequence()
        {
            return _currentPageSequence;
        }

        public int getElementCount()
        {
            return _elementCount;
        }
        public void incrementElementCount()
        {
            _elementCount++;
        }


        public void addNamespaceMappings(GenericMap attrs)
        {
            // Only attributes whose name starts with XMLConstants.XMLNS are used. The rest of the
            // name is the prefix, and the attribute value is the namespace it maps to. A null map
            // is ignored.
            if (attrs != null)
            {
                foreach (DictionaryEntry de in attrs)
                {
                    string name = (string)de.Key;

                    if (name != null && name.StartsWith(XMLConstants.XMLNS))
                    {
                        name = name.Substring(XMLConstants.XMLNS.Length);

                        string value = (string)de.Value;

                        addNamespaceMapping(name, value);
                    }
                }
            }
        }

        public void addNamespaceMapping(string ns, string value)
        {
            // Records the prefix-to-namespace mapping. A prefix mapped to the FO or Ibex namespace
            // is also added to the set that prefixIsFO or prefixIsIbex checks. Null arguments are
            // ignored.
            if (ns == null || value == null)
            {
                return;
            }
            _namespace_mappings.setString(ns, value);

            if (Namespaces.FO.Equals(value))
            {
                _foNamespacePrefixes.setObject(ns, value);
            }
            else if (Namespaces.IBEX.Equals(value))
            {
                _ibexNamespacePrefixes.setObject(ns, value);
            }
        }

        public bool prefixIsFO(string prefix)
        {
            return _foNamespacePrefixes.ContainsKey(prefix);
        }

        public bool prefixIsIbex(string prefix)
        {
            return _ibexNamespacePrefixes.ContainsKey(prefix);
        }

        public void setJavascriptCodeBlock(JavascriptCodeBlock code)
        {
            _javascriptCodeBlock = code;
        }
        public JavascriptCodeBlock getJavascriptCodeBlock()
        {
            return _javascriptCodeBlock;
        }
        public AbstractFlowOrStaticContent getCurrentFlowOrStaticContent()
        {
            Assembler assembler = getAssembler();

            // Returns null while the assembler is forcing a blank page, and also when there is no
            // current flow routing, flow reader or flow.
            if (assembler.getForcingBlankPage())
            {
                return null;
            }
            FlowRouting fr = assembler.getCurrentFlowRouting();

            if (fr != null)
            {
                MultiFlowReader flow_reader = fr.getMultiFlowReader();

                if (flow_reader != null)
                {
                    AbstractFlowOrStaticContent retval = flow_reader.getFlow();

                    if (retval != null)
                    {
                        return retval;
                    }
                }
            }

            return null;
        }

        public bool getFloatsUsed()
        {
            return _floatsUsed;
        }
        public void setFloatsUsed(bool used)
        {
            _floatsUsed = used;
        }

        public int getNextFootnoteSequence()
        {
            // Returns the current value and then increments it, so the first calls give 101, 102
            // and 103. A value at Int32.MaxValue is reset to 0 before it is returned.
            if (_footnoteNumberSequence >= Int32.MaxValue)
            {
                _footnoteNumberSequence = 0;
            }

            return _footnoteNumberSequence++;
        }

        public IbexSettings Settings
        {
            get { return _settings; }
        }

        public void setSettings(IbexSettings settings) { _settings = settings; }

        public int getMinFormattingDepth()
        {
            // Always returns 0.
            return 0;
        }

        public void addBadImagePath(string path)
        {
            if (path != null)
            {
                // A null path is ignored. The path is stored as both key and value, so
                // getIsKnownBadImagePath is a plain membership test.
                _badImagePaths.Add(path, path);
            }
        }

        public bool getIsKnownBadImagePath(string path)
        {
            return _badImagePaths.Contains(path);
        }

        public MultiFlowReader getCurrentMultiFlowReader()
        {
            // Unlike getCurrentFlowOrStaticContent, this does no null checks: the assembler must
            // have a current flow routing.
            Assembler assembler = getAssembler();

            FlowRouting fr = assembler.getCurrentFlowRouting();

            MultiFlowReader mfr = fr.getMultiFlowReader();

            return mfr;
        }

        public GenericList getTableFragmentsForTableId(int table_id)
        {
            if (_fragmentsByTableId == null)
            {
                return null;
            }

            return (GenericList)_fragmentsByTableId.getObject(table_id);
        }
        public void addTableFragment(int table_id, TableFragment fragment)
        {
            // Creates the map and the per-table list on demand and appends to the list, so a
            // table's fragments come back in the order they were added.
            if (_fragmentsByTableId == null)
            {
                _fragmentsByTableId = new GenericMap();
            }
            GenericList list = (GenericList)_fragmentsByTableId.getObject(table_id);

            if (list == null)
            {
                list = new GenericList();

                _fragmentsByTableId.setObject(table_id, list);
            }
            list.push_back(fragment);
        }

        public bool getAnyPendingBeforeFloatsOnAnyRegion()
        {
            // Returns true as soon as any flow routing has a non-empty before-float list; empty
            // lists do not count.
            if (_pending_before_floats_map == null)
            {
                return false;
            }

            foreach (DictionaryEntry de in _pending_before_floats_map)
            {
                GenericList value = (GenericList)de.Value;

                if (GenericList.empty(value) == false)
                {
                    return true;
                }
            }
            return false;
        }
        public GenericList getPendingBeforeFloats(FlowRouting fr)
        {
            // Creates and stores an empty list on the first request for a flow routing, so
            // additions to the returned list are kept.
            GenericList retval = (GenericList)_pending_before_floats_map.getObject(fr);

            if (retval == null)
            {
                retval = new GenericList();
                _pending_before_floats_map.setObject(fr, retval);
            }

            return retval;
        }

        public int getPageSequenceCounter()
        {
            return _pageSequenceCounter;
        }
        public void incrementPageSequenceCounter()
        {
            _pageSequenceCounter++;
        }


        public void addIndexEntry(string index_key, string index_class, int page_number_physical)
        {
            // Empty or null keys are dropped. The entry keeps the key, the class and the physical
            // page, plus the current page sequence's object number and header offset when there is
            // a current page sequence.
            if (StringHelper.empty(index_key))
            {
                return;
            }

            GenericList list = getIndexEntriesForIndexKey(index_key);

            IndexEntry entry = new IndexEntry();

            entry.index_key = index_key;

            entry.index_class = index_class;

            entry.page_number_physical = page_number_physical;

            setContainingPageSequenceObjectNumber(entry);

            list.push_back(entry);
        }

        private void setContainingPageSequenceObjectNumber(AbstractIndexingObject entry)
        {
            // With no current page sequence, the entry's page-sequence fields are left as
            // IndexEntry construction set them.
            if (_currentPageSequence != null)
            {
                entry.containing_page_sequence_ono = _currentPageSequence.getObjectNumber();

                entry.containing_page_sequence_header_offset = _currentPageSequence.getHeaderOffset();
            }
        }

        /// <summary>
        /// Range start and end events can/should appear many times but are most often paired up.
        /// If there are intervening entries of the same class, they are nested.
        ///
        /// They should turn up in document order, so we only need to search any particular key and class from the end
        /// </summary>
        public void addIndexBeginEntry(string index_key, string index_class, BlockOrInlineLevelNode index_range_begin, int page_number_physical)
        {
            // Works like addIndexEntry, but also keeps the id and XML location of the range-begin
            // element. The id is what addIndexRangeEnd matches later, and the end page is set only
            // when that end arrives.
            if (StringHelper.empty(index_key))
            {
                return;
            }

            GenericList list = getIndexEntriesForIndexKey(index_key);

            IndexEntryRangeBegin entry = new IndexEntryRangeBegin();

            entry.index_class = index_class;

            entry.index_key = index_key;

            entry.id = index_range_begin.getId();

            entry.xml_location = index_range_begin.getXMLLocation();

            entry.page_number_physical_start = page_number_physical;

            setContainingPageSequenceObjectNumber(entry);

            list.push_back(entry);
        }

        public void addIndexRangeEnd(BlockOrInlineLevelNode index_range_end, int page_number_logical, int page_number_physical)
        {
            // The id to match is the value of property 219 of the end element. An empty value is
            // logged and the end is ignored.
            string id = index_range_end.get(219).getSpecifiedWithUnits();

            if (StringHelper.empty(id))
            {
                Logger.getLogger().info("index-range-end element has empty or missing ref-id attribute");
                return;
            }

            /// id will equal the id from a specific index-range-begin
            ///
            /// go through the lists looking for the AbstractIndexingObject that has the id

            foreach (DictionaryEntry de in _index)
            {
                // Each key's list is searched from its start. The first range begin with an equal
                // id gets the physical page as its end and is marked closed, and then the whole
                // search stops. An id with no matching begin changes nothing.
                bool found = false;

                GenericList list = (GenericList)de.Value;

                foreach (AbstractIndexingObject entry_unknown in list)
                {
                    if (entry_unknown is IndexEntryRangeBegin)
                    {
                        IndexEntryRangeBegin begin = (IndexEntryRangeBegin)entry_unknown;

                        if (id.Equals(begin.id))
                        {
                            begin.page_number_physical_end = page_number_physical;
                            begin.closed = true;
                            found = true;
                            break;
                        }
                    }
                }
                if (found)
                {
                    break;
                }
            }
        }

        public void setCurrentAbstractPageMaster(AbstractPageMaster master)
        {
            _currentAbstractPageMaster = master;
        }
        public AbstractPageMaster getCurrentAbstractPageMaster()
        {
            return _currentAbstractPageMaster;
        }

        public FOSimplePageMaster getCurrentSimplePageMaster()
        {
            return _currentSimplePageMaster;
        }
        public void setCurrentSimplePageMaster(FOSimplePageMaster master)
        {
            _currentSimplePageMaster = master;
        }
        public void addChangeBar(ChangeBar change_bar)
        {
            // The first bar starts generation 1, which holds only that bar. Each later bar is
            // added to a copy of the latest generation, stored as a new generation with the next
            // number. For the sequence begin A, begin B, end A, the generations are 1 {A}, 2 {A,
            // B} and 3 {B}.
            if (GenericList.empty(_change_bar_generations))
            {
                _change_bar_generation_sequence++;

                ChangeBarGeneration cb = new ChangeBarGeneration();

                cb.generation = _change_bar_generation_sequence;

                cb.addBar(change_bar);

                _change_bar_generations.push_back(cb);
            }
            else
            {
                ChangeBarGeneration cb = getCopyOfLastChangeBarSet();

                cb.addBar(change_bar);

                _change_bar_generations.push_back(cb);
            }
        }
        private ChangeBarGeneration getCopyOfLastChangeBarSet()
        {
            // Copies the bars of the latest generation into a new generation with the next
            // sequence number. The caller appends it; this method does not. With no generations it
            // returns null.
            if (GenericList.empty(_change_bar_generations))
            {
                return null;
            }

            ChangeBarGeneration prior = (ChangeBarGeneration)_change_bar_generations.last();

            _change_bar_generation_sequence++;

            ChangeBarGeneration cb = new ChangeBarGeneration();

            cb.generation = _change_bar_generation_sequence;

            cb.addBars(prior);

            return cb;
        }
        public void removePrevailingChangeBar(ObjectWithAttributes end)
        {
            // An end with no prior generation, or with no class in property 315, only logs a
            // warning. Otherwise, a copy of the latest generation with end passed to its remove is
            // appended and becomes the latest.
            if (GenericList.empty(_change_bar_generations))
            {
                Logger.getLogger().warning("found a change-bar-end at " + end.getXMLLocation() + " cannot find matching change-bar-begin");
                return;
            }
            string changebarclass = end.get(315).getSpecifiedWithUnits();

            if (StringHelper.empty(changebarclass))
            {
                Logger.getLogger().warning("found a change-bar-end at " + end.getXMLLocation() + " with missing or empty change-bar-class");
                return;
            }

            /*
             * dupe the last set, removing the ended change-bar
             */
            ChangeBarGeneration cb = getCopyOfLastChangeBarSet();

            cb.remove(end);

            _change_bar_generations.push_back(cb);
        }
        public int getChangeBarPrevailingSetNumber()
        {
            // Returns 0 when no change bar has been seen, and otherwise the latest generation's
            // number.
            if (GenericList.empty(_change_bar_generations))
            {
                return 0;
            }

            ChangeBarGeneration prior = (ChangeBarGeneration)_change_bar_generations.last();

            return prior.generation;
        }
        public bool getChangeBarsUsedInThisDocument()
        {
            // True once any generation has been numbered.
            return (_change_bar_generation_sequence != 0);
        }

        /// <summary>
        /// inserted by text-generators.
        /// </summary>
        public bool getBidiProcessingOrShapingRequired()
        {
            return _bidi_processing_or_shaping_required;
        }
        /// <summary>
        /// inserted by text-generators.
        /// </summary>
        public void setBidiProcessingOrShapingRequired(bool value)
        {
            _bidi_processing_or_shaping_required = value;
        }
        public ITemporaryFileManager getTemporaryFileManager()
        {
            return _temporary_file_manager;
        }
        public void setTemporaryFileManager(ITemporaryFileManager manager)
        {
            // A null manager throws IbexException and leaves the current manager in place.
            if (manager == null)
            {
                throw new IbexException("cannot set temporary file manager to null");
            }

            _temporary_file_manager = manager;
        }
        public void setLastFormattingResult(FormattingResult result)
        {
            _last_formatting_result = result;
        }
        public FormattingResult getLastFormattingResult()
        {
            return _last_formatting_result;
        }
        public HyperObjectsOverflowChecker getHyperObjectsOverflowChecker()
        {
            return _checker;
        }


        public void setUsingDefaultColorProfile(bool value)
        {
            _using_default_color_profile = value;
        }
        public bool getUsingDefaultColorProfile()
        {
            return _using_default_color_profile;
        }

        public RenderingContext setColorSpaceMainObjectNumber(int value)
        {
            _colorspace_main_object_number = value;

            return this;
        }
        public int getColorSpaceMainObjectNumber()
        {
            return _colorspace_main_object_number;
        }

        public RenderingContext setColorSpaceStreamObjectNumber(int value)
        {
            _colorspace_stream_object_number = value;

            return this;
        }
        public int getColorSpaceStreamObjectNumber()
        {
            return _colorspace_stream_object_number;
        }

        /// <summary>
        /// gets the color space of the document which may not be the default PDF
        /// colorspace
        /// </summary>
        public PDFObject getDefaultColorSpace()
        {
            // Needs a catalog: with m_catalog null, this call throws NullReferenceException.
            return m_catalog.getDefaultICCColorSpace();
        }
        public PDFObject getDefaultColorSpaceStream()
        {
            return m_catalog.getDefaultColorSpaceStream();
        }
        public PrimitiveArrayExpandable getPrimitiveReferenceToDefaultColorStream()
        {
            // Builds the two-element array [/ICCBased ref], with ref pointing at the catalog's
            // default colour space stream. Transparency groups use it as their CS entry when a
            // PDF/X file is not being made.
            PrimitiveArrayExpandable pae = new PrimitiveArrayExpandable();

            pae.add(Names.ICCBASED);

            pae.add(new IndirectReference(getDefaultColorSpaceStream()));

            return pae;
        }

        /// <summary>
        /// Creation Date as a DateTime
        /// </summary>
        public DateTime getCreationDateTime()
        {
            return _creation_date_time;
        }
        public void setTitleLoadedFromMetadata(bool value)
        {
            _title_loaded_from_metadata = value;
        }
        public bool getTitleLoadedFromMetadata()
        {
            return _title_loaded_from_metadata;
        }
        public void setAuthorLoadedFromMetadata(bool value)
        {
            _author_loaded_from_metadata = value;
        }
        public bool getAuthorLoadedFromMetadata()
        {
            return _author_loaded_from_metadata;
        }

        public void setSubjectLoadedFromMetadata(bool value)
        {
            _subject_loaded_from_metadata = value;
        }
        public bool getSubjectLoadedFromMetadata()
        {
            return _subject_loaded_from_metadata;
        }
        public void setKeywordsLoadedFromMetadata(bool value)
        {
            _keywords_loaded_from_metadata = value;
        }
        public bool getKeywordsLoadedFromMetadata()
        {
            return _keywords_loaded_from_metadata;
        }

        /// <summary>
        ///  get the physical font for a particular logical font.
        /// </summary>
        public ILogicalFont getFont(short font_handle)
        {
            // An unknown handle, including 0, gives null.
            if (!_font_handle_to_font_map.ContainsKey(font_handle))
            {
                return null;
            }
            return _font_handle_to_font_map[font_handle];
        }

        public short getFontHandle(ObjectWithAttributes node)
        {
            // Passing -1 gives the factory no code point. The overload below passes one, so the
            // factory can choose a font by character.
            ILogicalFont font = _fontFactory.getFont(node, -1);

            return getFontHandle(font);
        }
        public short getFontHandle(ObjectWithAttributes node, int code_point)
        {
            ILogicalFont font = _fontFactory.getFont(node, code_point);

            return getFontHandle(font);
        }

        /// <summary>
        /// encryption can be either 40- or 128-bits.
        /// See the specs for a more precise definition, but note that we are using the
        /// lower precision version in the case when there is no password.
        /// </summary>
        public bool getUsing40BitEncryptor()
        {
            return _using_40_bit_enryptor;
        }
        public void setUsing40BitEncryptor(bool value)
        {
            _using_40_bit_enryptor = value;
        }

        public bool getInFinalBidiProcessing()
        {
            return _in_final_bidi_processing;
        }
        public void setInFinalBidiProcessing(bool value)
        {
            _in_final_bidi_processing = value;
        }

        /// <summary>
        /// answer whether ibex:custom-counter is used at all
        /// </summary>
        public bool getCustomNumbersUsed()
        {
            return _custom_numbers_used;
        }

        /// <summary> The custom number elements don't really exist, they are simply XML markers that
        /// instruct the reading process to emit a number. So their "get" or "use" interface
        /// IS NOT THREADSAFE and SHOULD ONLY BE USED DURING THE READING PROCESS.
        /// </summary>
        public CustomNumber getCustomNumber(CustomPageNumberCitationBase source)
        {
            // A null source gives null. So does a source without property 273, which also logs a
            // warning.
            if (source == null)
            {
                return null;
            }

            if (source.getHasProperty(273) == false)
            {
                Logger.getLogger().warning("ibex:custom-counter element is missing the counter-name attribute");
                return null;
            }

            if (_custom_numbers == null)
            {
                _custom_numbers = new GenericMap();
            }

            // Counters are keyed by the string value of property 273. The first request for a name
            // creates the counter and sets it from the same source: property 276 as its integer
            // value, and properties 274 and 275 as the post- and pre-increment flags when their
            // value is "true". Later requests return the stored counter without reading those
            // properties again.
            string counter_name = source.get(273).getString(source);

            CustomNumber retval = (CustomNumber)_custom_numbers.getObject(counter_name);

            if (retval == null)
            {
                Logger.getLogger().info("creating custom number " + counter_name);

                retval = new CustomNumber();

                _custom_numbers.Add(counter_name, retval);

                try
                {
                    if (source.getHasProperty(276))
                    {
                        int value = source.get(276).getInteger(source);

                        retval.value = value;
                    }
                    if (source.getHasProperty(274))
                    {
                        string choice = source.get(274).getString(source);

                        if ("true".Equals(choice))
                        {
                            retval.post_increment = true;
                        }
                    }
                    if (source.getHasProperty(275))
                    {
                        string choice = source.get(275).getString(source);

                        if ("true".Equals(choice))
                        {
                            retval.pre_increment = true;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A failure while reading the starting properties is logged. The counter is
                    // already stored and keeps whatever was set before the failure.
                    Logger.getLogger().warning(exception);
                }
            }
            return retval;
        }

        public void setCustomNumbersUsed(bool value)
        {
            _custom_numbers_used = value;
        }
        public ChangeBarGeneration getChangeBarGeneration(int generation)
        {
            if (GenericList.empty(_change_bar_generations))
            {
                return null;
            }

            // Linear search by generation number; null when it is not found.
            foreach (ChangeBarGeneration cbg in _change_bar_generations)
            {
                if (cbg.generation == generation)
                {
                    return cbg;
                }
            }
            return null;
        }

        public void clearChangeBarBlockLists()
        {
            if (GenericList.empty(_change_bar_generations))
            {
                return;
            }

            foreach (ChangeBarGeneration cbg in _change_bar_generations)
            {
                cbg.clearChangeBarBlockLists();
            }
        }

        public void addMarkerOccurrence(ObjectWithAttributes container, FOMarker marker, int page_number)
        {
            // The marker class comes from property 162, and a marker without one is not recorded.
            // The occurrence stores the page and the container's part, which the getMarker helpers
            // test for all, head and tail.
            string marker_class = marker.get(162).getSpecifiedWithUnits();

            if (StringHelper.empty(marker_class))
            {
                return;
            }
            GenericList occurrences = null;

            if (GenericMap.empty(_markers) == false)
            {
                occurrences = (GenericList)_markers[marker_class];
            }

            if (occurrences == null)
            {
                occurrences = new GenericList();

                _markers[marker_class] = occurrences;
            }

            Occurrence occurrence = new Occurrence();

            occurrence.class_name = marker_class;

            occurrence.marker = marker;

            occurrence.page_number = page_number;

            occurrence.part = container.getPart();

            occurrences.push_back(occurrence);
        }

        public RegexWrapperFactory getRegexWrapperFactory()
        {
            return _regex_wrapper_factory;
        }

        public bool getMarkersAreUsedInThisDocument()
        {
            return _markers_are_used;
        }

        public RenderingContext setMarkersAreUsedInThisDocument(bool value)
        {
            _markers_are_used = value;

            return this;
        }

        /// <summary>
        /// Converts a physical font to a short, if we have seen the font before, return the same short.<p/>
        /// NOTE <p/>
        /// This reliance on uniqueness of the object means that FontFactory implementations must return
        /// the same logical font for the same set of attributes
        /// </summary>
        public short getFontHandle(ILogicalFont font)
        {
            // Handles are given in order of first sight, starting at 1, with zero kept for errors:
            // the first new font gets 1, the second gets 2, and asking again for the first returns
            // 1. Lookup uses the font object's equality, so a font factory must return the same
            // object for the same attributes, or one font gets several handles.
            short retval = 0;

            if (_font_object_to_font_handle.ContainsKey(font))
            {
                retval = (short)_font_object_to_font_handle[font];
            }
            else
            {
                retval = (short)(_font_object_to_font_handle.Count + 1);  // reserve zero as an error condition

                _font_object_to_font_handle[font] = retval;

                _font_handle_to_font_map[retval] = font;
            }

            return retval;
        }

        public bool getTransparentImagesUsed()
        {
            // True if any image maps to a PDFTransparencyGroupXObject.
            if (GenericMap.empty(_logical_image_to_xobject_image_or_transparency_group))
            {
                return false;
            }

            foreach (DictionaryEntry de in _logical_image_to_xobject_image_or_transparency_group)
            {
                if (de.Value is PDFTransparencyGroupXObject)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// get a reusable instance of an abstract class that helps positions floats.
        /// </summary>
        public FloatHelper getFloatHelper()
        {
            return _float_helper_instance;
        }

        /// <summary>
        /// gets a factory the produces path components for filling or stroking curves (lines is a subset).
        /// </summary>
        public PathComponentFactory getPathComponentFactory()
        {
            return _path_component_factory;
        }

        public IProgressCallback getProgressCallback()
        {
            return _progress_callback;
        }
        public void setProgressCallback(IProgressCallback callback)
        {
            _progress_callback = callback;
        }

        public void setPageNumberFormatCallback(IPageNumberFormatCallback callback)
        {
            _page_number_format_callback = callback;
        }

        public IPageNumberFormatCallback getPageNumberFormatCallback()
        {
            return _page_number_format_callback;
        }
        public void setFontCallback(IFontCallback callback)
        {
            _font_callback = callback;
        }
        public IFontCallback getFontCallback()
        {
            return _font_callback;
        }

        public bool getBidiCharactersInDocument()
        {
            return _bidi_characters_in_document;
        }
        public void setCharactersInDocument(bool value)
        {
            // This sets the same flag that setBidiCharactersFoundFlag sets, so passing false lets
            // that scan start again.
            _bidi_characters_in_document = value;
        }
        public void setBidiCharactersFoundFlag(string text)
        {
            // Once the flag is set, the method returns at once, so text is scanned only until the
            // first character needing bidi processing or shaping is found. Empty or null text
            // changes nothing.
            if (_bidi_characters_in_document)
            {
                return;
            }
            if (StringHelper.empty(text))
            {
                return;
            }

            BidiTypeResolver resolver = getBidiTypeResolver();

            if (resolver == null)
            {
                return;
            }

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];

                bool required = resolver.getRequiresBidiOrShaping(c);

                if (required)
                {
                    _bidi_characters_in_document = true;
                    return;
                }
            }
        }

        /// <summary>
        /// split documents can keep appending to a single render context
        /// which results in block_sequences that are not zero-based.
        /// </summary>
        public void incrementBlockElementWrittenCount()
        {
            // This class never resets the count, so it keeps growing across everything rendered
            // through this context.
            _block_elements_written++;

        }
        public int getBlockElementsWrittenCount()
        {
            return _block_elements_written;
        }

        public void setNonRegistryFontIdentifier(string font_family, bool bold, bool italic, bool true_type, string identifier)
        {
            // A null family is ignored. The entry is added to the database returned by
            // FontDatabase.instance(), under the family name in lower case, with identifier stored
            // as its file name. Its type is first set to truetype or type1 and then replaced by
            // the callback_truetype or callback_type1 variant.
            if (font_family == null)
            {
                return;
            }
            FontDatabase fd = FontDatabase.instance();

            font_type type;

            if (true_type)
            {
                type = font_type.truetype;
            }
            else
            {
                type = font_type.type1;
            }

            FontDatabaseEntry entry = new FontDatabaseEntry(type);

            entry.name = font_family.ToLower();

            entry.filename = identifier;

            if (true_type)
            {
                entry.type = font_type.callback_truetype;
            }
            else
            {
                entry.type = font_type.callback_type1;
            }

            entry.bold = bold;

            entry.italic_or_oblique = italic;

            fd.addFont(entry);
        }

        public void addAttachment(EmbeddedFileNode node)
        {
            if (node != null)
            {
                _embedded_files.push_back(node);
            }
        }

        public GenericList getEmbeddedFiles()
        {
            return _embedded_files;
        }

        public void storeEmbeddedFileId(string id, PDFDictionary file)
        {
            // Maps an id to its embedded file dictionary; getIdIsEmbeddedFile and
            // getEmbeddedFileNumber read this map.
            _embedded_file_id_to_object_number_map.setStringObject(id, file);
        }

        public bool getIdIsEmbeddedFile(string id)
        {
            if (_embedded_file_id_to_object_number_map != null
                && _embedded_file_id_to_object_number_map.ContainsKey(id))
            {
                return true;
            }

            return false;
        }

        public PDFDictionary getEmbeddedFileNumber(string id)
        {
            // Returns the stored dictionary itself, not a number. An unknown id gives null.
            if (_embedded_file_id_to_object_number_map == null)
            {
                return null;
            }
            else if (_embedded_file_id_to_object_number_map.ContainsKey(id) == false)
            {
                return null;
            }

            PDFDictionary  retval = (PDFDictionary)_embedded_file_id_to_object_number_map.getObject(id);

            return retval;
        }

        public void diagnostic(string str)
        {
            // Each message is appended followed by a newline. getDiagnostics returns the live
            // builder, not a copy.
            _diagnostics.Append(str).Append("\n");
        }
        public StringBuilder getDiagnostics()
        {
            return _diagnostics;
        }

        /// <summary>
        /// return the next available object number and increment the counter.
        /// Rolls over if we exceed the value of INT.MAX_INT.
        /// </summary>
        public int getNextObjectNumber()
        {
            // Increments and then returns, so with the counter starting at 1 the calls give 2, 3
            // and 4. It does not consult the ObjectNumberer.
            if (_object_counter > Int32.MaxValue)
            {
                _object_counter = 0;
            }
            _object_counter++;

            return _object_counter;
        }

        /// <summary>
        /// return the object number last allocated without incrementing the counter.
        /// </summary>
        public int getLastAllocatedObjectNumber()
        {
            // Before any call to getNextObjectNumber, this returns 1.
            return _object_counter;
        }

        /// <summary>
        /// an interface to a GenericMap that usually collects all images reference in a
        /// document. See getPDF() method names
        /// </summary>
        public GenericMap getImageToXObjectMap()
        {
            return _logical_image_to_xobject_image_or_transparency_group;
        }

        /// <summary>
        /// an interface to a GenericMap that usually collects all
        /// font references in a document
        /// </summary>
        public GenericMap getLogicalFonts()
        {
            return _logicalToPhysicalFontMap;
        }

        /// <summary>
        /// Whether a logical page is discarded once its page has been output. The PDF context
        /// discards them; this base keeps them.
        /// </summary>
        public virtual bool getDeleteLogicalPageAtEndOfPage()
        {
            return false;
        }

        public IPhysicalFont getPhysicalFontFromLogicalFont(RenderingContext rc, short font_handle)
        {
            // Turns the handle into its logical font with getFont, then resolves that font.
            ILogicalFont font = getFont(font_handle);

            return getPhysicalFontFromLogicalFont(rc, font);
        }

        public virtual IPhysicalFont getPhysicalFontFromLogicalFont(RenderingContext rc, ILogicalFontRO font)
        {
            // A BoldFontShim is replaced by the font it wraps, so the shim and its real font share
            // one physical font. FontObjectFactory creates the physical font on the first request
            // for a font, and it is cached so later requests get the same object.
            if (font is BoldFontShim)
            {
                BoldFontShim shim = (BoldFontShim)font;

                font = shim.getRealFont();
            }
            IPhysicalFont retval = (IPhysicalFont)_logicalToPhysicalFontMap.getObject(font);

            if (retval != null)
            {
                return retval;
            }

            retval = FontObjectFactory.create(rc, font);

            _logicalToPhysicalFontMap.setObject(font, retval);

            return retval;
        }

        /// <summary>
        /// Uses a bit of a hack to avoid creating a PDFXObject.
        /// It merely retrieves it from the XObject, if any, set
        /// on the image when it is created, provided that the
        /// image in question IS of type LogicalImage..
        /// </summary>
        /// <param name="image">THIS MUST BE A LogicalImage</param>
        public void createImageXObjectIfNeeded(LogicalImage image)
        {
            // Creates the XObject only when the image has none and gives it an object number if it
            // has none. It then drops the image's data through setData(null). Later calls find the
            // XObject and do nothing, so the data is not needed again.
            XObject retval = image.getXObject();

            if (retval == null)
            {
                retval = ImageXObjectFactory.create(this, image);

                retval.setNumberIfZero(getObjectNumberer());

                image.setData(null);

                image.setXObject(retval);
            }
        }

        /// <summary>
        /// Records the XObject (image or transparency group) used for a logical image.
        /// </summary>
        public void setImageToXObjectMapping(LogicalImage image, XObject image_or_group)
        {
            // Stores the mapping that getTransparencyGroupForImage and getTransparentImagesUsed
            // read.
            _logical_image_to_xobject_image_or_transparency_group.setObject(image, image_or_group);
        }

        public PDFTransparencyGroupXObject getTransparencyGroupForImage(LogicalImage image)
        {
            /// return it if we have one already.
            ///
            PDFTransparencyGroupXObject retval = null;

            // A group already stored for the image through setImageToXObjectMapping is returned as
            // it is. A newly built group is not stored by this method.
            retval = (PDFTransparencyGroupXObject)_logical_image_to_xobject_image_or_transparency_group.getObject(image);

            if (retval != null)
            {
                return retval;
            }

            // The new group takes its object number from the ObjectNumberer, and its matrix is the
            // identity [1 0 0 1 0 0].
            retval = new PDFTransparencyGroupXObject(getObjectNumberer().getNext());

            int[] i1 = new int[]
            {
                1, 0, 0, 1, 0, 0
            };

            PrimitiveArrayOfInts PAOI_one = new PrimitiveArrayOfInts(i1);

            PDFGroupEntry pge = new PDFGroupEntry();

            pge.addEntry(Names.S, Names.TRANSPARENCY);

            // The group's colour space is DeviceCMYK for PDF/X, and otherwise the ICCBased default
            // colour stream.
            if (this.getCreatingPDFXFile())
            {
                pge.addEntry(Names.CS, Names.DEVICECMYK);
            }
            else
            {
                pge.addEntry(Names.CS, getPrimitiveReferenceToDefaultColorStream());
            }

            // The image must already have its XObject, for example from
            // createImageXObjectIfNeeded, because that XObject's name and reference are used
            // below.
            XObject imageEx = image.getXObject();

            retval.setImageXObject(imageEx);

            ResourcesDictionary rd = new ResourcesDictionary();

            ProcSet ps = rd.getProcSet();

            int[] i2 = new int[] { 0, 0, 1, 1 };

            // The bounding box is [0 0 w h], where w and h are the image's width and height times
            // 0.001, truncated to int: a width of 144500 gives 144.
            i2[2] = (int)(image.getWidthMpsF() * 0.001f);

            i2[3] = (int)(image.getHeightMps() * 0.001f);

            PrimitiveArrayOfInts PAOI_two = new PrimitiveArrayOfInts(i2);

            retval.addEntry(Names.MATRIX, PAOI_one)
                .addEntry(Names.TYPE, Names.XOBJECT)
                .addEntry(Names.SUBTYPE, Names.FORM)
                .addEntry(Names.FORMTYPE, new PrimitiveInteger(1))
                .addEntry(Names.BBOX, PAOI_two)
                .addEntry(Names.RESOURCES, rd);

            retval.addEntry(Names.GROUP, pge);

            PrimitiveDictionary pxd = new PrimitiveDictionary();

            ps.add(Names.IMAGEC)
            .add(Names.IMAGEB)
            .add(Names.IMAGEI);

            rd.addEntry(Names.PROCSET, ps);

            // The group's XObject resources name the image. For a bitmap, each BitmapImageXObject
            // among its additional objects is listed under its own name as well; other kinds of
            // additional object are skipped.
            pxd.addEntry(imageEx.getName(), new IndirectReference(imageEx));

            if (imageEx is BitmapImageXObject)
            {
                BitmapImageXObject bitmap = (BitmapImageXObject)imageEx;

                GenericList list = bitmap.getAdditionalObjects();

                if (GenericList.empty(list) == false)
                {
                    foreach (object o in list)
                    {
                        if (o is BitmapImageXObject)
                        {
                            BitmapImageXObject pxo = (BitmapImageXObject)o;

                            pxd.addEntry(pxo.getName(), new IndirectReference(pxo));
                        }
                    }
                }
            }

            rd.addEntry(Names.NAME_XOBJECT, pxd);

            // The group's content is the single operator "/Name Do", which paints the image
            // through the resources built above.
            retval.append("/").append(imageEx.getName().getValue()).append(" Do");

            return retval;
        }
    }
}
