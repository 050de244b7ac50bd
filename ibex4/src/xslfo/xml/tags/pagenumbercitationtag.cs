/*
 * Start handler for fo:page-number-citation. It builds the inline, applies the attributes, appends
 * the inline to the current text destination, and pushes it as the current context object.
 */
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.properties;
using xslfo.properties.types;
using xslfo.utils;
using torbera.logging;

namespace xslfo.xml.tags {
    internal class PageNumberCitationTag : Tag {

        public override void start(XMLContext context, GenericMap attrs) {

            FOInline child = new FOPageNumberCitationInline(context.rc);
            child.setProperties_ZOrder_Parent(attrs, context);

            // A missing property 226 is only warned about; the resulting word then keeps its
            // "[id]" placeholder.
            if (!child.hasProperty(226)) {
                Logger.getLogger().warning("a fo:page-number-citation does not have a ref-id attribute");
            }

            context.saxloaderimpl.appendInlineToCurrentTextDestination(child);
            context.push(child);
        }
    }
}
