/*
 * Handles a page-number element: it creates an FOPageNumberInline, loads its attributes, appends
 * it to the current text destination and then pushes it as the context's top object.
 */
namespace xslfo.xml.tags
{
    using xslfo.collections;
    using xslfo.formattingobjects;
    using xslfo.logical;
    using xslfo.utils;

    internal class PageNumberTag : Tag
    {
        public override void start(XMLContext context, GenericMap attrs)
        {
            FOInline inline = new FOPageNumberInline(context.rc);
            inline.setProperties_ZOrder_Parent(attrs, context);

            context.saxloaderimpl.appendInlineToCurrentTextDestination(inline);
            context.push(inline);
        }
    }
}
