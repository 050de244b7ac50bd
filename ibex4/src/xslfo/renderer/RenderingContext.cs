/*
 * Keeps the state that one rendering pass shares, and writes PDF syntax to an output stream. Every
 * write overload, along with space, cr, the square-bracket writers and the string and stream
 * writers, appends bytes to _stream and adds their count to _offset, so getOffset reports how many
 * bytes this context has written. Alongside the writer it holds lookup tables that are filled
 * during layout and read later: ids to page numbers, markers by class, index entries by key,
 * custom counters and credentials. A full context builds its own border and background creators
 * and twelve line stackers, while getInitialisedIntermediate makes a context that borrows those
 * and the font map but writes to its own empty stream. Pages and blocks pass through two queues
 * that flushWriterQueue and flushFormattingQueue drain in arrival order.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;

using xslfo.logical;
using xslfo.collections;
using xslfo.utils;
using xslfo.utils.creators;
using xslfo.utils.borderresolvers;
using xslfo.utils.helpers;
using xslfo.utils.spaceresolvers;
using xslfo.properties.shorthand;
using xslfo.properties;
using xslfo.text;
using xslfo.formattingobjects;
using xslfo.fonts;
using xslfo.indexing;
using xslfo.stackers;
using xslfo.utils.security;
using xslfo.interfaces;
using xslfo.fonts.truetype;
using torbera.destinations.pdf;
using torbera;
using torbera.interfaces ;
using torbera.destinations;
using torbera.destinations.pdf.maths.patterns;
using xslfo.destinations.pdf;
using torbera.constants;
using torbera.logging;
using xslfo.imageloaders;

namespace xslfo.renderer 
{

 internal class RenderingContext
 {
  
  
  private const int RESET_MARKER_SEQUENCE = 0;
  /// <summary>
  /// Size of the buffer wrapped around the output file that setDestination(string) opens.
  /// </summary>
  public const int DEFAULT_BUFFER_SIZE = 4096;
  private xslfo.properties.NewFactory _factory;
  private xslfo.utils.SegmentListHolder _blockToHoldBorders;
  private xslfo.collections.GenericList _imageList = new GenericList();
  private xslfo.collections.GenericList _pageBreaksWeHaveActedOn = new GenericList();
  private GenericMap _credentials;
  private GenericMap _runParameters = new GenericMap();
  private GenericMap _customNumbers;
  private int _estimatedDepthInBodyRegion;
  protected GenericMap _allLogicalImages = new GenericMap();
  protected GenericMap _logicalFonts = new xslfo.collections.GenericMap();
  private GenericMap _index = new xslfo.collections.GenericMap();
  private GenericList _wrapperList = new xslfo.collections.GenericList();
  private GenericList _wordList = new xslfo.collections.GenericList();
  private xslfo.utils.borderresolvers.CollapsedBorderResolver _collapsedBorderResolver = new xslfo.utils.borderresolvers.CollapsedBorderResolver();
  private xslfo.utils.borderresolvers.SeparateBorderResolver _separateBorderResolver = new xslfo.utils.borderresolvers.SeparateBorderResolver();
  private xslfo.utils.spaceresolvers.InlineSpaceResolver _inlineSpaceResolver = new xslfo.utils.spaceresolvers.InlineSpaceResolver();
  private xslfo.utils.VerticalAlignmentHelperForCompositeBlock _verticalAlignmentHelperForCompositeBlock = new xslfo.utils.VerticalAlignmentHelperForCompositeBlock();
  private xslfo.utils.HorizontalAlignmentHelperForCompositeBlock _horizontalAlignmentHelperForCompositeBlock = new xslfo.utils.HorizontalAlignmentHelperForCompositeBlock();
  private xslfo.utils.AlignmentHelperForLineSet _alignmentHelperLS = new xslfo.utils.AlignmentHelperForLineSet();
  private bool _pdfx;
  private PDFXInfo _pdfInfo = new PDFXInfo();
  private ShorthandExpanderCache _expanderCache = new ShorthandExpanderCache();
  private xslfo.formattingobjects.ShapingWrapper _shapingWrapper = new xslfo.formattingobjects.ShapingWrapper();
  private xslfo.stackers.LineStacker _lsMaxHeight000 ;
  private xslfo.stackers.LineStacker _lsMaxHeight090 ;
  private xslfo.stackers.LineStacker _lsMaxHeight180 ;
  private xslfo.stackers.LineStacker _lsMaxHeight270 ;
  private xslfo.stackers.LineStacker _lsLineHeight000 ;
  private xslfo.stackers.LineStacker _lsLineHeight090 ;
  private xslfo.stackers.LineStacker _lsLineHeight180 ;
  private xslfo.stackers.LineStacker _lsLineHeight270 ;
  private xslfo.stackers.LineStacker _lsFontHeight000 ;
  private xslfo.stackers.LineStacker _lsFontHeight090 ;
  private xslfo.stackers.LineStacker _lsFontHeight180 ;
  private xslfo.stackers.LineStacker _lsFontHeight270 ;  
  private xslfo.utils.Justifier _justifier = new xslfo.utils.Justifier();
  private xslfo.interfaces.ITextFormatter _textFormatterRTL = new xslfo.text.TextFormatterRTL2();
  private xslfo.interfaces.ITextFormatter _textFormatterLTR = new xslfo.text.TextFormatterLTR();
  private xslfo.utils.creators.BorderCreator _borderCreator;
  private xslfo.utils.creators.BackgroundCreator _backgroundCreator;
  private xslfo.fonts.FontParser _fontParser = new xslfo.fonts.FontParser();
  private xslfo.utils.BidiTypeResolver _bidiTypeResolver = new xslfo.utils.BidiTypeResolver();
  /// <summary>
  /// One lazily created map per id, filled by getExpansionsForId; the id is used directly as the
  /// array index, so it must lie in 0 to 304 or the lookup throws IndexOutOfRangeException.
  /// </summary>
  private GenericMap [] _cache = new GenericMap [305];
  private GenericMap _colorProfiles = new GenericMap();
  /// <summary>
  /// Handed out by getNextMarkerSequence, which returns the current value and then increments it,
  /// so the first call yields 0.
  /// </summary>
  private int _markerSequenceCounter;
  private GenericMap _markers = new GenericMap();
  
  /// <summary>
  /// Pages waiting for flushWriterQueue; Queue.Synchronized makes each single Enqueue or Dequeue
  /// take the queue's lock.
  /// </summary>
  private Queue _writerPipeline = Queue.Synchronized(new Queue());
  /// <summary>
  /// Blocks waiting for flushFormattingQueue, wrapped the same way as the page queue.
  /// </summary>
  private Queue _formattingPipeline = Queue.Synchronized(new Queue());
  
  private bool _renderDeferredLines;
  
  private LogicalPage _currentPage;
  /// <summary>
  /// Filled by saveId: the element id maps to its logical page number here, and to the object
  /// number of its page sequence in the next map; the third map takes that object number to a
  /// number format, and getNumberFormatForPageSequence chains the lookups.
  /// </summary>
  private GenericMap _idToPage = new GenericMap();
  private GenericMap _idToContainingPageSequenceObjectNumber = new GenericMap();
  private GenericMap _pageSeqObjectIDToFormat = new GenericMap();
  private IFontFactory _fontFactory;

  /// <summary>
  /// Shared by all instances; each constructor takes its current value as _id and advances it, so
  /// the first context gets 0.
  /// </summary>
  private static long _sId = 0L;
  /// <summary>
  /// Running count of bytes written through this context's own write helpers; setStream and
  /// setDestination do not reset it, so it keeps counting across stream changes.
  /// </summary>
  private long _offset;
  private Stream _stream;
  /// <summary>
  /// Set only by setDestination(string); terminate compares _stream against it to decide whether to
  /// close the stream.
  /// </summary>
  private Stream _outputFileStream;
  private Encryptor _encryptor;
  private ObjectNumberer _objectNumberer;
  private PDFDocumentBase _document;
  private Catalog _catalog;
  private IAssembler _assembler;
  private Destination _destination;
  private long _id;
  private PDFSignatureField _sig;
  /// <summary>
  /// Built on first use by getFallbackFont, and replaced when getDigitalSignatureField first
  /// creates the signature field.
  /// </summary>
  private ILogicalFontRO _fallbackFont;
  /// <summary>
  /// An intermediate context (isIntermediate true) skips makeMembers, so its creators and line
  /// stackers stay null until setCreators and setLineStackers supply them, as
  /// getInitialisedIntermediate does. The property factory and the border holder are built from
  /// this instance in both cases.
  /// </summary>
  public RenderingContext( ObjectNumberer on, PDFDocumentBase doc, Encryptor enc, Catalog cat,  IAssembler assembler, IFontFactory fontfact, bool isIntermediate ) 
  {
   _id = _sId ++;
   this.setObjectNumberer( on );
   this.setEncryptor( enc );
   _assembler = assembler;
   _document = doc;
   _catalog = cat;
   _fontFactory = fontfact;
   _factory = new xslfo.properties.NewFactory(this);
   _blockToHoldBorders = new xslfo.utils.SegmentListHolder(this);
   if ( !isIntermediate ) 
   {
    makeMembers();
   }
  }
  
  /// <summary>
  /// Builds one stacker for each pairing of height rule (max, font, line) with the angles 0, 90,
  /// 180 and 270, each bound to this context.
  /// </summary>
  private void makeMembers() 
  {
   _borderCreator = new xslfo.utils.creators.BorderCreator(this);
   _backgroundCreator = new xslfo.utils.creators.BackgroundCreator(this);
   _lsMaxHeight000 = new xslfo.stackers.LineStackerMaxHeight000(this);
   _lsMaxHeight090 = new xslfo.stackers.LineStackerMaxHeight090(this);
   _lsMaxHeight180 = new xslfo.stackers.LineStackerMaxHeight180(this);
   _lsMaxHeight270 = new xslfo.stackers.LineStackerMaxHeight270(this);
   _lsFontHeight000 = new xslfo.stackers.LineStackerFontHeight000(this);
   _lsFontHeight090 = new xslfo.stackers.LineStackerFontHeight090(this);
   _lsFontHeight180 = new xslfo.stackers.LineStackerFontHeight180(this);
   _lsFontHeight270 = new xslfo.stackers.LineStackerFontHeight270(this);
   _lsLineHeight000 = new xslfo.stackers.LineStackerLineHeight000(this);
   _lsLineHeight090 = new xslfo.stackers.LineStackerLineHeight090(this);
   _lsLineHeight180 = new xslfo.stackers.LineStackerLineHeight180(this);
   _lsLineHeight270 = new xslfo.stackers.LineStackerLineHeight270(this);
  }
  
  public void setCreators(xslfo.utils.creators.BorderCreator bo, xslfo.utils.creators.BackgroundCreator ba) 
  {
   _borderCreator = bo;
   _backgroundCreator = ba;
  }
  
  public void setStream( Stream s ) 
  {
   _stream = s;
  }
  
  public void setLineStackers( xslfo.stackers.LineStacker lsMaxHeight000, xslfo.stackers.LineStacker lsMaxHeight090, xslfo.stackers.LineStacker lsMaxHeight180, xslfo.stackers.LineStacker lsMaxHeight270,
                             xslfo.stackers.LineStacker lsLineHeight000, xslfo.stackers.LineStacker lsLineHeight090, xslfo.stackers.LineStacker lsLineHeight180, xslfo.stackers.LineStacker lsLineHeight270,
                              xslfo.stackers.LineStacker lsFontHeight000, xslfo.stackers.LineStacker lsFontHeight090, xslfo.stackers.LineStacker lsFontHeight180, xslfo.stackers.LineStacker lsFontHeight270) 
  {
   _lsMaxHeight000 = lsMaxHeight000;
   _lsMaxHeight090 = lsMaxHeight090;
   _lsMaxHeight180 = lsMaxHeight180;
   _lsMaxHeight270 = lsMaxHeight270;
   _lsLineHeight000 = lsLineHeight000;
   _lsLineHeight090 = lsLineHeight090;
   _lsLineHeight180 = lsLineHeight180;
   _lsLineHeight270 = lsLineHeight270;
   _lsFontHeight000 = lsFontHeight000;
   _lsFontHeight090 = lsFontHeight090;
   _lsFontHeight180 = lsFontHeight180;
   _lsFontHeight270 = lsFontHeight270;
  }
  
  /// <summary>
  /// Makes a PDFRenderingContext that shares this context's numberer, document, encryptor, catalog,
  /// assembler and font factory, reuses its creators and stackers, and writes to s. The logical
  /// fonts map is shared by reference, so fonts registered through either context are seen by both.
  /// s must be empty on entry or an exception is thrown, and the new context's _offset starts at
  /// zero.
  /// </summary>
  public RenderingContext getInitialisedIntermediate( Stream s ) 
  {
   PDFRenderingContext pc = new PDFRenderingContext(_objectNumberer, _document, _encryptor, _catalog, _assembler, _fontFactory, true);
   pc.setCreators(_borderCreator, _backgroundCreator);
   pc.setLineStackers(_lsMaxHeight000, _lsMaxHeight090, _lsMaxHeight180, _lsMaxHeight270,
                _lsLineHeight000, _lsLineHeight090, _lsLineHeight180, _lsLineHeight270,
                _lsFontHeight000, _lsFontHeight090, _lsFontHeight180, _lsFontHeight270);
   pc.setStream( s );
   if ( s.Length != 0 ) 
   {
    throw new Exception("internal error, stream length is not zero");
   }
   pc._stream.SetLength(0);
   pc._logicalFonts = _logicalFonts;
   return pc;
  }
  
  /// <summary>
  /// A new MemoryStream is always empty, so the length check passes, and toArray can later return
  /// the bytes written to it.
  /// </summary>
  public RenderingContext getInitialisedIntermediateWithNewStream() 
  {
   return getInitialisedIntermediate( new MemoryStream() );
  }
  
  public ObjectNumberer getObjectNumberer() 
  {
   return _objectNumberer;
  }
  
  /// <summary>
  /// The stream is set before initialiseRenderer is called, so anything that call writes through
  /// this context goes to the new stream.
  /// </summary>
  public virtual void setDestinationStream( Stream s ) 
  {
   _stream = s;
   getDocument().initialiseRenderer();
  }
  
  public void setDestination( Destination file ) 
  {
   _destination = file;
  }
  
  /// <summary>
  /// Returns the encryptor it stores so the call can be used inline.
  /// </summary>
  public Encryptor setEncryptor( Encryptor a ) 
  {
   _encryptor = a;
   return _encryptor;
  }
  
  private void setObjectNumberer( ObjectNumberer a ) 
  {
   _objectNumberer = a;
  }
  
  /// <summary>
  /// Text is converted with ByteHelper.getBytes, and the offset grows by the byte count, not the
  /// character count.
  /// </summary>
  public RenderingContext write( StringBuilder buff ) 
  {
   byte [] bytes = ByteHelper.getBytes(buff.ToString());
   _stream.Write(bytes,0,bytes.Length);
   _offset += bytes.Length;
   return this;
  }
  
  public RenderingContext write( int i ) 
  {
   _offset += ByteHelper.write(_stream, i);
   return this;
  }
  
  public RenderingContext write( string str ) 
  {
   byte [] bytes = ByteHelper.getBytes(str);
   _stream.Write(bytes,0,bytes.Length);
   _offset += bytes.Length;
   return this;
  }
  
  public RenderingContext write( byte[] b ) 
  {
   _stream.Write(b,0,b.Length);
   _offset += b.Length;
   return this;
  }
  
  public RenderingContext write( long n ) 
  {
   _offset += ByteHelper.write(_stream, n);
   return this;
  }
  
  public RenderingContext write( float n ) 
  {
   _offset += ByteHelper.write(_stream, n);
   return this;
  }
  
  /// <summary>
  /// Rounds before writing: 12.3456f with 2 decimals is rounded to 12.35 before ByteHelper formats
  /// it. Math.Round works on the value widened to double and uses round-half-to-even for exact
  /// midpoints.
  /// </summary>
  public RenderingContext write( float n, int decimals ) 
  {
   n = (float) Math.Round(n, decimals);
   _offset += ByteHelper.write(_stream, n);
   return this;
  }
  
  /// <summary>
  /// space and cr write fixed byte arrays straight to the stream and add the same length to
  /// _offset, which keeps the count in step with the stream.
  /// </summary>
  public void space() 
  {
   _stream.Write(ColorIndependentCodes.SPACE_BYTES,0,ColorIndependentCodes.SPACE_BYTES.Length);
   _offset += ColorIndependentCodes.SPACE_BYTES.Length;
  }
  
  public void cr() 
  {
   _stream.Write(Bytes.CR,0,Bytes.CR.Length);
   _offset += Bytes.CR.Length;
  }
  
  /// <summary>
  /// Only a MemoryStream can be read back; for a file or any other stream the result is an empty
  /// array, not the written bytes.
  /// </summary>
  public byte[] toArray() 
  {
   if (_stream is MemoryStream) 
   {
    return ((MemoryStream)_stream).ToArray();
   }
   return new byte[0];
  }
  
  /// <summary>
  /// FileMode.Create replaces any existing file of that name. The stream is also kept in
  /// _outputFileStream so that terminate knows to close it.
  /// </summary>
  public void setDestination( string outputFileName ) 
  {
   _stream = _outputFileStream = new BufferedStream( new FileStream(outputFileName,FileMode.Create,FileAccess.Write),DEFAULT_BUFFER_SIZE);
   _document.initialiseRenderer();
  }
  
  /// <summary>
  /// The document renders into the stream first, and Flush then pushes out any buffered bytes; in
  /// the other order the rendered output would stay in the buffer.
  /// </summary>
  public virtual void terminate() 
  {
   _document.render();
   _stream.Flush();
   // A file opened by setDestination is closed here; a stream handed in stays open for its owner.
   if (_stream == _outputFileStream)
   {
    _stream.Close();
   }
  }
  
  /// <summary>
  /// Turns each byte into two uppercase hex digits, padding single digits with a leading zero:
  /// {0x0A, 0xFF} gives "0AFF", and an empty array gives an empty string.
  /// </summary>
  public static string toUnicode(byte [] source) 
  {
   StringBuilder buff = new StringBuilder();
   for (int i=0; i!=source.Length; i++) 
   {
    string ch = Convert.ToString(source[i],16);
    if (ch.Length<2) 
    {
     buff.Append("0");
    }
    buff.Append(ch.ToUpper());
   }
   return buff.ToString();
  }
  
  public void writePotentiallyEncryptedString( PDFObject obj, StringBuilder buff ) 
  {
   writePotentiallyEncryptedString(obj,buff.ToString());
  }
  
  /// <summary>
  /// With an encryptor, the encrypted bytes go out as a hex string in angle brackets, since they
  /// can take any byte value; without one, the bytes go out unchanged between round brackets. The
  /// PDF object is passed to encryptStream along with the bytes.
  /// </summary>
  public void writePotentiallyEncryptedString( PDFObject obj, string str ) 
  {
   byte[] bytes = ByteHelper.getBytes(str);
   if ( _encryptor != null ) 
   {
    bytes = _encryptor.encryptStream(obj,bytes);
    write(Bytes.OPEN_ANGLE);
    write(toUnicode(bytes));
    write(Bytes.CLOSE_ANGLE);
   }
   else 
   {
    write(Bytes.OPEN_ROUND);
    _stream.Write(bytes,0,bytes.Length);
    _offset+=bytes.Length;
    write(Bytes.CLOSE_ROUND);
   }
  }
  
  public PDFDocumentBase getDocument() 
  {
   return _document;
  }
  
  /// <summary>
  /// Delegates to the shared numberer, so intermediate contexts built from this one draw from the
  /// same number sequence.
  /// </summary>
  public int getNext() 
  {
   return _objectNumberer.getNext();
  }
  
  public Catalog getCatalog() 
  {
   return _catalog;
  }
  
  public void setCatalog( Catalog value ) 
  {
   _catalog = value;
  }
  
  public Encryptor getEncryptor() 
  {
   return _encryptor;
  }
  
  /// <summary>
  /// Unlike the string writers this adds no delimiters; the caller frames the data, for example
  /// with startStream and endStream.
  /// </summary>
  public void writeStreamPotentiallyEncrypted( PDFObject obj, byte[] bytes ) 
  {
   if ( _encryptor != null ) 
   {
    bytes = _encryptor.encryptStream(obj,bytes);
   }
   _stream.Write(bytes,0,bytes.Length);
   _offset += bytes.Length;
  }
  
  /// <summary>
  /// The newline after "stream" and the one before "endstream" separate the keywords from the data
  /// written between the two calls.
  /// </summary>
  public void startStream() 
  {
   write("stream\n");
  }
  
  public void endStream() 
  {
   write("\nendstream\n");
  }
  
  public void openObject( int number ) 
  {
   this.openObject(number, 0);
  }
  
  /// <summary>
  /// Writes an indirect object header: number 12 with generation 0 gives "12 0 obj" and generation
  /// 3 gives "12 3 obj", each followed by a newline; closeObject writes the matching endobj.
  /// </summary>
  public void openObject( int number, int generation ) 
  {
   StringBuilder b = new StringBuilder();
   b.Append(number);
   if (generation == 0) 
   {
    b.Append(" 0 obj\n");
   }
   else 
   {
    b.Append(" ").Append( generation ).Append( " obj\n" );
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
   _stream.Write(Bytes.OPEN_SQ,0,Bytes.OPEN_SQ.Length);
   _offset += Bytes.OPEN_SQ.Length;

  }
  
  public void closeSquare() 
  {
   _stream.Write(Bytes.CLOSE_SQ,0,Bytes.CLOSE_SQ.Length);
   _offset += Bytes.CLOSE_SQ.Length;
  }
  
  public IAssembler getAssembler() 
  {
   return _assembler;
  }
  
  public long getOffset() 
  {
   return _offset;
  }
  
  /// <summary>
  /// Looks the image up in the document by url and dpi first, so the same url at another dpi is
  /// loaded again. A newly loaded image is named after its url and registered with the document
  /// under that dpi. If loading returns null, nothing is registered and null is returned, so a
  /// later call tries to load again.
  /// </summary>
  public torbera.logical.LogicalImage getImage( string url, int dpi, GenericMap rawAttributes ) 
  {
   if (url == null) 
   {
    return null;
   }
   torbera.logical.LogicalImage logImage = _document.getImage(url, dpi);
   if (logImage == null) 
   {
    ImageLoader il = new ImageLoader(100.0f, dpi, rawAttributes) ;
    logImage = il.load(this, url);
    if (logImage != null) 
    {
     logImage.setLogicalName(url);
     logImage.setFileName(url);

     // Only the exact value "false" turns interpolation off; any other value, or no attribute,
     // leaves the loader's setting.
     if (rawAttributes != null && rawAttributes.Contains("ibex:anti-alias")) 
     {
      string antialias = rawAttributes.getString("ibex:anti-alias");
      if ("false".Equals(antialias))
      {
       logImage.setInterpolate(false);   
      }
     }
     _document.addLogicalImage(logImage, dpi);
    
    }
   }
   return logImage;
   
  }
  
  /// <summary>
  /// Always loads from the SVG text without checking the document first, then registers the result
  /// under url and dpi like the other overload.
  /// </summary>
  public torbera.logical.LogicalImage getImage( string url, string svg, int dpi ) 
  {
   ImageLoader il = new ImageLoader(100.0f, dpi,null) ;
   torbera.logical.LogicalImage logImage = il.loadSVGFromString(this, url, svg);
   if ( logImage != null ) 
   {
    logImage.setLogicalName(url);
    logImage.setFileName(url);
    _document.addLogicalImage(logImage, dpi);
   }
   return logImage;
  }
  
  
  /// <summary>
  /// With no document the colour space falls back to RGB.
  /// </summary>
  public eDocumentColorSpace getDocumentColorSpace() {
   if ( _document == null ) {
    return eDocumentColorSpace.RGB;
   }
   return _document.getDocumentColorSpace();
  }
  
  public IFontFactory getFontFactory() 
  {
   return _fontFactory;
  }
  
  private void setFontFactory( IFontFactory ff ) 
  {
   _fontFactory = ff;
  }
  
  /// <summary>
  /// The first registration of an id wins: saving "a" on page 3 and then on page 5 leaves 3, and
  /// the page-sequence number from the first call is kept as well.
  /// </summary>
  public void saveId(string id, int logicalPageNumber, long objectNumberOfContainingPageSequence) 
  {
   if (_idToPage.ContainsKey(id))
    return;
		
   _idToPage[id] = logicalPageNumber;
  _idToContainingPageSequenceObjectNumber[id] = objectNumberOfContainingPageSequence;
  }
  
  /// <summary>
  /// Also first-wins: a second format for the same page sequence is ignored.
  /// </summary>
  public void recordNumberFormatForPageSequence(long pageSequenceObjectID, string format) 
  {
   if (_pageSeqObjectIDToFormat.ContainsKey(pageSequenceObjectID))
    return;
   _pageSeqObjectIDToFormat[pageSequenceObjectID] = format;
  }
  
  /// <summary>
  /// Maps the id to its page sequence's object number, then that number to the recorded format; an
  /// id never passed to saveId gives null. The number is boxed as a long, matching the long keys
  /// stored by recordNumberFormatForPageSequence.
  /// </summary>
  public string getNumberFormatForPageSequence(string wordid) 
  {
   string ret = null;
   if (_idToContainingPageSequenceObjectNumber.ContainsKey(wordid))
   {
    long l = _idToContainingPageSequenceObjectNumber.getLong(wordid);
    ret = _pageSeqObjectIDToFormat.getString((object)l);
   }
   return ret;
  }
  
  /// <summary>
  /// An id that was never saved logs a warning and yields page 0.
  /// </summary>
  public int getPageNumberForId(string refid) 
  {
   if (_idToPage.ContainsKey(refid))
    return IntHelper.intFromObject(_idToPage[refid]);
			
   Logger.getLogger().warning("Cannot find a page number for fo:page-number-citation with ref-id = '" + refid +"'");
   return 0;//-1 is problematic!
  }
  
  public bool renderDeferredLines() 
  {
   return _renderDeferredLines;
  }
  
  public void setRenderDeferredLines(bool b) 
  {
   _renderDeferredLines = b;
  }
  
  /// <summary>
  /// Returns the one shared holder after emptying it, so anything a previous caller left in it is
  /// gone; getImageListCleared does the same with the shared image list.
  /// </summary>
  public SegmentListHolder getBlockToHoldBordersCleared() 
  {
   _blockToHoldBorders.deleteSegments();
   return _blockToHoldBorders;
  }
  
  public GenericList getImageListCleared() 
  {
   _imageList.Clear();
   return _imageList;
  }
  

  
  public void setCurrentPage(LogicalPage p) 
  {
   _currentPage =p;
  }
  
  public LogicalPage getCurrentPage() 
  {
   return _currentPage;
  }
  
  public void queuePageForWriting(LogicalPage page) 
  {
   _writerPipeline.Enqueue(page);
  }
  
  /// <summary>
  /// Hands pages to the destination in the order they were queued and disposes each one right
  /// after, so a page must not be used once it has been flushed. setDestination(Destination) must
  /// have been called first.
  /// </summary>
  public void flushWriterQueue() 
  {
   while (_writerPipeline.Count>0) 
   {
    LogicalPage p = (LogicalPage)_writerPipeline.Dequeue();
    _destination.addLogicalPage(p);
    disposePage( p );
   }
  }
  
  /// <summary>
  /// Virtual so that a subclass can change what happens to a page after it has been written.
  /// </summary>
  protected virtual void disposePage( LogicalPage page ) 
  {
   page.Dispose();
  }
  
  public void queueBlockForFormatting(FOBlock block) 
  {
   _formattingPipeline.Enqueue(block);
  }
  
/// <summary>
/// Each block goes to the assembler, and renderIfPageIsFull is then called while it keeps returning
/// true, at most ten times per block. If it returns true three times and then false, the loop makes
/// four calls; after ten true results the loop stops, and any remaining full pages wait for later
/// calls.
/// </summary>
public void flushFormattingQueue(xslfo.utils.XMLContext context) 
  {
   while (_formattingPipeline.Count>0) 
   {
    FOBlock block = (FOBlock)_formattingPipeline.Dequeue();
    _assembler.addBlock(context, block, false);
    for (int i = 10; i>0 && _assembler.renderIfPageIsFull(context); i--) { continue; }
   }
  }
  
  /// <summary>
  /// Markers are kept per class name in the order they are added, and duplicates are allowed.
  /// </summary>
  public void addMarker(string markerClassName, FOMarkerBlock marker) 
  {
   GenericList blocks = (GenericList)_markers[markerClassName];
   if (blocks == null) 
   {
    blocks = new GenericList();
    _markers[markerClassName] = blocks;
   }
   blocks.Add(marker);
  }
  
  /// <summary>
  /// Returns null when the class has no markers, when none qualify, or when position matches none
  /// of the four values handled below.
  /// </summary>
  public FOMarkerBlock getMarker(string id, string position, int currentPageNo, string boundary, long pageSequenceObjectNumber) 
  {
   GenericList blocks = (GenericList)_markers[id];
   if (blocks == null || blocks.Count == 0)
    return null;
   
   FOMarkerBlock qualifiedMarker = null;
   
   GenericList qualifiedMarkers = new GenericList();
   
   // An unrecognised retrieve boundary is logged and treated as "page".
   if (!"page-sequence".Equals(boundary) && !"page".Equals(boundary) && !"document".Equals(boundary)) 
   {
    Logger.getLogger().warning("unknown value [" + boundary + "] for retrieve-boundary, using page");
    boundary = "page";
   }
   
   
   // Only placed markers qualify: "document" keeps all of them, "page" keeps those on the current
   // page, and "page-sequence" keeps those owned by the page sequence with the given object
   // number.
   foreach (FOMarkerBlock nextMarker in blocks) 
   {
    
    if (!nextMarker.hasBeenPlaced())
     continue;
    if ("document".Equals(boundary)) 
    {
     qualifiedMarkers.push_back(nextMarker);
    }
    else if ("page".Equals(boundary) && nextMarker.isOnPage(currentPageNo)) 
    {
     qualifiedMarkers.push_back(nextMarker);
    }
    else if ("page-sequence".Equals(boundary) && pageSequenceObjectNumber == nextMarker.getOwningPageSequenceObjectNumber()) 
    {
     qualifiedMarkers.push_back(nextMarker);
    }
    
   }
 
   bool theseAreLessThanOurs;
   foreach (FOMarkerBlock nextMarker in qualifiedMarkers) 
   {
    // Both first positions share one rule. A marker starting on the current page beats a current
    // choice that started before the page, and among markers starting on the page the lower object
    // number wins. A marker that does not start on the page replaces a choice that also does not
    // start on it only when its object number is higher. With A (number 5, started before), then B
    // (9, on the page), then C (7, on the page), B replaces A and C replaces B.
    if ("first-starting-within-page".Equals(position) || "first-including-carryover".Equals(position)) 
    {
     theseAreLessThanOurs = false;
     if (qualifiedMarker == null) 
     {
      theseAreLessThanOurs = true;
     }
     else if (nextMarker.startsOnPage(currentPageNo)) 
     {
      if (qualifiedMarker.startsBeforePage(currentPageNo)) 
      {
       theseAreLessThanOurs = true;
      }
      else if (nextMarker.getObjectNumber() < qualifiedMarker.getObjectNumber()) 
      {
       theseAreLessThanOurs = true;
      }
     }
     else if (!qualifiedMarker.startsOnPage(currentPageNo) && nextMarker.getObjectNumber() > qualifiedMarker.getObjectNumber()) 
     {
      theseAreLessThanOurs = true;
     }
     if (theseAreLessThanOurs) 
     {
      qualifiedMarker = nextMarker;
     }
     
    }
    else if ("last-ending-within-page".Equals(position) || "last-starting-within-page".Equals(position)) 
    {
     theseAreLessThanOurs = false;
     if (qualifiedMarker == null) 
     {
      theseAreLessThanOurs = true;
     }
     else if (nextMarker.startsOnPage(currentPageNo)) 
     {
      if (qualifiedMarker.startsBeforePage(currentPageNo)) 
      {
       theseAreLessThanOurs = true;
      }
      else if (nextMarker.getObjectNumber() > qualifiedMarker.getObjectNumber()) 
      {
       theseAreLessThanOurs = true;
      }
     }
     else if (!qualifiedMarker.startsOnPage(currentPageNo) && nextMarker.getObjectNumber() > qualifiedMarker.getObjectNumber()) 
     {
      theseAreLessThanOurs = true;
     }
     if (theseAreLessThanOurs) 
     {
      qualifiedMarker = nextMarker;
     }
     
    }
   }
   if (qualifiedMarker!=null) 
   {
    return qualifiedMarker;
   }
   
   return null;
  }
  
  public int getNextMarkerSequence() 
  {
   return _markerSequenceCounter ++;
  }
  
  /// <summary>
  /// A null or empty name, or a null profile, is ignored.
  /// </summary>
  public void addColorProfile(string name, ColorProfile profile) 
  {
   if (name==null || name.Length==0 || profile == null) 
   {
    return;
   }
   _colorProfiles[name] = profile;
  }
  
  public Destination getDestination() 
  {
   return _destination;
  }
  
  public ShortHandPropertyExpander getExpander( int id ) 
  {
   return _expanderCache.get(id);
  }
  
  /// <summary>
  /// Returns the map for id, creating and storing it only when create is true; otherwise an id with
  /// no map yields null.
  /// </summary>
  private GenericMap getExpansionsForId( int id, bool create ) 
  {
   GenericMap expansionsForId = _cache[id];
   
   if (expansionsForId!=null) 
    return expansionsForId;
   
   if (!create) return null;
   
   expansionsForId = new GenericMap();
   _cache[id] = expansionsForId;
   return expansionsForId;
  }
  
  public xslfo.utils.BidiTypeResolver getBidiTypeResolver()
  {
   return this._bidiTypeResolver;
  }
  
  public xslfo.fonts.FontParser getFontParser()
  {
   return this._fontParser;
  }
  
  /// <summary>
  /// The same creator instance is populated with the new arguments and returned on every call, so a
  /// reference obtained earlier is the very object just repopulated; getBackgroundCreator works the
  /// same way.
  /// </summary>
  public BorderCreator getBorderCreator(ObjectWithAttributes source, ObjectWithAttributes area, Traits traits, SegmentListHolder block) 
  {
   _borderCreator.populate(source, area, traits, block);
   return _borderCreator;
  }
  
  public BackgroundCreator getBackgroundCreator(ObjectWithAttributes source, ObjectWithAttributes area, Traits traits, SegmentListHolder block, GenericList putBackgroundImagesHere ) 
  {
   _backgroundCreator.populate(source,area, traits, block, putBackgroundImagesHere);
   return _backgroundCreator;
  }
  
  /// <summary>
  /// When the user agent disables BIDI, the left-to-right formatter is always used. Otherwise,
  /// property 219 equal to "rl-tb" selects the right-to-left formatter with a right-to-left base
  /// level. Failing that, the right-to-left formatter is chosen as soon as any character in the
  /// unformatted lines' inline text resolves to AL or R, the Unicode bidi classes for right-to-left
  /// letters. Text with none of these gives the left-to-right formatter.
  /// </summary>
  public ITextFormatter getTextFormatter(LineSet lineset) 
  {
   if ( getDocument().getUserAgent().DisableBIDI ) 
   {
    return _textFormatterLTR;
   }
   
   bool containsLtrOrRtlProps = "rl-tb".Equals(lineset.get((short)219).getString(lineset)); 
   
   
   if (containsLtrOrRtlProps) 
   {
    _textFormatterRTL.setBaseEmbeddingLevel(xslfo.constants.eBaseEmbeddingLevel.rightToLeft);
    
    return _textFormatterRTL;
   }
   
   // The base level is stored on the shared right-to-left formatter, so each call overwrites the
   // level set by the previous one.
   _textFormatterRTL.setBaseEmbeddingLevel(xslfo.constants.eBaseEmbeddingLevel.leftToRight);
   if (lineset.getUnformattedLineCount()>0) 
   {
    BidiTypeResolver btr = getBidiTypeResolver();
    foreach (FOLine line in lineset.getUnformattedLines()) 
    {
     GenericList ins = line.getInlines();
     foreach (FOInline inline in ins)   
     {
      string str = inline.getText(this);
      if (str!=null && str.Length>0) 
      {
       foreach (char ch in str) 
       {
        BidiType bt = btr.getType(ch);
        if ( BidiType.AL == bt || BidiType.R == bt ) 
        {
         return _textFormatterRTL;
        }
       }
      }
     }
    }
   }
   
   return _textFormatterLTR;
  }
  
  public Justifier getJustifier() 
  {
   return _justifier;
  }
  
  /// <summary>
  /// These twelve getters return whatever makeMembers or setLineStackers stored; in an intermediate
  /// context built without setLineStackers they are null.
  /// </summary>
  public LineStacker getLineStackerMaxHeight000() 
  {
   return _lsMaxHeight000;
  }
  
  
  
  public LineStacker getLineStackerMaxHeight090() 
  {
   return _lsMaxHeight090;
  }
  
  public LineStacker getLineStackerMaxHeight180() 
  {
   return _lsMaxHeight180;
  }
  
  public LineStacker getLineStackerMaxHeight270() 
  {
   return _lsMaxHeight270;
  }
  
  
  public LineStacker getLineStackerFontHeight000() 
  {
   return _lsFontHeight000;
  }
  
  
  
  public LineStacker getLineStackerFontHeight090() 
  {
   return _lsFontHeight090;
  }
  
  public LineStacker getLineStackerFontHeight180() 
  {
   return _lsFontHeight180;
  }
  
  public LineStacker getLineStackerFontHeight270() 
  {
   return _lsFontHeight270;
  }
  
  
  public LineStacker getLineStackerLineHeight000() 
  {
   return _lsLineHeight000;
  }
  
  
  
  public LineStacker getLineStackerLineHeight090() 
  {
   return _lsLineHeight090;
  }
  
  public LineStacker getLineStackerLineHeight180() 
  {
   return _lsLineHeight180;
  }
  
  public LineStacker getLineStackerLineHeight270() 
  {
   return _lsLineHeight270;
  }
  
  
  public ShapingWrapper getShapingWrapper() 
  {
   return _shapingWrapper;
  }
  
  /// <summary>
  /// Resolved once through the document's font factory from a throwaway composite block carrying
  /// four properties (helvetica, 12pt, normal, normal), then cached.
  /// </summary>
  public ILogicalFontRO getFallbackFont() 
  {
   if ( _fallbackFont == null) 
   {
    IFontFactory ff = getDocument().getFontFactory();
    ObjectWithAttributes dummy = new FOCompositeBlock(this);
    dummy.addProperty((short)64,_factory.make((short)64,"helvetica"));
    dummy.addProperty((short)66,_factory.make((short)66,"12pt"));
    dummy.addProperty((short)71,_factory.make((short)71,"normal"));
    dummy.addProperty((short)69,_factory.make((short)69,"normal"));
    _fallbackFont = ff.getFont(dummy);
   }
   
   return _fallbackFont;
  }

  /// <summary>
  /// Created on the first call together with a freshly resolved font of the same four properties,
  /// which also replaces any cached fallback font; later calls return the same field.
  /// </summary>
  public PDFSignatureField getDigitalSignatureField() 
  {
   if ( _sig == null) 
   {
    IFontFactory ff = getDocument().getFontFactory();
    ObjectWithAttributes dummy = new FOCompositeBlock(this);
    dummy.addProperty((short)64,_factory.make((short)64,"helvetica"));
    dummy.addProperty((short)66,_factory.make((short)66,"12pt"));
    dummy.addProperty((short)71,_factory.make((short)71,"normal"));
    dummy.addProperty((short)69,_factory.make((short)69,"normal"));
    _fallbackFont = ff.getFont(dummy);
    _sig = new PDFSignatureField(this,_fallbackFont);
    _sig.setNumberIfZero(this);
   }
   
   return _sig;
  }
  
  public bool creatingPDFXFile() 
  {
   return _pdfx;
  }
  public void setCreatingPDFXFile(bool arg) 
  {
   _pdfx = arg;
  }
  
  public PDFXInfo getPDFXInfo() 
  {
   return _pdfInfo;
  }
  
  /// <summary>
  /// The argument is not consulted, so every caller gets the same shared helper; the other
  /// alignment getters below behave the same way.
  /// </summary>
  public VerticalAlignmentHelperForCompositeBlock getVerticalAlignmentHelper(FOCompositeBlock item) 
  {
   return _verticalAlignmentHelperForCompositeBlock;
  }
  
  public HorizontalAlignmentHelperForCompositeBlock getHorizontalAlignmentHelper(FOCompositeBlock item) 
  {
   return _horizontalAlignmentHelperForCompositeBlock;
  }
  
  public AlignmentHelperForLineSet getVerticalAlignmentHelper(LineSet item) 
  {
   return _alignmentHelperLS;
  }
  
  public InlineSpaceResolver getInlineSpaceResolver() 
  {
   return _inlineSpaceResolver;
  }
  
  
  public CollapsedBorderResolver getCollapsedBorderResolver() 
  {
   return _collapsedBorderResolver;
  }
  
  public SeparateBorderResolver getSeparateBorderResolver() 
  {
   return _separateBorderResolver;
  }
  
  
  public GenericList getWordList() 
  {
   return _wordList;
  }
  
  public GenericList getWrapperList() 
  {
   return _wrapperList;
  }
  
  /// <summary>
  /// Returns null for a key with no entries, whereas entriesForIndexKey creates and stores an empty
  /// list.
  /// </summary>
  public GenericList entriesForIndexKeyNoCreate(string key) 
  {
   GenericList entries = (GenericList)_index.getObject(key);
   return entries;
  }
  
  private GenericList entriesForIndexKey(string key) 
  {
   GenericList entries = (GenericList)_index.getObject(key);
   if (entries == null) 
   {
    entries = new GenericList();
    _index.Add(key,entries);
   }
   return entries;
  }
  
  
  
  /// <summary>
  /// Ignores a null or empty key. With startNewRange, an open-ended entry for the page is appended.
  /// Otherwise every open-ended entry for the key is updated with the page, newest first; if there
  /// are none nothing is updated, though an unknown key still gets an empty list stored.
  /// </summary>
  public void saveIndexEntry(string key, int logicalPageNumber, bool startNewRange) 
  {
   if (key!=null && key.Length>0) 
   {
    if (startNewRange) 
    {
     saveIndexEntry(key, logicalPageNumber);
    }
    else 
    {
     GenericList entries = entriesForIndexKey(key);
     // The walk runs over a reversed copy, so the stored order of the entries is left unchanged.
     GenericList reversed= new GenericList(entries);
     reversed.Reverse();
     foreach (IndexEntry entry in reversed) 
     {
      if (entry.isOpenEnded()) 
      {
       entry.update(logicalPageNumber);
      }
     }
    }
   }
  }
  
  private void saveIndexEntry(string key, int logicalPageNumber) 
  {
   if (key!=null && key.Length>0) 
   {
    GenericList entries = entriesForIndexKey(key);
    IndexEntry entry = new IndexEntryOpenEnded(logicalPageNumber);
    entries.push_back(entry);
   }
  }
  
  /// <summary>
  /// Appends a range entry tagged with id; saveIndexEntryRangeEnd finds it by that id under the
  /// same key.
  /// </summary>
  public void saveIndexEntryRangeStart(string key, string id, int logicalPageNumber) 
  {
   if (key!=null && key.Length>0) 
   {
    GenericList entries = entriesForIndexKey(key);
    IndexEntry entry = new IndexEntryRange(id,logicalPageNumber);
    entries.push_back(entry);
   }
  }
  
  /// <summary>
  /// Updates only the oldest entry under this key whose range matches id, then stops. With no
  /// match, which includes a range started under a different key, a warning is logged.
  /// </summary>
  public void saveIndexEntryRangeEnd(string key, string id, int logicalPageNumber) 
  {
   if (key!=null && key.Length>0) 
   {
    GenericList entries = entriesForIndexKey(key);
    bool found = false;
    foreach (IndexEntry entry in entries) 
    {
     if (entry.isRangeForId(id)) 
     {
      entry.update(logicalPageNumber);
      found = true;
      break;
     }
    }
    if (!found) 
    {
     Logger.getLogger().warning("error processing fo:end-index-range with id \""+id+"\" cannot find matching fo:begin-index-range");
    }
   }
  }
  
  /// <summary>
  /// Returns null when no catalog is set; createNewGradient below passes straight to the catalog.
  /// </summary>
  public NamedGState createNewGState(ResourceUsage resources, int alphaValue, bool stroking) 
  {
   if ( _catalog != null ) 
   {
    return _catalog.createNewGState(this, resources, alphaValue, stroking);
   }
   return null;
  }
  
  public ComplexPattern createNewGradient(ResourceUsage resources, bool radial, GenericList colors, GenericList bounds, GenericList coords) 
  {
   return _catalog.createNewGradient( resources, radial,colors, bounds, coords);
  }
  
  public void setEstimatedDepthInBodyRegion(int value) 
  {
   _estimatedDepthInBodyRegion  = value;
  }
  
  public int getEstimatedDepthInBodyRegion() 
  {
   return _estimatedDepthInBodyRegion;
  }
  
  /// <summary>
  /// Returns null for a null source, and also for one lacking property 271, which logs a warning. A
  /// counter is made once per name; later calls with the same name get that counter, and their
  /// other properties are not read. On creation, property 274 sets the start value, property 272
  /// equal to "true" sets postIncrement, and property 273 equal to "true" sets preIncrement.
  /// </summary>
  public CustomNumber getCustomNumber( xslfo.logical.ObjectWithAttributes source ) 
  {
   if ( source == null ) 
   {
    return null;
   }
   if (!source.hasProperty( (short)271) ) 
   {
    Logger.getLogger().warning("ibex:custom-counter element is missing the counter-name attribute");
    return null;
   }
   if ( _customNumbers == null) 
   {
    _customNumbers = new GenericMap();
   }
   
   string counterName = source.get((short)271).getString(source);
   CustomNumber counter = (CustomNumber) _customNumbers.getObject(counterName);
   if ( counter == null ) 
   {
    Logger.getLogger().info("creating custom number " + counterName);
    counter = new CustomNumber();
    _customNumbers.Add( counterName , counter);
    // The counter is registered before its properties are read, so if reading throws, the error is
    // logged and the counter stays registered with whatever was set so far.
    try {
     if (source.hasProperty((short)274)) 
     {
      int j = source.get((short)274).getInteger();
      counter.value = j;
     }
     if (source.hasProperty((short)272)) 
     {
      string preincr = source.get((short)272).getString(source);
      if ("true".Equals(preincr)) 
      {
       counter.postIncrement = true;
      }
     }
     if (source.hasProperty((short)273)) 
     {
      string postincr = source.get((short)273).getString(source);
      if ("true".Equals(postincr)) 
      {
       counter.preIncrement = true;
      }
     }
     
    }catch (Exception e) 
    {
     Logger.getLogger().warning(e);
    }
   }
   return counter;
  }
 
  public void setRunParameter( string paramName, string value ) 
  {
   _runParameters.Add( paramName, value);
  }
  
  public string getRunParameter( string paramName ) 
  {
   return (string)_runParameters.getObject( paramName );
  }
  
  /// <summary>
  /// Only an InternalFODocument with a renderer is asked to write; for any other document this does
  /// nothing.
  /// </summary>
  public void writeUnwrittenObjects() 
  {
   if (_document is xslfo.logical.InternalFODocument) 
   {
    
    InternalFODocument doc = (InternalFODocument)_document;
    Renderer rend = doc.getRenderer();
    if (rend!=null) 
    {
     rend.writeUnwrittenObjects();
    }
   }
  }
  
  /// <summary>
  /// A null or empty url is logged and nothing is stored; the map is created when the first entry
  /// is stored.
  /// </summary>
  public void addCredentials( string url, string username, string password, string domain ) 
  {
   if ( StringHelper.nullOrEmpty(url)) 
   {
    Logger.getLogger().warning("cannot add credentials for empty or null url");
    return;
   }
   Credentials c = new Credentials();
   c.userName = username;
   c.password = password;
   c.domain = domain;
   if ( _credentials == null ) 
   {
    _credentials = new GenericMap();
   }
   _credentials.Add( url, c);
  }
  
  /// <summary>
  /// Matching is by prefix: a stored key "img/" matches "img/a.png". If several keys match, the one
  /// returned is whichever the map enumerates first; a null url or no stored credentials gives
  /// null.
  /// </summary>
  public Credentials getCredentials( string url ) 
  {
   if ( _credentials == null || url == null) 
    return null;
   foreach (DictionaryEntry entry in _credentials) 
   {
    string testMask =(string) entry.Key;
    if (testMask!=null && url.StartsWith(testMask)) 
    {
     Credentials ret = (Credentials)entry.Value;
     return ret;
    }
   }
   return null;
  }
  
  public void writePotentiallyEncryptedStringAsUnicode( PDFObject obj, StringBuilder str  ) 
  {
   writePotentiallyEncryptedStringAsUnicode(obj,str.ToString());
  }
  
  /// <summary>
  /// The big-endian UTF-16 bytes are prefixed with the byte-order mark FE FF, so "A" becomes FE FF
  /// 00 41. When an encryptor is present, encryption covers the mark as well, and the framing then
  /// matches writePotentiallyEncryptedString.
  /// </summary>
  public void writePotentiallyEncryptedStringAsUnicode( PDFObject obj, string str  ) 
  {
   byte [] b2 = ByteHelper.getBytesBigEndianUnicode(str);
   byte[] bytes = new byte[b2.Length + 2];
   Array.Copy(b2,0,bytes,2,b2.Length);
   bytes[0]=(byte)254;
   bytes[1]=(byte)255;
   
   if ( _encryptor != null ) 
   {
    bytes = _encryptor.encryptStream(obj,bytes);
    write(Bytes.OPEN_ANGLE);
    write(toUnicode(bytes));
    write(Bytes.CLOSE_ANGLE);
   }
   else 
   {
    write(Bytes.OPEN_ROUND);
    _stream.Write(bytes,0,bytes.Length);
    _offset+=bytes.Length;
    write(Bytes.CLOSE_ROUND);
   }
  }

  
  /// <summary>
  /// Membership test on the list of blocks saved by saveActedOnPageBreak; saving the same block
  /// twice adds it twice.
  /// </summary>
  public bool alreadyActedOnThisPageBreak(FOBlock block) 
  {
   return (_pageBreaksWeHaveActedOn != null && _pageBreaksWeHaveActedOn.Contains(block));
  }
  
  public void saveActedOnPageBreak(FOBlock block) 
  {
   _pageBreaksWeHaveActedOn.push_back(block);
  }
  
  public xslfo.properties.NewFactory getFactory() 
  {
   return _factory;
  }
  
  /// <summary>
  /// Without a document, a new default agent is returned on each call, so settings made on it are
  /// not kept.
  /// </summary>
  public DocumentUserAgent getUserAgent() 
  {
   if (_document == null) 
   {
    return new DocumentUserAgent();
   }
   return _document.getUserAgent();
  }
  
  
 
}


	
	
}
