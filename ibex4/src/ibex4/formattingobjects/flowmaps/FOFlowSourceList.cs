/*
 * Collects flow name specifiers in insertion order and answers whether one of them names a given
 * flow, returning false when the list is empty.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.formattingobjects.flowmaps
{
	
	class FOFlowSourceList:FormattingObject
	{
		GenericList _flowNameSpecifiers = new GenericList();
		
		
		public FOFlowSourceList(RenderingContext rc) : base (rc)
		{

		}
		
		public void push_back(FOFlowNameSpecifier spec)
		{
			_flowNameSpecifiers.push_back (spec);
		}
		
		public GenericList getFlowNameSpecifiers()
		{
			return _flowNameSpecifiers;
		}
		
		
		public bool getMapsThisFlowName(string flow_name)
		{
			// spec 6.4.26
			if (GenericList.empty (_flowNameSpecifiers)) {
				return false;
			}
			foreach (FOFlowNameSpecifier spec in _flowNameSpecifiers)
			{
				// flow-name
				string spec_source_flow_name  = spec.get ((short) 295).getSpecifiedWithUnits();
				// The match is exact and case-sensitive, and a null flow_name throws
				// NullReferenceException as soon as one specifier exists.
				if (flow_name.Equals (spec_source_flow_name))
					return true;
			}
			return false;
		}
	}

}
