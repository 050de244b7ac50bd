/*
 * Handles the end element that pairs with begin-index-range. It creates an EndIndexRangeInline,
 * loads its attributes, and only logs a warning when property 226 or 222 is missing. It then
 * appends the inline to the current text destination and pushes it on the context.
 */
namespace xslfo.xml.tags
{
    using xslfo.collections;
    using xslfo.formattingobjects;
    using xslfo.logical;
    using xslfo.utils;
    using torbera.constants;
    using torbera.logging;

    internal class EndIndexRangeTag : Tag
    {
        public override void start(XMLContext context, GenericMap attrs)
        {
            FOInline inline = new EndIndexRangeInline(context.rc);

            // This must run before the hasProperty checks so they see the element's attributes.
            inline.setProperties_ZOrder_Parent(attrs, context);

            if (!inline.hasProperty(226))
            {
                Logger.getLogger().warning(inline.getXMLLocation() + " an fo:end-index-range element must have a \"ref-id\" attribute, which used to match it with the id of the corresponding fo:start-index-range element.");
            }
            if (!inline.hasProperty(222))
            {
                Logger.getLogger().warning(inline.getXMLLocation() + " an fo:end-index-range element must have an \"index-key\" attribute.");
            }
            context.saxloaderimpl.appendInlineToCurrentTextDestination(inline);
            context.push(inline);
        }
    }
}
