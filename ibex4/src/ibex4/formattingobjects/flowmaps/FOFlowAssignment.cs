/*
 * Pairs a source list of flow names with a target list of region names. setTarget returns this so
 * calls can be chained. Flow-name lookups go to the source list.
 */
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects.flowmaps
{
	
	class FOFlowAssignment:FormattingObject
	{
		private FOFlowSourceList _source_list;
		private FOFlowTargetList _target_list;
  
  
		public FOFlowAssignment(RenderingContext rc) : base (rc)
		{
	
		}
		
		public void setSource (FOFlowSourceList src)
		{
			_source_list = src;
		}
		
		public FOFlowSourceList getSourceList()
		{
			return _source_list;
		}
		
		public FOFlowAssignment setTarget (FOFlowTargetList target)
		{
			_target_list = target;
			return this;
		}
		
		public FOFlowTargetList getTargetList()
		{return _target_list;}
		

		public bool getMapsThisFlowName(string flow_name)
		{
			// With no source list set, no flow name matches.
			if (this._source_list == null) {
				return false;
			}
			return _source_list.getMapsThisFlowName (flow_name);
		}

	}

}
