/*
 * Keeps assignments in insertion order. A flow name is mapped when any assignment's source list
 * names it; the search stops at the first match and is false when there are no assignments.
 */
using ibex4.collections;
using ibex4.renderer;

// A list of assignments

namespace ibex4.formattingobjects.flowmaps
{
	class FOFlowMap:FormattingObject
	{
		GenericList _assignments = new GenericList();
		
		
		public FOFlowMap(RenderingContext rc) : base (rc)
		{

		}
		
		public void push_back(FOFlowAssignment ass)
		{
			_assignments.push_back (ass);
		}
		
		public GenericList getAssignments()
		{
			return _assignments;
		}
		
		public bool getMapsThisFlowName(string flow_name)
		{
			if (GenericList.empty (_assignments)) {
				return false;
			}
			foreach(FOFlowAssignment ass in _assignments)
			{
				if (ass.getMapsThisFlowName(flow_name))
					return true;
			}
			return false;
		}

	}
}
