/*
 * A formatting object carrying one region name; only the two-argument constructor stores it, as
 * property 297.
 */
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.formattingobjects.flowmaps
{
	class FORegionNameSpecifier : FormattingObject
	{
		public FORegionNameSpecifier(RenderingContext rc) : base (rc)
		{
	
		}
		
		public FORegionNameSpecifier(RenderingContext rc, string regionName) : base (rc)
		{
			// region-name
			setProperty ((short) 297, regionName);
		}
	}

}
