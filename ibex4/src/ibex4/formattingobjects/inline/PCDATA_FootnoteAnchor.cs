/*
 * Inline character data that also holds the number of the footnote it cites; the number is fixed
 * by the constructor and read back through getFootnoteNumber.
 */
namespace ibex4.formattingobjects.inline {
internal class PCDATA_FootnoteAnchor:PCDATA,ibex4.interfaces.IPDFWritable {
private int _footnoteNumber;
public PCDATA_FootnoteAnchor(ibex4.renderer.RenderingContext rc,float fs,ibex4.logical.LogicalPage page,int footnoteNumber):base(rc,fs,page) {
_footnoteNumber=footnoteNumber;
}
public override bool getIsWhitespace() {
return false;
}

public int getFootnoteNumber() {
return _footnoteNumber;
}

public override ibex4.interfaces.IPDFWriter getWriter() {
// An anchor with no letters gets the NullWriter instance in place of the base PCDATA writer.
if(((getLetterCount()==0)))
{
return ibex4.destinations.pdf.writers.NullWriter.getInstance();
}
return base.getWriter();
}}
}
