/*
 * Sizes this sub-region by summing the allocation block-progression dimensions of its span
 * reference areas.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.regions {
internal class BeforeFloatReferenceArea : SubRegion  {

	public BeforeFloatReferenceArea(RenderingContext rc) :  base(rc){
	}

	public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
		
		int total = 0;
		
		if ( ! empty() ) {
			
			foreach ( SpanReferenceArea sra in _span_reference_areas) {
				total += sra.allocation_block_progression_dimension;
			}
			
		}
		
		// Both allocation and content dimensions get the same sum, which is 0 when there are no
		// span areas.
		this.allocation_block_progression_dimension = this.content_block_progression_dimension = total;
	}	
	
	
	

}

}
