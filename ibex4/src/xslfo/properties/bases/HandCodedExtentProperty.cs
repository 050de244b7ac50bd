/*
 * Resolves extent percentages for regions: start and end regions take a percentage of the parent's
 * width, and before and after regions of the parent's height.
 */
using xslfo;
using torbera.exceptions;
using xslfo.logical;
using xslfo.renderer;
using xslfo.regions;
using xslfo.constants;

namespace xslfo.properties.bases
{
  internal abstract class HandCodedExtentProperty : LengthPercentageInherit 
  {
    public HandCodedExtentProperty (RenderingContext rc) : base (rc)
    {
    }
    
    override public Len getPercentageOf(ObjectWithAttributes container)
    {
      Len l;
      
        l = new Len();
        l.units = eUnits.MPS;

	FORegion r = container as FORegion;

	// Other containers and other region types get a fresh Len with only its units set to MPS.
	if (r != null) {
		switch (r.getType()) {
			case eRegionType.start:
			case eRegionType.end:
				l = getPercentageOfWidthOfParent (container);
				break;
			case eRegionType.before:
			case eRegionType.after:
				l = getPercentageOfHeightOfParent (container);
				break;
		}
	}
      return l;
    }
  }
}
