/*
 * Handles the fo:basic-link element in the XML input. On the start tag it creates the link object,
 * applies its attributes and pushes it as the current wrapper. On the end tag it pops that wrapper
 * again.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
    internal class BasicLinkTag : Tag
    {
        /// <summary>
        /// Attribute ids for external-destination and internal-destination.
        /// </summary>
        private const short EXTERNAL_DESTINATION_ID = 153;
        private const short INTERNAL_DESTINATION_ID = 154;

        public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
        {
            FOBasicLink fo = new FOBasicLink(rc);
            // Attributes are applied before the destination check, because that check reads them.
            fo.setProperties_ZOrder_Parent(attrs, context, true);

            //if the fo:basic-link has neither an external-destination nor an internal-destination attribute set, then warn the user
            if (!fo.getHasProperty(EXTERNAL_DESTINATION_ID) && !fo.getHasProperty(INTERNAL_DESTINATION_ID))
            {
                // A link with no destination gets a warning, but it is still created.
                Logger.getLogger().warning(context.getXMLLocation()
                    + " a basic-link must have either an external-destination attribute or an internal-destination attribute.");
            }

            // Content up to the end tag is placed inside this link.
            context.pushWrapper(fo);
        }

        public override void end(RenderingContext rc, XMLContext context)
        {
            FOInline w = (FOInline)context.peekWrapper();
            // This undoes the push made in start.
            context.popWrapper();
           
        }
    }
}
