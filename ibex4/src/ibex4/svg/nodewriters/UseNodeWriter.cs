/*
 * Draws an svg use element by finding the node its xlink:href names and wrapping it in a new
 * group. The group carries the use element's other attributes plus a translate by its x and y, and
 * is passed to the writer the factory picks. A referenced svg goes into the group as it is, taking
 * the use element's width and height when given. A symbol's children move into a new svg node
 * sized by the use element, 100% by default. Any other node goes into the group directly. Missing
 * info or tree returns silently; a missing href or target is logged and nothing is drawn.
 */
namespace ibex4.svg.nodewriters {
internal class UseNodeWriter:NodeWriter {
public override void write(SvgRenderer rend,ibex4.svg.nodes.Node node,int z_index,bool first_pass) {
if(((node.getInfo()==null)||(node.getInfo().tree==null))) {
return;
}
string href=node.getString("xlink:href");
if(((href==null)||(href.Length==0))) {
ibex4.logging.Logger.getLogger().info("<use> element has missing or null xlink:href");
return;
}
// A local reference "#logo" becomes "logo", the name passed to findUsedNode.
href=ibex4.utils.helpers.StringHelper.removeLeading(href,"#");
ibex4.svg.nodes.Node referenced=node.getInfo().tree.findUsedNode(href);
if((referenced==null)) {
ibex4.logging.Logger.getLogger().info((("cannot find referenced node for <use> element, xlink:href=\""+href)+"\""));
return;
}
if((referenced is ibex4.svg.nodes.SvgNode)) {
writeUsingSvg(rend,((ibex4.svg.nodes.UseNode)node),((ibex4.svg.nodes.SvgNode)referenced),z_index,first_pass);
return;
}
if((referenced is ibex4.svg.nodes.SymbolNode)) {
writeUsingSymbol(rend,((ibex4.svg.nodes.UseNode)node),((ibex4.svg.nodes.SymbolNode)referenced),z_index,first_pass);
return;
}
writeSimple(rend,((ibex4.svg.nodes.UseNode)node),referenced,z_index,first_pass);
}

private string makeTranslateString(float x,float y) {
System.Text.StringBuilder line=new System.Text.StringBuilder();
// Each number goes through SvgRenderer.round before it is written.
line.Append("translate(").Append(SvgRenderer.round(x)).Append(",").Append(SvgRenderer.round(y)).Append(")");
return line.ToString();
}

private void writeSimple(SvgRenderer rend,ibex4.svg.nodes.UseNode use_node,ibex4.svg.nodes.Node referenced,int z_index,bool first_pass) {
ibex4.collections.GenericMap attrs=null;
if((use_node.getAttributes()!=null))
{
// x and y come back as the translate below; width, height and xlink:href are left off the group.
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
// The translate goes after any transform of the use element, so in svg order it applies to the
// content first. For example, transform "scale(2)" with x=10 gives "scale(2) translate(10,0)": the
// content moves 10 units, then the scale doubles that to 20.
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
// With no writer for the group, nothing is drawn.
if((writer!=null))
{
writer.write(rend,group,z_index,first_pass);
}
}

private void writeUsingSymbol(SvgRenderer rend,ibex4.svg.nodes.UseNode use_node,ibex4.svg.nodes.SymbolNode referenced,int z_index,bool first_pass) {
ibex4.collections.GenericMap attrs=null;
if((use_node.getAttributes()!=null))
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
// The new svg node starts from the symbol's attributes, then the use element's width and height
// are set over them.
svg.setAttributesAndInfo(use_node.getInfo(),referenced.getAttributes());
string width=use_node.getString("width","");
string height=use_node.getString("height","");
// A use element without width or height gives the symbol 100% of its viewport on that axis.
if(((width==null)||(width.Length==0)))
{
width="100%";
}
if(((height==null)||(height.Length==0)))
{
height="100%";
}
svg.setAttribute("width",width);
svg.setAttribute("height",height);
// Only the symbol's children are drawn, under the new svg node, not the symbol node itself.
foreach (ibex4.svg.nodes.Node child in referenced.getChildren())
{
svg.addChild(child);
}
group.setParent(use_node.getParentNode());
group.addChild(svg);
NodeWriter writer=NodeWriterFactory.getWriter(group);
if((writer!=null))
{
writer.write(rend,group,z_index,first_pass);
}
}

private void writeUsingSvg(SvgRenderer rend,ibex4.svg.nodes.UseNode use_node,ibex4.svg.nodes.SvgNode referenced_svg,int z_index,bool first_pass) {
ibex4.collections.GenericMap attrs=null;
if((use_node.getAttributes()!=null))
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
// Only a width or height present on the use element is set on the referenced svg node; otherwise
// the node keeps its own.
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
if((writer!=null))
{
writer.write(rend,group,z_index,first_pass);
}
}
}
}
