/*
 * A sub-region that adds nothing to SubRegion's span-area handling.
 */
using ibex4.renderer;

namespace ibex4.regions {
internal class MainReferenceArea : SubRegion  {
	
	public MainReferenceArea(RenderingContext rc) :  base(rc)  {
	}

}

}
