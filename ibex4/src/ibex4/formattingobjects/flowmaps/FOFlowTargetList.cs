/*
 * Collects region name specifiers in insertion order. It has no lookup of its own, and
 * getRegionNameSpecifiers hands back the same list object, so callers' changes alter it.
 */
using ibex4.collections;           
using ibex4.renderer;

namespace ibex4.formattingobjects.flowmaps
{
	/* targets for flow maps assignments */
	
	class FOFlowTargetList:FormattingObject
	{
		GenericList _regionNameSpecifiers = new GenericList();
		

		public FOFlowTargetList(RenderingContext rc) : base (rc)
		{

		}
		
		public void push_back(FORegionNameSpecifier spec)
		{
			_regionNameSpecifiers.push_back (spec);
		}
		
		public GenericList getRegionNameSpecifiers()
		{
			return _regionNameSpecifiers;
		}
		
	}

}
