/*
 * Handles the fo:basic-link element. start builds an FOBasicLink from the attributes, flags the
 * loader as inside a link, warns if neither property 159 nor 161 is set, and pushes the link. end
 * clears the flag and pops, so each start must be paired with an end.
 */
using xslfo;
using xslfo.utils;
using xslfo.collections;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.areas;
using torbera.exceptions;
using torbera.logging;

namespace xslfo.xml.tags
{
  internal class BasicLinkTag : Tag
  {
    override public void start(XMLContext context, GenericMap attrs)
    {
	    FOBasicLink foblockContainer = new FOBasicLink(context.rc);
	    foblockContainer.setProperties_ZOrder_Parent(attrs, context);

	    context.saxloaderimpl.setInBasicLink(true, foblockContainer);
		if (!foblockContainer.hasProperty(159) &&
			!foblockContainer.hasProperty(161)) {
			Logger.getLogger().warning(context.getXMLLocation() + " a fo:basic-link must have either an external-destination attribute or an internal-destination attribute.");
		}

    context.push(foblockContainer);
    }
    
    override public void end(XMLContext context)
    {
	    context.saxloaderimpl.setInBasicLink(false, null);
	    context.pop();
    }
  }
}
