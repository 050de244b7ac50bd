/*
 * Handles the start of an fo:flow element. It checks that the parent on the context stack is a
 * page sequence, accepts only the first flow in it, and requires a flow-name. It then builds an
 * FOFlow, pushes it as the current parent and tells the assembler which region name is active.
 */
using xslfo.utils;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.utils.helpers;
using torbera.exceptions;
using torbera.logging;
using torbera.utils;
namespace xslfo.xml.tags
{
	/// <summary>
	/// Summary description for FlowTag.
	/// </summary>
	internal class FlowTag : Tag
	{
		public FlowTag()
		{
		}
		public override void start(XMLContext context, GenericMap attrs)
		{
			ObjectWithAttributes parent = context.peek();
			
			if(!(parent is PageSequence))
			{
				throw new TORBERAException(context.getXMLLocation() + 
					" Found a fo:flow element not inside a fo:page-sequence element");
			}

			PageSequence page_sequence = (PageSequence)parent;
			if(page_sequence.getFlowElementCount() > 0)
			{
				Logger.getLogger().warning("A page sequence with master-reference '" + page_sequence.get(186).getString(page_sequence) + "' contains more than one fo:flow.  The XSL-FO standard requires that a fo:page-sequence contain exactly one fo:flow. All but the first one are ignored");
				// Any later flow's content is skipped rather than parsed, and nothing is pushed,
				// so the stack stays as it was.
				context.skip(); // skip the content
				return;
			}
			page_sequence.incrementFlowElementCount();
			string flowName = attrs.getString("flow-name");
			if(StringHelper.nullOrEmpty(flowName))
			{
				throw new TORBERAException("fo:flow has no flow-name attribute ");
			}
			FOFlow foFlow = new FOFlow(context.rc);
			foFlow.setProperties_ZOrder_Parent(attrs, context);
			// Checks every property id below 305 except 182. Each non-inherited property set on
			// the flow is only reported at info level and stays set.
			for(short id = 0; id < 305; id++)
			{
				if(id == 182)
				{
					continue;
				}
				
				if(!Ids.inherited[id])
				{
					if(foFlow.hasProperty(id))
					{
						Logger.getLogger().info("property " + Ids.names[id] + " is not applicable to a fo:flow");
					}
				}
			}
			context.push(foFlow);
			page_sequence.setAnyFlowsOutput(true);
			// Later content is routed to the region named by flow-name.
			context.assembler.setCurrentRegionName(flowName);
			
		}
	}
}
