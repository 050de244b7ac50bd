using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;


namespace ibex4.xml.tags
{
	// generic flow handler. Doesn't attach the floats.
	class FlowTag:Tag
	{
		
		/// <summary>
		/// Handles fo:flow, which must sit directly inside a page-sequence. Only the first flow of
		/// each page-sequence is used.
		/// </summary>
		override public void start (RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			ObjectWithAttributes o = context.peek();
			if (!(o is FOPageSequence))
			{
				// cannot go any further, because the problems that will generate will prevent the parser from continuing
				throw new IbexException ("" + context.getXMLLocation() + " Found a flow element not inside a page-sequence element");
			}
			
			FOPageSequence pageSequence = (FOPageSequence) o;
			// A second flow is skipped completely through the iterator, so none of its content
			// reaches the tree.
			if (pageSequence.getFlowElementCount() > 0)
			{
				// display a warning and ignore the flow, don't call super.start().  Emit a warning because we could easily miss it.
				// 181 is master-reference
				Logger.getLogger().warning ("A page sequence with master-reference '" + pageSequence.get ((short) 181).getString (pageSequence) + "' contains more than one fo:flow.  The XSL-FO standard requires that a fo:page-sequence contain exactly one fo:flow. All but the first one are ignored");
				context.current_itr.skipRestOfCurrentElement();
				return;
			}
			
			pageSequence.incrementFlowElementCount();

			string flow_name = attrs.getString ("flow-name");

			
			   if (StringHelper.empty (flow_name)) {
				     throw new IbexException ("flow has no flow-name attribute ");
			   }
			   
			   FOFlow fl = new FOFlow (rc);
			   fl.setProperties_ZOrder_Parent (attrs, context, true);

			   // check attributes are acceptable
			   for(short n = 0; n < 341 ; n++) {
				   if (n != 177 && !Ids.inherited[n] &&  fl.getHasProperty (n)) {
					   Logger.getLogger().info ("property " + Ids.names[n] + " is not applicable to a fo:flow");
				   }
			   }
			   context.push (fl);
			   pageSequence.setAnyFlowsOutput (true);
			   // Content read after this point is routed to the region named by flow-name.
			   context.assembler.setCurrentRegionName (flow_name);


		}

	}

}
