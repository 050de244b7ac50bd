/*
 * Sends XML element starts and ends to shared Tag handlers, looked up by unprefixed local name.
 * The constructor fills two inherited tables: _elements for XSL-FO element names and
 * _ibex_elements for elements in the extension namespace that getIsIbexNamespace recognises.
 * startElement picks the table by namespace and calls the tag's start. For an unknown element it
 * logs a warning and skips that element's content, and an element with visible="collapse" is
 * skipped without a warning. endElement finds the tag again, marks the object on top of the
 * context as completely loaded, then calls the tag's end. getAssembler fetches the document's
 * assembler once and caches it.
 */
namespace ibex4.xml{
using Logger_ = ibex4.logging.Logger;
using IntermediateFormat = ibex4.intermediateformat.IntermediateFormat;
using FODocument_Implementation = ibex4.logical.FODocument_Implementation;
using BasicLinkTag = ibex4.xml.tags.BasicLinkTag;

using BidiOverrideTag = ibex4.xml.tags.BidiOverrideTag;
using BlockContainerTag = ibex4.xml.tags.BlockContainerTag;
using BlockTag = ibex4.xml.tags.BlockTag;
using CharacterTag = ibex4.xml.tags.CharacterTag;
using ChangeBarBeginTag = ibex4.xml.tags.ChangeBarBeginTag;
using ChangeBarEndTag = ibex4.xml.tags.ChangeBarEndTag;
using ColorProfileTag = ibex4.xml.tags.ColorProfileTag;
using DeclarationsTag = ibex4.xml.tags.DeclarationsTag;
using ExternalGraphicTag = ibex4.xml.tags.ExternalGraphicTag;
using FloatTag = ibex4.xml.tags.FloatTag;
using FlowTag = ibex4.xml.tags.FlowTag;
using FootnoteBodyTag = ibex4.xml.tags.FootnoteBodyTag;
using FootnoteTag = ibex4.xml.tags.FootnoteTag;
using MarginaliaTag=ibex4.xml.tags.MarginaliaTag;
using MarginaliaBodyTag=ibex4.xml.tags.MarginaliaBodyTag;
using IbexDocumentBaseURLTag = ibex4.xml.tags.ibex.IbexDocumentBaseURLTag;
using IbexMaskTag = ibex4.xml.tags.ibex.IbexMaskTag;
using IbexVersionTag = ibex4.xml.tags.ibex.IbexVersionTag;
using IndexKeyReferenceTag = ibex4.xml.tags.IndexKeyReferenceTag;
using IndexPageCitationListSeparatorTag = ibex4.xml.tags.IndexPageCitationListSeparatorTag;
using IndexPageCitationListTag = ibex4.xml.tags.IndexPageCitationListTag;
using IndexPageCitationRangeSeparatorTag = ibex4.xml.tags.IndexPageCitationRangeSeparatorTag;
using IndexPageNumberPrefixTag = ibex4.xml.tags.IndexPageNumberPrefixTag;
using IndexPageNumberSuffixTag = ibex4.xml.tags.IndexPageNumberSuffixTag;
using IndexRangeBeginTag = ibex4.xml.tags.IndexRangeBeginTag;
using IndexRangeEndTag = ibex4.xml.tags.IndexRangeEndTag;
using InitialPropertySetTag = ibex4.xml.tags.InitialPropertySetTag;
using InlineContainerTag = ibex4.xml.tags.InlineContainerTag;
using InlineTag = ibex4.xml.tags.InlineTag;
using InstreamForeignObjectTag = ibex4.xml.tags.InstreamForeignObjectTag;
using LeaderTag = ibex4.xml.tags.LeaderTag;
using ListBlockTag = ibex4.xml.tags.ListBlockTag;
using ListItemBodyTag = ibex4.xml.tags.ListItemBodyTag;
using ListItemLabelTag = ibex4.xml.tags.ListItemLabelTag;
using ListItemTag = ibex4.xml.tags.ListItemTag;
using MarkerTag = ibex4.xml.tags.MarkerTag;
using PageNumberCitationLastTag = ibex4.xml.tags.PageNumberCitationLastTag;
using PageNumberCitationTag = ibex4.xml.tags.PageNumberCitationTag;
using PageNumberTag = ibex4.xml.tags.PageNumberTag;
using RetrieveMarkerTag = ibex4.xml.tags.RetrieveMarkerTag;
using RetrieveTableMarkerTag = ibex4.xml.tags.RetrieveTableMarkerTag;
using ScalingValueCitationTag = ibex4.xml.tags.ScalingValueCitationTag;
using Tag = ibex4.xml.tags.Tag;
using TableAndCaptionTag = ibex4.xml.tags.TableAndCaptionTag;
using TableBodyTag = ibex4.xml.tags.TableBodyTag;
using TableCaptionTag = ibex4.xml.tags.TableCaptionTag;
using TableCellTag = ibex4.xml.tags.TableCellTag;
using TableColumnTag = ibex4.xml.tags.TableColumnTag;
using TableFooterTag = ibex4.xml.tags.TableFooterTag;
using TableHeaderTag = ibex4.xml.tags.TableHeaderTag;
using TableRowTag = ibex4.xml.tags.TableRowTag;
using TableTag = ibex4.xml.tags.TableTag;
using TitleTag = ibex4.xml.tags.TitleTag;
using WrapperTag = ibex4.xml.tags.WrapperTag;

/// <summary>
/// _cachedAssembler stays null until getAssembler first runs; _document is fixed by the constructor
/// and is the source of that assembler.
/// </summary>
internal class ElementHandler:XMLLoader{private ibex4.renderer.Assembler _cachedAssembler;private ibex4.collections.GenericList _listForCleanControlCodes=new ibex4.collections.GenericList();private System.Text.StringBuilder _bufferForCleanControlCodes=new System.Text.StringBuilder();private FODocument_Implementation _document;private System.Collections.Stack _foStack=new System.Collections.Stack();
/// <summary>
/// Each key holds one Tag instance, reused for every element of that name, so any state a tag keeps
/// is shared across elements. Keys carry no prefix, matching the prefix stripping in getTag.
/// </summary>
public ElementHandler(FODocument_Implementation document){_document=document;_elements["block"]=new BlockTag();_elements["basic-link"]=new BasicLinkTag();_elements["block-container"]=new BlockContainerTag();_elements["bidi-override"]=new BidiOverrideTag();_elements["character"]=new CharacterTag();_elements["color-profile"]=new ColorProfileTag();_elements["change-bar-begin"]=new ChangeBarBeginTag();_elements["change-bar-end"]=new ChangeBarEndTag();_elements["external-graphic"]=new ExternalGraphicTag();
_elements["declarations"]=new DeclarationsTag();_elements["flow"]=new FlowTag();_elements["footnote"]=new FootnoteTag();_elements["footnote-body"]=new FootnoteBodyTag();_elements["marginalia"]=new MarginaliaTag();_elements["marginalia-body"]=new MarginaliaBodyTag();_elements["float"]=new FloatTag();_elements["inline"]=new InlineTag();_elements["inline-container"]=new InlineContainerTag();_elements["initial-property-set"]=new InitialPropertySetTag();_elements["leader"]=new LeaderTag();_elements["list-block"]=new ListBlockTag();_elements["list-item"]=new ListItemTag();_elements["list-item-body"]=new ListItemBodyTag();_elements["list-item-label"]=new ListItemLabelTag();_elements["marker"]=new MarkerTag();_elements["title"]=new TitleTag();_elements["table-and-caption"]=new TableAndCaptionTag();_elements["table-caption"]=new TableCaptionTag();_elements["instream-foreign-object"]=new InstreamForeignObjectTag();
_elements["page-number"]=new PageNumberTag();_elements["page-number-citation"]=new PageNumberCitationTag();_elements["page-number-citation-last"]=new PageNumberCitationLastTag();_elements["retrieve-marker"]=new RetrieveMarkerTag();_elements["retrieve-table-marker"]=new RetrieveTableMarkerTag();_elements["scaling-value-citation"]=new ScalingValueCitationTag();_elements["table"]=new TableTag();_elements["table-body"]=new TableBodyTag();_elements["table-header"]=new TableHeaderTag();_elements["table-footer"]=new TableFooterTag();_elements["table-column"]=new TableColumnTag();_elements["table-cell"]=new TableCellTag();_elements["table-row"]=new TableRowTag();_elements["wrapper"]=new WrapperTag();_elements["index-range-begin"]=new IndexRangeBeginTag();_elements["index-range-end"]=new IndexRangeEndTag();_elements["index-page-citation-list"]=new IndexPageCitationListTag();_elements["index-key-reference"]=new IndexKeyReferenceTag();_elements["index-page-number-prefix"]=new IndexPageNumberPrefixTag();_elements["index-page-number-suffix"]=new IndexPageNumberSuffixTag();_elements["index-page-citation-list-separator"]=new IndexPageCitationListSeparatorTag();_elements["index-page-citation-range-separator"]=new IndexPageCitationRangeSeparatorTag();
// Extension elements live in their own table, so an extension name can match an XSL-FO name
// without replacing the FO handler.
_ibex_elements["version"]=new IbexVersionTag();_ibex_elements["mask"]=new IbexMaskTag();_ibex_elements["document-base-url"]=new IbexDocumentBaseURLTag();
_ibex_elements["custom-counter"]=new ibex4.xml.tags.ibex.IbexCustomCounterTag();_ibex_elements["custom-counter-max"]=new ibex4.xml.tags.ibex.IbexCustomCounterMaxTag();}public ibex4.logical.FODocument_Implementation getDocument(){return _document;}
/// <summary>
/// The namespace URI alone decides which table is searched; a namespace that is neither FO nor the
/// extension one gives null. The prefix is removed first, so "fo:block" is looked up as "block",
/// and a null result makes startElement treat the element as unsupported.
/// </summary>
private ibex4.xml.tags.Tag getTag(ibex4.renderer.RenderingContext rc,string namespace_uri,XMLContext context,string localname,ibex4.collections.GenericMap attrs){ibex4.xml.tags.Tag tag=null;IntermediateFormat iform=rc.getIntermediateFormat();if(iform.getIsFONamespace(namespace_uri)){tag=(ibex4.xml.tags.Tag)_elements[ibex4.utils.helpers.XMLHelper.removePrefix(localname)];}else if(iform.getIsIbexNamespace(namespace_uri)){tag=(ibex4.xml.tags.Tag)_ibex_elements[ibex4.utils.helpers.XMLHelper.removePrefix(localname)];}return tag;}
/// <summary>
/// The collapse test applies only when a tag was found and attributes exist. Skipping the rest of
/// the element stops its children from reaching startElement, so no FO objects are built for any of
/// them.
/// </summary>
public void startElement(ibex4.renderer.RenderingContext rc, string namespace_uri, XMLContext context, ibex4.collections.GenericMap attrs){ibex4.xml.tags.Tag tag=getTag(rc,namespace_uri,context,context.getLocalName(),attrs);bool collapse=false;if(tag!=null&&attrs!=null){string vs=attrs.getString("visible");if(vs!=null){if("collapse".Equals(vs)){tag=null;collapse=true;}}}if(tag!=null){tag.start(rc,context,attrs);}else{if(!collapse){ibex4.logging.Logger.getLogger().warning(context.getXMLLocation()+" element '"+context.getLocalName()+"' is not a supported XSL-FO element and will be skipped");}context.current_itr.skipRestOfCurrentElement();}
}public void endElement(ibex4.renderer.RenderingContext rc, XMLContext context, string unused_moved_to_context_localname){
// The name comes from the context, not from the unused parameter. The FO table is searched first,
// whatever the namespace, and the extension table is tried only when that gives null and the
// current namespace is the extension one.
ibex4.xml.tags.Tag tag=(ibex4.xml.tags.Tag)_elements[context.getLocalName()];if(tag==null){string namespace_uri=context.current_itr.getNamespaceURI();IntermediateFormat iform=rc.getIntermediateFormat();if(iform.getIsIbexNamespace(namespace_uri)){tag=(ibex4.xml.tags.Tag)_ibex_elements.getObject(context.getLocalName());}}if(tag!=null){ibex4.logical.ObjectWithAttributes obj=context.peek();obj.setCompletelyLoaded(true);
// The object at the top of the context is flagged as loaded before tag.end runs, so end already
// sees it as complete; peek leaves it on the stack.
tag.end(rc,context);}
}public ibex4.renderer.Assembler getAssembler(){if(_cachedAssembler==null){_cachedAssembler=getDocument().getRC().getAssembler();}return _cachedAssembler;}}}
