/*
 * Reads an XSL-FO stream and copies each node except comments and XML declarations into the
 * rendering context's intermediate format. makeNewReader rewinds a MemoryStream if needed, then
 * wraps the stream in a namespace-aware reader that expands entities, skips validation and has no
 * resolver. readXMLIntoIntermediateForm initialises the format's temporary file, feeds nodes in
 * with their line positions, finalises the format and closes the input stream.
 */
namespace ibex4.xml{using IXmlLineInfo=System.Xml.IXmlLineInfo;using XmlException=System.Xml.XmlException;using XmlNodeType=System.Xml.XmlNodeType;using XmlResolver=System.Xml.XmlResolver;using XmlTextReader=System.Xml.XmlTextReader;using XmlValidatingReader=System.Xml.XmlValidatingReader;using Logger_=ibex4.logging.Logger;using FODocument_Implementation=ibex4.logical.FODocument_Implementation;using IntermediateFormat=ibex4.intermediateformat.IntermediateFormat;
internal class IntermediateFormatCreator{public IntermediateFormatCreator(FODocument_Implementation document, System.IO.Stream documentStream){_document=document;_document_stream=documentStream;}private const int CHECK_TREE_SIZE_AFTER_INITIAL_VALUE=100;private const int CHECK_TREE_SIZE_INCREMENTAL_VALUE=100;
private const int REQUIRED_NODES_TO_RENDER=200;
/// <summary>
/// closeInputStreams closes the stream given to the constructor, so the caller cannot read it again
/// afterwards.
/// </summary>
private System.IO.Stream _document_stream;private System.Xml.XmlReader _fo_xml_reader;private ibex4.logical.FODocument_Implementation _document;private void closeInputStreams(){if(_document_stream!=null){_document_stream.Close();}}private System.Xml.XmlReader makeNewReader(ibex4.logical.DocumentBase doc){System.Xml.XmlReader reader=null;
// Only a MemoryStream is rewound; any other stream not at position zero is read from where it is,
// with a warning.
try{if(_document_stream.Position!=0){if(_document_stream is System.IO.MemoryStream){System.IO.MemoryStream stm=(System.IO.MemoryStream)_document_stream;stm.Position=0;}else{ibex4.logging.Logger.getLogger().warning("XML stream position at start of processing is not zero");}}}catch(System.Exception){
// streams that cannot report their position are read as they are
}
// This reads straight from the caller's stream, so the position check above decides where parsing
// begins.
System.Xml.XmlTextReader xmlproc=new System.Xml.XmlTextReader(_document_stream);
xmlproc.Normalization=true;
System.Xml.XmlValidatingReader val_reader=new System.Xml.XmlValidatingReader(xmlproc);
val_reader.Namespaces=true;
val_reader.EntityHandling=System.Xml.EntityHandling.ExpandEntities;val_reader.ValidationType=System.Xml.ValidationType.None;
// With XmlResolver set to null on both readers, no external DTD or entity is fetched while
// parsing.
reader=val_reader;xmlproc.XmlResolver=null;val_reader.XmlResolver=null;return reader;}public void readXMLIntoIntermediateForm(ibex4.renderer.RenderingContext rc){_fo_xml_reader=makeNewReader(_document);
XMLContext context=new XMLContext();context.document=_document;context.assembler=rc.getAssembler();IntermediateFormat iform=rc.getIntermediateFormat();iform.initialiseTempFile(rc);int node_count=0;
// On an XmlException the message is logged as severe and the exception rethrown. In that case
// closeInputStreams and finialise are never reached.
System.Diagnostics.Stopwatch sw=new System.Diagnostics.Stopwatch();sw.Start();try{System.Xml.IXmlLineInfo line_info=(System.Xml.IXmlLineInfo)_fo_xml_reader;while(_fo_xml_reader.Read()){if(_fo_xml_reader.NodeType!=System.Xml.XmlNodeType.Comment&&_fo_xml_reader.NodeType!=System.Xml.XmlNodeType.XmlDeclaration){iform.addXMLNode(rc,_fo_xml_reader,line_info.LineNumber,line_info.LinePosition);node_count++;}}sw.Stop();iform.finialise();}catch(System.Xml.XmlException e){ibex4.logging.Logger.getLogger().severe("XML Exception "+e.Message);throw e;}closeInputStreams();}}}
