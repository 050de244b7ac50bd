using ibex4.constants;
using ibex4.renderer;

namespace ibex4.formattingobjects.flowmaps
{
	/*
	
	85. Flow map source flows - The flow named by source-flow-name which is present in
	the page-sequence containing the flow map and which belongs to a Flow Set for which
	the Page Masters which apply to the Page Sequence Master referenced by the
	Page Sequence are associated.
	
	*/
	class FOFlowNameSpecifier: FormattingObject
	{
		public FOFlowNameSpecifier(RenderingContext rc) : base (rc)
		{
	
		}
		
		/// <summary>
		/// Stores the name under property id 295, which FOFlowSourceList reads back when it matches
		/// flow names.
		/// </summary>
		public FOFlowNameSpecifier(RenderingContext rc, string flowName) : base (rc)
		{
			// flow-name
			setProperty ((short) 295, flowName);
		}
	}

}
