using System;

namespace ibex4.constants
{
	/// <summary>
	/// The region names that the implied flow map assigns to flows of the same name.
	/// </summary>
	internal class FlowMapRegionNames
	{
		private FlowMapRegionNames(){}

		public static readonly String[] names = {
			RegionNames.XSL_REGION_BODY,
			RegionNames.XSL_REGION_BEFORE,
			RegionNames.XSL_REGION_AFTER,
			RegionNames.XSL_REGION_START,
			RegionNames.XSL_REGION_END
		};
	}
}
