/*
 * A word that is never reported as whitespace and uses the WordBase writer unchanged; construction
 * passes straight to WordBase.
 */
namespace ibex4.formattingobjects.inline {
internal class PCDATA_IdAnchor:WordBase,ibex4.interfaces.IPDFWritable {
public PCDATA_IdAnchor(ibex4.renderer.RenderingContext rc,float fs,ibex4.logical.LogicalPage page):base(rc,fs,page) {
}
public override ibex4.interfaces.IPDFWriter getWriter() {
return base.getWriter();
}
public override bool getIsWhitespace() {
return false;
}}
}
