/*
 * Handles the start of an fo:leader element. It builds an FOLeader from the element's attributes,
 * appends it to the current text destination and pushes it onto the context, so that nested
 * content is placed inside it.
 */
using ibex4.constants;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.xml.tags
{
    internal class LeaderTag : Tag
    {
        public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
        {
            FOLeader fol = new FOLeader(rc);
            fol.setProperties_ZOrder_Parent(attrs, context, true);

            Property prop = fol.@get(Ids.LEADER_PATTERN);
            string patternValue = prop.getString(fol);
            // The unsupported pattern is replaced by dots with a warning, so layout never receives
            // use-content from this tag.
            if ("use-content".Equals(patternValue))
            {
                // not supported, so explain to the user
                Logger.getLogger().warning("fo:leader at " + fol.getXMLLocation() + " pattern='use-content' is not supported, using 'dots'");
                prop.setSpecified(rc, "dots");
            }

            Tag.appendInlineToCurrentTextDestination(context, fol);
            context.push(fol);
        }
    }
}
