/*
 * Loads an XSL-FO document from a stream into the rendering context's intermediate format. The
 * constructor only stores the document and stream; readXMLIntoIntermediateForm builds a
 * namespace-aware reader, initialises the intermediate temp file, copies each node except comments
 * and the XML declaration into it with its line and column, then finalises the file and closes the
 * stream.
 */
using System;
using System.IO;
using System.Xml;
using ibex4.xml;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.constants;
using ibex4.collections;

using ibex4.logical;
using ibex4.intermediateformat;

namespace ibex4.xml
{
 internal class SAXLoaderFO
 {
  private const int CHECK_TREE_SIZE_AFTER_INITIAL_VALUE = 100;
  private const int CHECK_TREE_SIZE_INCREMENTAL_VALUE = 100;
  private const int REQUIRED_NODES_TO_RENDER = 200;

  private Stream _documentStream;
  private XmlReader _templateReader;

  private InternalFODocument _document;

  public SAXLoaderFO(InternalFODocument document, Stream documentStream)
  {
   _document = document;
   _documentStream = documentStream;
  }

  private void closeInputStreams()
  {
   if (_documentStream != null)
   {
    _documentStream.Close();
   }
  }

  private XmlReader makeNewReader(DocumentBase doc)
  {
   XmlReader r = null;
   try
   {
    // A MemoryStream left part-read is rewound to the start; any other stream at a non-zero
    // position is read from where it is, with a warning. Reading Position on a non-seekable stream
    // throws, and the empty catch ignores that.
    if (_documentStream.Position != 0)
    {
     MemoryStream ms = _documentStream as MemoryStream;
     if (ms != null)
      ms.Position = 0;
     else
      Logger.getLogger().warning("XML stream position at start of processing is not zero");
    }
   }
   catch (Exception)
   {
   }

   r = new  XmlTextReader(_documentStream );

   XmlTextReader tr = r as XmlTextReader;
   // A null resolver here and on the wrapping reader stops external DTDs or entities from being
   // fetched.
   tr.XmlResolver = null;

   XmlValidatingReader xvr=new XmlValidatingReader(r);

   xvr.Namespaces = true;
   // Entities are expanded inline and no validation is done; the wrapper supplies these settings
   // and namespace handling.
   xvr.EntityHandling = EntityHandling.ExpandEntities;
   xvr.ValidationType = ValidationType.None;
   xvr.XmlResolver = null;
   r = xvr;

   return r;
  }

  public void readXMLIntoIntermediateForm()
  {
   _templateReader = makeNewReader(_document);

   XMLContext xc = new XMLContext();
   xc.document = _document;
   xc.rc = _document.getRC();
   xc.assembler = xc.rc.getAssembler();

   IntermediateFormat tempWriter = xc.rc.getIntermediateFormat();
   // The temp file must be initialised before any addXMLNode call and finalised after the last
   // one.
   tempWriter.initialiseTempFile(xc.rc);

   int count = 0;

   System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
   stopWatch.Start();
   try
   {
    // The reader also implements IXmlLineInfo, which gives the line and column recorded with each
    // node.
    IXmlLineInfo lineInfo = (IXmlLineInfo)_templateReader;

    while (_templateReader.Read())
    {
     if ((_templateReader.NodeType != XmlNodeType.Comment) &&
      (_templateReader.NodeType != XmlNodeType.XmlDeclaration))
     {
      tempWriter.addXMLNode(_templateReader, lineInfo.LineNumber, lineInfo.LinePosition);
      count++;
     }
    }

    stopWatch.Stop();
    tempWriter.finialise();
   }
   catch(System.Xml.XmlException e)
   {
    Logger.getLogger().severe("XML Exception " + e.Message);
    throw e;
   }
   // Reached only when reading and finalising succeed; after an XmlException the stream is not
   // closed here, and other exception types propagate without being logged.
   closeInputStreams();

  }
 }
}
