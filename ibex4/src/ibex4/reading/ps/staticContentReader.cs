using ibex4.collections;
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.constants;
using ibex4.constants;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils.helpers;
using System;
namespace ibex4.reading.ps
{
	//for all rendering passes
	internal class StaticContentReader : FlowReader
	{
		public StaticContentReader(RenderingContext rc, IntermediateFormatHeader header) : base(rc, header)
		{ }
		
		public override IFIterator createIterator(IntermediateFormatHeader header)
		{
			return _rc.getIntermediateFormat().getStaticContentIterator(header);
		}
		
		/// <summary>
		/// Reads one static-content element and returns the flow, or null when there is no
		/// iterator, nothing left to read, or a different element.
		/// </summary>
		public override AbstractFlowOrStaticContent initialise(AbstractFlowOrStaticContent currentFlow)
		{
			if (_itr != null
				&& _itr.read()
				&& "static-content".Equals(_itr.getName()))
			{
				GenericMap attrs = _itr.getAttributes();
				String flowName = attrs.getString("flow-name");
				// flow-name is mandatory, and its absence stops processing with the line number in
				// the message.
				if (StringHelper.empty(flowName))
				{
					throw new Exception("static-content at line " + _itr.getLineNumber() + " has no flow-name attribute ");
				}

				//add a new MR to the stack - well in fact this function is only called when
				//we want a NEW one - entities etc come later
				if (currentFlow == null)
				{
					currentFlow = new FOStaticContent(_rc);
					currentFlow.setProperties_ZOrder_Parent(attrs, _context, true);
                    // Checks ids 0 to 340, skipping 177, and logs any non-inherited property set
                    // on the static-content; these are reported but kept.
                    for (short i = 0; i < 341; i++)
                    {
                        if (i != 177
                            && Ids.inherited[i] == false
                            && currentFlow.getHasProperty(i))
                        {
                            Logger.getLogger().info("property " + Ids.names[i] + " is not applicable to a static-content");
                        }
                    }
				}
				// A flow passed in from the previous header is pushed onto this reader's own
				// context too, so the elements of this header find their flow.
				_context.push(currentFlow);
				return currentFlow;
			}
			return null;
		}
		
		public override bool getHaveReadEnough(int countRequested, int countRead)
		{
            // Always false, so static content is never cut short by a read count.
            return false;
		}
	}
}
