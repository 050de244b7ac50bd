/*
 * Handles a fo:leader start tag by building an FOLeader from the attributes and placing it in the
 * parent and z-order context. The unsupported pattern value "use-content" is replaced with "dots"
 * after a warning. The leader is appended to the current text destination when one exists;
 * otherwise a warning is logged. Either way, it is then pushed onto the context stack.
 */
using xslfo.collections;
using xslfo.utils;

using torbera.logging;
using xslfo.formattingobjects;

namespace xslfo.xml.tags
{
    ///<summary>
    ///a fo:leader tag
    ///
    ///  1.1
    ///</summary>
    internal class LeaderTag : Tag
    {
        private const short LEADER_PATTERN = 149;

        public override void start(XMLContext context, GenericMap attrs)
        {
            FOLeader leader = new FOLeader(context.rc);

            leader.setProperties_ZOrder_Parent(attrs, context);

            if ("use-content".Equals(leader.get(LEADER_PATTERN).getString(leader)))
            {
                Logger.getLogger().warning("fo:leader at " + leader.getXMLLocation() + " pattern='use-content' is not supported, using 'dots'");
                leader.get(LEADER_PATTERN).setSpecified(context.rc, "dots");
            }


            SAXLoaderImplFO saxloader = context.saxloaderimpl;
            if (saxloader.textDestinationExists())
            {
                saxloader.appendInlineToCurrentTextDestination(leader);
            }
            else
            {
                Logger.getLogger().warning("Found a fo:leader element outside a fo:block element ");
            }

            context.push(leader);
        }
    }
}
