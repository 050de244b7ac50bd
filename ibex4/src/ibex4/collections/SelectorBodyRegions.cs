using ibex4.constants;
using ibex4.regions;

namespace ibex4.collections{
	/// <summary>
	/// select only the regions of type body
	/// </summary>
	internal class SelectorBodyRegions : ListSelector{
		public override bool include_in_subset(object test) {
			FORegion region = test as FORegion;
			return(region != null && region.getType() == eRegionType.body);
			}
		public SelectorBodyRegions():base(){}

		}
	}
