namespace ibex4.svg.nodewriters {
internal class UseNodeWriter:NodeWriter {
public override void write(SvgRenderer rend,ibex4.svg.nodes.Node node,int z_index,bool first_pass) {
// Nodes with no info or no tree have nothing to resolve the reference against, so they draw
// nothing.
if(((((object)node.getInfo())==((object)null))||(((object)node.getInfo().tree)==((object)null)))) {
return;
}
string href=node.getString(((string)"xlink:href"));
if(((((object)href)==((object)null))||(href.Length==0))) {
ibex4.logging.Logger.getLogger().info("<use> element has missing or null xlink:href");
return;
}
// Only a leading "#" is stripped, so "#a" and "a" both look up the id "a".
href=ibex4.utils.helpers.StringHelper.removeLeading(href,"#");
ibex4.svg.nodes.Node referenced=node.getInfo().tree.findUsedNode(href);
if(((object)referenced==((object)null))) {
ibex4.logging.Logger.getLogger().info((("cannot find referenced node for <use> element, xlink:href=\""+href)+"\""));
return;
}
// Svg and symbol targets need their own viewport handling; every other element type goes through
// writeSimple.
if(((object)((object)referenced) is ibex4.svg.nodes.SvgNode)) {
writeUsingSvg(rend,((ibex4.svg.nodes.UseNode)(((object)node))),((ibex4.svg.nodes.SvgNode)(((object)referenced))),z_index,first_pass);
return;
}
if(((object)((object)referenced) is ibex4.svg.nodes.SymbolNode)) {
writeUsingSymbol(rend,((ibex4.svg.nodes.UseNode)(((object)node))),((ibex4.svg.nodes.SymbolNode)(((object)referenced))),z_index,first_pass);
return;
}
writeSimple(rend,((ibex4.svg.nodes.UseNode)(((object)node))),referenced,z_index,first_pass);
}

/// <summary>
/// Output has the form "translate(x,y)" with both values passed through SvgRenderer.round.
/// </summary>
private string makeTranslateString(float x,float y) {
System.Text.StringBuilder line=new System.Text.StringBuilder();
line.Append("translate(").Append(SvgRenderer.round(x)).Append(",").Append(SvgRenderer.round(y)).Append(")");
return line.ToString();
}

/// <summary>
/// Draws the target inside a synthetic group that carries the use element's attributes and an extra
/// translation.
/// </summary>
private void writeSimple(SvgRenderer rend,ibex4.svg.nodes.UseNode use_node,ibex4.svg.nodes.Node referenced,int z_index,bool first_pass) {
// x, y, width, height and xlink:href are removed from the copy because the group would otherwise
// reapply them. The use element's own map is left untouched.
ibex4.collections.GenericMap attrs=null;
if(((((object)use_node.getAttributes())!=((object)null))))
{
attrs=new ibex4.collections.GenericMap(use_node.getAttributes());
attrs.remove("x");
attrs.remove("y");
attrs.remove("width");
attrs.remove("height");
attrs.remove("xlink:href");
}
ibex4.svg.nodes.GNode group=new ibex4.svg.nodes.GNode();
group.setAttributesAndInfo(use_node.getInfo(),attrs);
group.setParent(use_node.getParentNode());
float x=use_node.getX();
float y=use_node.getY();
string translate=makeTranslateString(x,y);
string transform=""; 
// The translate goes after any existing transform, so x and y are measured in the use element's
// transformed space. For example, "scale(2)" with x=5 becomes "scale(2) translate(5,0)", which
// moves the content by 10.
if(((group.getHasTransform()))){ 
transform=group.getString("transform","")+" "+translate;
} 
else 
{ 
transform=translate; 
}
group.setAttribute("transform",transform);
group.addChild(referenced);
NodeWriter writer=NodeWriterFactory.getWriter(group);
if(((object)writer!=((object)null)))
{
writer.write(rend,group,z_index,first_pass);
}
}

/// <summary>
/// A symbol is drawn as a new svg node that takes the symbol's attributes and children. The result
/// is wrapped in the same translated group used by writeSimple.
/// </summary>
private void writeUsingSymbol(SvgRenderer rend,ibex4.svg.nodes.UseNode use_node,ibex4.svg.nodes.SymbolNode referenced,int z_index,bool first_pass) {
ibex4.collections.GenericMap attrs=null;
if(((((object)use_node.getAttributes())!=((object)null))))
{
attrs=new ibex4.collections.GenericMap(use_node.getAttributes());
attrs.remove("x");
attrs.remove("y");
attrs.remove("width");
attrs.remove("height");
attrs.remove("xlink:href");
}
ibex4.svg.nodes.GNode group=new ibex4.svg.nodes.GNode();
group.setAttributesAndInfo(use_node.getInfo(),attrs);
float x=use_node.getX();
float y=use_node.getY();
string translate=makeTranslateString(x,y);
string transform=""; 
if(((group.getHasTransform()))){ 
transform=group.getString("transform","")+" "+translate;
} 
else 
{ 
transform=translate; 
}
group.setAttribute("transform",transform);
ibex4.svg.nodes.SvgNode svg=new ibex4.svg.nodes.SvgNode();
svg.setAttributesAndInfo(use_node.getInfo(),referenced.getAttributes());
string width=use_node.getString("width","");
string height=use_node.getString("height","");
// A width or height that is missing or empty defaults to "100%".
if(((((object)width)==((object)null))||(width.Length==0)))
{
width="100%";
}
if(((((object)height)==((object)null))||(height.Length==0)))
{
height="100%";
}
svg.setAttribute("width",width);
svg.setAttribute("height",height);
// The symbol's child nodes are added to the new svg node as they are; no copies are made here.
foreach (ibex4.svg.nodes.Node child in referenced.getChildren())
{
svg.addChild(child);
}
group.setParent(use_node.getParentNode());
group.addChild(svg);
NodeWriter writer=NodeWriterFactory.getWriter(group);
if(((object)writer!=((object)null)))
{
writer.write(rend,group,z_index,first_pass);
}
}

/// <summary>
/// The referenced svg keeps its own attributes. Only width and height from the use element replace
/// them.
/// </summary>
private void writeUsingSvg(SvgRenderer rend,ibex4.svg.nodes.UseNode use_node,ibex4.svg.nodes.SvgNode referenced_svg,int z_index,bool first_pass) {
ibex4.collections.GenericMap attrs=null;
if(((((object)use_node.getAttributes())!=((object)null))))
{
attrs=new ibex4.collections.GenericMap(use_node.getAttributes());
attrs.remove("x");
attrs.remove("y");
attrs.remove("width");
attrs.remove("height");
attrs.remove("xlink:href");
}
ibex4.svg.nodes.GNode group=new ibex4.svg.nodes.GNode();
group.setAttributesAndInfo(use_node.getInfo(),attrs);
float x=use_node.getX();
float y=use_node.getY();
string translate=makeTranslateString(x,y);
string transform=""; 
if(((group.getHasTransform()))){ 
transform=group.getString("transform","")+" "+translate;
} 
else 
{ 
transform=translate; 
}
group.setAttribute("transform",transform);
group.setParent(use_node.getParentNode());
group.addChild(referenced_svg);
string width;
// These values are written onto the referenced node itself, so any later drawing of that node sees
// the overridden size.
if(((use_node.getHas("width"))))
{
width=use_node.getString("width","");
referenced_svg.setAttribute("width",width);
}
string height;
if(((use_node.getHas("height"))))
{
height=use_node.getString("height","");
referenced_svg.setAttribute("height",height);
}
NodeWriter writer=NodeWriterFactory.getWriter(group);
if(((object)writer!=((object)null)))
{
writer.write(rend,group,z_index,first_pass);
}
}
}
}
namespace ibex4.config {
/// <summary>
/// Non-const fields here are static and writable, so changing one affects every document rendered
/// afterwards in the process.
/// </summary>
internal class UserAgentDefaults {
public static readonly string MinimumWidth="1cm";
public static bool PreferColumnsSpannedOverWidthOnCells=true;
public const int IMAGE_QUALITY_DEFAULT=100;
public static bool SecurityEnableDigitalSigning=false;
public static bool LinkToFirstPageOfIDBlockNotLast=true;
public static bool LogFontRegistryDetails=false;
public static readonly string DefaultForegroundColor="black";
public static bool DisableImageCaching=false;
public static bool LogFontMatchingProcess=false;
}}
namespace ibex4.versioning {
internal class XVersion {
private static string _buildIndependentVersion="4.8.6.2";
public static readonly string BUILD_RELEASE_DATE="2014-12-20";
private static readonly string BUILD_SVN="$LastChangedRevision: 8438 $";
private static readonly string BUILD_SVN_PREFIX="$LastChangedRevision: ";
private static bool _evaluation=true;
private static bool _checkedLicense=false;
private static string _infoVersion="";
/// <summary>
/// Builds the info string once. For example, the revision text "$LastChangedRevision: 8438 $" loses
/// its prefix to give "8438 $". Dropping the last two characters then gives "8438", which is
/// appended as "/8438".
/// </summary>
static XVersion() {
System.Text.StringBuilder builder=new System.Text.StringBuilder("Ibex PDF Creator ");
builder.Append(_buildIndependentVersion);
if(((((((object)BUILD_SVN)!=((object)null))&&(BUILD_SVN.StartsWith(BUILD_SVN_PREFIX))))))
{
int start=BUILD_SVN_PREFIX.Length;
int length=(BUILD_SVN.Length-BUILD_SVN_PREFIX.Length);
string revision=BUILD_SVN.Substring(start,length);
// A revision of two characters or fewer is left out entirely.
if(((((((object)revision)!=((object)null))&&(revision.Length>2))))){
revision=revision.Substring(0,(revision.Length-2));
builder.Append("/").Append(revision);
}
}
builder.Append(" [.NET 4.0]");
builder.Append("P");
_infoVersion=builder.ToString();
}
/// <summary>
/// Until GetEvaluation has run, this string has no licence suffix.
/// </summary>
public static string getInfoVersion() {
return _infoVersion;
}

public static string GetVersionNumber() {
return _buildIndependentVersion;
}

public static string GetBuildIndependentVersion() {
return _buildIndependentVersion;
}

/// <summary>
/// The check runs at most once per process, under the lock. After it, the result and the
/// info-string suffix are fixed.
/// </summary>
public static bool GetEvaluation() {
lock(_lock){
if(!_checkedLicense)
{
try
{
// Defaults to licensed. Any failure from checkLicense, other than an upgrade request, switches to
// evaluation.
_evaluation=false;
ibex4.licensing.OldGenerator.checkLicense();
}
catch(ibex4.exceptions.UpgradeRequiredException upgrade)
{
// An upgrade request propagates and leaves _checkedLicense false, so the next call checks again.
throw upgrade;
}
catch(System.Exception)
{
_evaluation=true;
}
if(_evaluation)
{
ibex4.licensing.LicensedObject lobj=new ibex4.licensing.LicensedObject();
lobj.validateLicense();
}
// Set before the suffix is appended, so "/Evaluation" or "/R" is added exactly once.
_checkedLicense=true;
if(_evaluation)
{
_infoVersion+="/Evaluation";
}
else if(ibex4.licensing.OldGenerator.getRuntimeLicensed())
{
_infoVersion+="/R";
}
}
}
return _evaluation;
}
private static byte[] _lock=new byte[0];
}}
namespace ibex4.reading.viewerpreferences {
internal class ViewerPreferencesReader:XMLEventReader {
public ViewerPreferencesReader() {
_eventMap.Add(("viewer-preferences"),(new ViewerPreferencesEventHandler()));
}

/// <summary>
/// Reads from the intermediate format's viewer-preferences stream instead of the main one.
/// </summary>
protected override ibex4.intermediateformat.IFIterator getIterator(ibex4.intermediateformat.IntermediateFormat iform) {
return iform.getViewerPreferencesIterator();    
}

/// <summary>
/// Reading stops once the element built by ViewerPreferencesEventHandler comes back as the node.
/// </summary>
protected override bool finished(ibex4.logical.ObjectWithAttributes node) {
return((object)node is ibex4.formattingobjects.ViewerPreferencesNode);
}}

internal class ViewerPreferencesEventHandler:XMLEventHandler {
public override void OnStart(ibex4.renderer.RenderingContext rc,XMLEvent evnt) {
// The node is registered on the rendering context before its properties are read, and pushed last
// so that nested content attaches to it.
ibex4.formattingobjects.ViewerPreferencesNode node=new ibex4.formattingobjects.ViewerPreferencesNode(rc);
rc.setViewerPreferencesNode(node);
node.createProperties(evnt.context,evnt.attrs);
evnt.context.push(node);
}}
}
namespace ibex4.fonts {
/// <summary>
/// Pairs a glyph name with the Unicode character for one WinAnsi code.
/// </summary>
internal struct WinAnsiEncodingPair {
public string _name;
public char _uni;
public WinAnsiEncodingPair(string astring,char uni) {
_name=astring;
_uni=uni;
}
public void set(string astring,char uni) {
_name=astring;
_uni=uni;
}}
internal class WinAnsiEncoding {
private static WinAnsiEncodingPair[] ansiToUnicode;
public const int FIRSTCODEUSED=32;
/// <summary>
/// Fills all 256 slots. Codes below FIRSTCODEUSED get "notdef" with character 0.
/// </summary>
static WinAnsiEncoding() {
ansiToUnicode=new WinAnsiEncodingPair[256];
WinAnsiEncodingPair pair;
pair._name="notdef";
pair._uni='\x0000';
for(int i=0;i<FIRSTCODEUSED;i++)
{
ansiToUnicode[i]._name=pair._name;
ansiToUnicode[i]._uni=pair._uni; 
}
ansiToUnicode[32].set("space",' ');
ansiToUnicode[33].set("exclam",'!');
ansiToUnicode[34].set("quotedbl",'\"');
ansiToUnicode[35].set("numbersign",'#');
ansiToUnicode[36].set("dollar",'$');
ansiToUnicode[37].set("percent",'%');
ansiToUnicode[38].set("ampersand",'&');
ansiToUnicode[39].set("quotesingle",'\'');
ansiToUnicode[40].set("parenleft",'(');
ansiToUnicode[41].set("parenright",')');
ansiToUnicode[42].set("asterisk",'*');
ansiToUnicode[43].set("plus",'+');
ansiToUnicode[44].set("comma",',');
ansiToUnicode[45].set("hyphen",'-');
ansiToUnicode[46].set("period",'.');
ansiToUnicode[47].set("slash",'/');
ansiToUnicode[48].set("zero",'0');
ansiToUnicode[49].set("one",'1');
ansiToUnicode[50].set("two",'2');
ansiToUnicode[51].set("three",'3');
ansiToUnicode[52].set("four",'4');
ansiToUnicode[53].set("five",'5');
ansiToUnicode[54].set("six",'6');
ansiToUnicode[55].set("seven",'7');
ansiToUnicode[56].set("eight",'8');
ansiToUnicode[57].set("nine",'9');
ansiToUnicode[58].set("colon",':');
ansiToUnicode[59].set("semicolon",';');
ansiToUnicode[60].set("less",'<');
ansiToUnicode[61].set("equal",'=');
ansiToUnicode[62].set("greater",'>');
ansiToUnicode[63].set("question",'?');
ansiToUnicode[64].set("at",'@');
ansiToUnicode[65].set("A",'A');
ansiToUnicode[66].set("B",'B');
ansiToUnicode[67].set("C",'C');
ansiToUnicode[68].set("D",'D');
ansiToUnicode[69].set("E",'E');
ansiToUnicode[70].set("F",'F');
ansiToUnicode[71].set("G",'G');
ansiToUnicode[72].set("H",'H');
ansiToUnicode[73].set("I",'I');
ansiToUnicode[74].set("J",'J');
ansiToUnicode[75].set("K",'K');
ansiToUnicode[76].set("L",'L');
ansiToUnicode[77].set("M",'M');
ansiToUnicode[78].set("N",'N');
ansiToUnicode[79].set("O",'O');
ansiToUnicode[80].set("P",'P');
ansiToUnicode[81].set("Q",'Q');
ansiToUnicode[82].set("R",'R');
ansiToUnicode[83].set("S",'S');
ansiToUnicode[84].set("T",'T');
ansiToUnicode[85].set("U",'U');
ansiToUnicode[86].set("V",'V');
ansiToUnicode[87].set("W",'W');
ansiToUnicode[88].set("X",'X');
ansiToUnicode[89].set("Y",'Y');
ansiToUnicode[90].set("Z",'Z');
ansiToUnicode[91].set("bracketleft",'[');
ansiToUnicode[92].set("backslash",'\\');
ansiToUnicode[93].set("bracketright",']');
ansiToUnicode[94].set("asciicircum",'^');
ansiToUnicode[95].set("underscore",'_');
ansiToUnicode[96].set("grave",'`');
ansiToUnicode[97].set("a",'a');
ansiToUnicode[98].set("b",'b');
ansiToUnicode[99].set("c",'c');
ansiToUnicode[100].set("d",'d');
ansiToUnicode[101].set("e",'e');
ansiToUnicode[102].set("f",'f');
ansiToUnicode[103].set("g",'g');
ansiToUnicode[104].set("h",'h');
ansiToUnicode[105].set("i",'i');
ansiToUnicode[106].set("j",'j');
ansiToUnicode[107].set("k",'k');
ansiToUnicode[108].set("l",'l');
ansiToUnicode[109].set("m",'m');
ansiToUnicode[110].set("n",'n');
ansiToUnicode[111].set("o",'o');
ansiToUnicode[112].set("p",'p');
ansiToUnicode[113].set("q",'q');
ansiToUnicode[114].set("r",'r');
ansiToUnicode[115].set("s",'s');
ansiToUnicode[116].set("t",'t');
ansiToUnicode[117].set("u",'u');
ansiToUnicode[118].set("v",'v');
ansiToUnicode[119].set("w",'w');
ansiToUnicode[120].set("x",'x');
ansiToUnicode[121].set("y",'y');
ansiToUnicode[122].set("z",'z');
ansiToUnicode[123].set("braceleft",'{');
ansiToUnicode[124].set("bar",'|');
ansiToUnicode[125].set("braceright",'}');
ansiToUnicode[126].set("asciitilde",'~');
// Codes 127, 129, 141, 143, 144, 149 and 157 all map to "bullet".
ansiToUnicode[127].set("bullet",'•');
ansiToUnicode[128].set("Euro",'€');
ansiToUnicode[129].set("bullet",'•');
ansiToUnicode[130].set("quotesinglbase",'‚');
ansiToUnicode[131].set("florin",'ƒ');
ansiToUnicode[132].set("quotedblbase",'„');
ansiToUnicode[133].set("ellipsis",'…');
ansiToUnicode[134].set("dagger",'†');
ansiToUnicode[135].set("daggerdbl",'‡');
ansiToUnicode[136].set("circumflex",'ˆ');
ansiToUnicode[137].set("perthousand",'‰');
ansiToUnicode[138].set("Scaron",'Š');
ansiToUnicode[139].set("guilsinglleft",'‹');
ansiToUnicode[140].set("OE",'Œ');
ansiToUnicode[141].set("bullet",'•');
ansiToUnicode[142].set("Zcaron",'Ž');
ansiToUnicode[143].set("bullet",'•');
ansiToUnicode[144].set("bullet",'•');
ansiToUnicode[145].set("quoteleft",'‘');
ansiToUnicode[146].set("quoteright",'’');
ansiToUnicode[147].set("quotedblleft",'“');
ansiToUnicode[148].set("quotedblright",'”');
ansiToUnicode[149].set("bullet",'•');
ansiToUnicode[150].set("endash",'–');
ansiToUnicode[151].set("emdash",'—');
ansiToUnicode[152].set("tilde",'˜');
ansiToUnicode[153].set("trademark",'™');
ansiToUnicode[154].set("scaron",'š');
ansiToUnicode[155].set("guilsinglright",'›');
ansiToUnicode[156].set("oe",'œ');
ansiToUnicode[157].set("bullet",'•');
ansiToUnicode[158].set("zcaron",'ž');
ansiToUnicode[159].set("Ydieresis",'Ÿ');
// Code 160 is named "space", and code 173 is named "hyphen". Both keep their own distinct
// characters.
ansiToUnicode[160].set("space",' ');
ansiToUnicode[161].set("exclamdown",'¡');
ansiToUnicode[162].set("cent",'¢');
ansiToUnicode[163].set("sterling",'£');
ansiToUnicode[164].set("currency",'¤');
ansiToUnicode[165].set("yen",'¥');
ansiToUnicode[166].set("brokenbar",'¦');
ansiToUnicode[167].set("section",'§');
ansiToUnicode[168].set("dieresis",'¨');
ansiToUnicode[169].set("copyright",'©');
ansiToUnicode[170].set("ordfeminine",'ª');
ansiToUnicode[171].set("guillemotleft",'«');
ansiToUnicode[172].set("logicalnot",'¬');
ansiToUnicode[173].set("hyphen",'\u00AD');
ansiToUnicode[174].set("registered",'®');
ansiToUnicode[175].set("macron",'¯');
ansiToUnicode[176].set("degree",'°');
ansiToUnicode[177].set("plusminus",'±');
ansiToUnicode[178].set("twosuperior",'²');
ansiToUnicode[179].set("threesuperior",'³');
ansiToUnicode[180].set("acute",'´');
ansiToUnicode[181].set("mu",'µ');
ansiToUnicode[182].set("paragraph",'¶');
ansiToUnicode[183].set("periodcentered",'·');
ansiToUnicode[184].set("cedilla",'¸');
ansiToUnicode[185].set("onesuperior",'¹');
ansiToUnicode[186].set("ordmasculine",'º');
ansiToUnicode[187].set("guillemotright",'»');
ansiToUnicode[188].set("onequarter",'¼');
ansiToUnicode[189].set("onehalf",'½');
ansiToUnicode[190].set("threequarters",'¾');
ansiToUnicode[191].set("questiondown",'¿');
ansiToUnicode[192].set("Agrave",'À');
ansiToUnicode[193].set("Aacute",'Á');
ansiToUnicode[194].set("Acircumflex",'Â');
ansiToUnicode[195].set("Atilde",'Ã');
ansiToUnicode[196].set("Adieresis",'Ä');
ansiToUnicode[197].set("Aring",'Å');
ansiToUnicode[198].set("AE",'Æ');
ansiToUnicode[199].set("Ccedilla",'Ç');
ansiToUnicode[200].set("Egrave",'È');
ansiToUnicode[201].set("Eacute",'É');
ansiToUnicode[202].set("Ecircumflex",'Ê');
ansiToUnicode[203].set("Edieresis",'Ë');
ansiToUnicode[204].set("Igrave",'Ì');
ansiToUnicode[205].set("Iacute",'Í');
ansiToUnicode[206].set("Icircumflex",'Î');
ansiToUnicode[207].set("Idieresis",'Ï');
ansiToUnicode[208].set("Eth",'Ð');
ansiToUnicode[209].set("Ntilde",'Ñ');
ansiToUnicode[210].set("Ograve",'Ò');
ansiToUnicode[211].set("Oacute",'Ó');
ansiToUnicode[212].set("Ocircumflex",'Ô');
ansiToUnicode[213].set("Otilde",'Õ');
ansiToUnicode[214].set("Odieresis",'Ö');
ansiToUnicode[215].set("multiply",'×');
ansiToUnicode[216].set("Oslash",'Ø');
ansiToUnicode[217].set("Ugrave",'Ù');
ansiToUnicode[218].set("Uacute",'Ú');
ansiToUnicode[219].set("Ucircumflex",'Û');
ansiToUnicode[220].set("Udieresis",'Ü');
ansiToUnicode[221].set("Yacute",'Ý');
ansiToUnicode[222].set("Thorn",'Þ');
ansiToUnicode[223].set("germandbls",'ß');
ansiToUnicode[224].set("agrave",'à');
ansiToUnicode[225].set("aacute",'á');
ansiToUnicode[226].set("acircumflex",'â');
ansiToUnicode[227].set("atilde",'ã');
ansiToUnicode[228].set("adieresis",'ä');
ansiToUnicode[229].set("aring",'å');
ansiToUnicode[230].set("ae",'æ');
ansiToUnicode[231].set("ccedilla",'ç');
ansiToUnicode[232].set("egrave",'è');
ansiToUnicode[233].set("eacute",'é');
ansiToUnicode[234].set("ecircumflex",'ê');
ansiToUnicode[235].set("edieresis",'ë');
ansiToUnicode[236].set("igrave",'ì');
ansiToUnicode[237].set("iacute",'í');
ansiToUnicode[238].set("icircumflex",'î');
ansiToUnicode[239].set("idieresis",'ï');
ansiToUnicode[240].set("eth",'ð');
ansiToUnicode[241].set("ntilde",'ñ');
ansiToUnicode[242].set("ograve",'ò');
ansiToUnicode[243].set("oacute",'ó');
ansiToUnicode[244].set("ocircumflex",'ô');
ansiToUnicode[245].set("otilde",'õ');
ansiToUnicode[246].set("odieresis",'ö');
ansiToUnicode[247].set("divide",'÷');
ansiToUnicode[248].set("oslash",'ø');
ansiToUnicode[249].set("ugrave",'ù');
ansiToUnicode[250].set("uacute",'ú');
ansiToUnicode[251].set("ucircumflex",'û');
ansiToUnicode[252].set("udieresis",'ü');
ansiToUnicode[253].set("yacute",'ý');
ansiToUnicode[254].set("thorn",'þ');
ansiToUnicode[255].set("ydieresis",'ÿ');
}

/// <summary>
/// Returns the character as an int. A code outside 0..255 throws IndexOutOfRangeException.
/// </summary>
public static int getUnicodeForAnsi(int ansi) {
return ansiToUnicode[ansi]._uni;
}

public static int size() {
return ansiToUnicode.Length;
}

public static string getUnicodeNameForAnsi(int ansi) {
return ansiToUnicode[ansi]._name;
}}
}
namespace ibex4.formattingobjects.inline {
/// <summary>
/// Holds one character of laid-out text together with its glyph metrics and spacing adjustments.
/// </summary>
internal class Letter:System.ICloneable {
public int code_point;
public int glyphIndex;
public int glyphwidth;
public int kerning;
public int letterspacing;
public int compression;
public int alignment;
public ibex4.constants.BidiType bidi_type;
public short font_handle;
public float font_size;
/// <summary>
/// A stretch of 1 leaves the glyph at its natural width.
/// </summary>
public float stretch=1f;
public bool notdef;
public bool suppressed;
public InlineLevelNode original_word;
public Letter(int inc_code_point,ibex4.constants.BidiType inc_bidi_type) {
code_point=inc_code_point;
bidi_type=inc_bidi_type;
}

/// <summary>
/// suppressed and original_word are not copied. The new letter keeps false and null for them.
/// </summary>
public Letter(Letter other) {
glyphIndex=other.glyphIndex;
code_point=other.code_point;
glyphwidth=other.glyphwidth;
kerning=other.kerning;
letterspacing=other.letterspacing;
compression=other.compression;
alignment=other.alignment;
bidi_type=other.bidi_type;
font_handle=other.font_handle;
font_size=other.font_size;
stretch=other.stretch;
notdef=other.notdef;
}

/// <summary>
/// MemberwiseClone copies every field, but original_word stays a reference shared with the source.
/// </summary>
public object Clone() {
Letter copy=null;
copy=((Letter)MemberwiseClone());
return copy;
}

/// <summary>
/// For example, glyphwidth 500, kerning -20, letterspacing 10, compression 0 and alignment 5 give a
/// width of 495.
/// </summary>
public int getWidth() {
return(((glyphwidth+kerning)+letterspacing)+compression+alignment);
}

/// <summary>
/// Equals getWidth minus glyphwidth.
/// </summary>
public int getTotalAdjustment() {
return(((kerning+letterspacing)+compression+alignment));
}

/// <summary>
/// Only these two code points count as white space.
/// </summary>
public bool getIsWhiteSpace() {
return((((code_point==32)||(code_point==8203))));
}

public void transform(ibex4.constants.eTextTransform effect) {
if(((ibex4.constants.eTextTransform.uppercase==effect)))
{
code_point=ibex4.utils.helpers.StringHelper.getUppercaseCharacter(code_point);
}
else if(((ibex4.constants.eTextTransform.lowercase==effect)))
{
code_point=ibex4.utils.helpers.StringHelper.getLowercaseCharacter(code_point);
}
}

public int getUnicodeSurrogatedCodePoint() {
return code_point;
}

/// <summary>
/// Ranges are inclusive, and any match returns true. The order of the tests does not change the
/// result.
/// </summary>
public bool get_is_korean() {
if(((((((code_point>=44032)&&(code_point<=55215)))))))
{
return true;
}
if(((((((code_point>=19968)&&(code_point<=40959)))))))
{
return true;
}
if(((((((code_point>=13312)&&(code_point<=19903)))))))
{
return true;
}
if(((((((code_point>=131072)&&(code_point<=173791)))))))
{
return true;
}
if(((((((code_point>=173824)&&(code_point<=177983)))))))
{
return true;
}
if(((((((code_point>=177984)&&(code_point<=178207)))))))
{
return true;
}
if(((((((code_point>=63744)&&(code_point<=64255)))))))
{
return true;
}
if(((((((code_point>=11904)&&(code_point<=12031)))))))
{
return true;
}
if(((((((code_point>=12288)&&(code_point<=12351)))))))
{
return true;
}
if(((((((code_point>=12736)&&(code_point<=12783)))))))
{
return true;
}
if(((((((code_point>=12272)&&(code_point<=12287)))))))
{
return true;
}
return false;
}}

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

/// <summary>
/// An anchor with no letters produces no PDF output.
/// </summary>
public override ibex4.interfaces.IPDFWriter getWriter() {
if(((getLetterCount()==0)))
{
return ibex4.destinations.pdf.writers.NullWriter.getInstance();
}
return base.getWriter();
}}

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
namespace ibex4.xml.tags {
internal class WrapperTag:TagForElementsWhichCanBeBlockOrInline {
/// <summary>
/// Properties are read with the inline flag off before the wrapper is pushed.
/// </summary>
public override void start(ibex4.renderer.RenderingContext rc,XMLContext context,ibex4.collections.GenericMap attrs) {
context.peek();
ibex4.formattingobjects.inline.FOWrapper wrapper=new ibex4.formattingobjects.inline.FOWrapper(rc);
wrapper.setProperties_ZOrder_Parent(attrs,context,false);
context.pushWrapper(wrapper);
}

public override void end(ibex4.renderer.RenderingContext rc,XMLContext context) {
ibex4.logical.ObjectWithAttributes wrapper=context.popWrapper();
// A placeholder is made only when no object was allocated after this wrapper and it carries
// property 216 or 225. Otherwise the wrapper leaves nothing behind.
if(((wrapper!=null)&&((object)wrapper is ibex4.formattingobjects.inline.FOWrapper)&&((wrapper.getObjectNumber()==rc.getLastAllocatedObjectNumber()))))
{
if(((wrapper.getHasProperty(216))||(wrapper.getHasProperty(225))))
{
ibex4.logical.ObjectWithAttributes currentContext=context.peek();
if(((currentContext!=null)))
{
ibex4.logical.ObjectWithAttributes ancestor=currentContext;
// Where inline content is allowed, an inline placeholder carrying the wrapper's properties goes
// into the current text destination.
if(((currentContext.getCanContainInlineLevelChildren())))
{
ibex4.formattingobjects.inline.FOWrapper_Placeholder_Inline placeholder=new ibex4.formattingobjects.inline.FOWrapper_Placeholder_Inline(rc);
placeholder.setProperties(wrapper.getProperties());
placeholder.setProperties_ZOrder_Parent(null,context,true);
Tag.appendInlineToCurrentTextDestination(context,placeholder);
}
else
{
ibex4.formattingobjects.FOWrapper_Placeholder_BlockLevel placeholder=new ibex4.formattingobjects.FOWrapper_Placeholder_BlockLevel(rc);
placeholder.setProperties(wrapper.getProperties());
placeholder.setProperties_ZOrder_Parent(null,context,true);
// Walks up the ancestors to the first one that can hold blocks. A warning is logged for each
// ancestor passed on the way.
while(((ancestor!=null)))
{
if(((ancestor.getCanContainBlockLevelChildren())))
{
((ibex4.interfaces.IContainBlocks)(ancestor)).add(placeholder);
break;
}
// Reaching an FOFlow that cannot hold blocks ends the search without adding the placeholder.
if(((object)ancestor is ibex4.formattingobjects.FOFlow))
{
break;
}
ibex4.logging.Logger.getLogger().warning(((((((("found a "+placeholder.getDescriptionForErrorMessages())+" at ")+placeholder.getXMLLocation())+" inside a ")+ancestor.getDescriptionForErrorMessages()))));
ancestor=ancestor.getParent();
}
}
}
}
}
}
}
}
