/*
 * Handles a wrapper element. Start pushes a new FOWrapper on the context's wrapper stack. End pops
 * it and, in the cases it checks, adds a placeholder that carries the wrapper's properties, either
 * inline or into the nearest block container.
 */
namespace ibex4.xml.tags {
internal class WrapperTag:TagForElementsWhichCanBeBlockOrInline {
public override void start(ibex4.renderer.RenderingContext rc,XMLContext context,ibex4.collections.GenericMap attrs) {
context.peek();
ibex4.formattingobjects.inline.FOWrapper wrapper=new ibex4.formattingobjects.inline.FOWrapper(rc);
wrapper.setProperties_ZOrder_Parent(attrs,context,false);
// The wrapper is kept on the context's own stack, not added to a parent, so end must pop it in the
// same order.
context.pushWrapper(wrapper);
}

public override void end(ibex4.renderer.RenderingContext rc,XMLContext context) {
ibex4.logical.ObjectWithAttributes wrapper=context.popWrapper();
// A placeholder is made only when the wrapper's object number is still the last one allocated,
// meaning no object was numbered after it, and only when it has either of the two checked
// properties.
if(((wrapper!=null)&&((object)wrapper is ibex4.formattingobjects.inline.FOWrapper)&&((wrapper.getObjectNumber()==rc.getLastAllocatedObjectNumber()))))
{
if(((wrapper.getHasProperty(216))||(wrapper.getHasProperty(225))))
{
ibex4.logical.ObjectWithAttributes currentContext=context.peek();
if(((currentContext!=null)))
{
ibex4.logical.ObjectWithAttributes ancestor=currentContext;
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
// Adds the placeholder to the first ancestor that accepts blocks. It is dropped on reaching the
// flow or the top of the chain. Each ancestor passed over logs a warning.
while(((ancestor!=null)))
{
// The cast assumes that an object able to contain block children implements IContainBlocks.
if(((ancestor.getCanContainBlockLevelChildren())))
{
((ibex4.interfaces.IContainBlocks)(ancestor)).add(placeholder);
break;
}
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
