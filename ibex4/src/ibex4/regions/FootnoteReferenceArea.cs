/*
 * Manages the footnote sub-region of a page region, whose footnote blocks sit in the first
 * normal-flow area of its first span area. retainOnlyFootnotesInSolution keeps a chosen number of
 * footnotes and moves the rest to the front of an overflow list. It then truncates the area to
 * match and stores the new height on the region. retainOnlyFootnotesForTheseAnchorIds drops
 * footnotes whose anchors have not been rendered.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using System;

namespace ibex4.regions {

internal class FootnoteReferenceArea : SubRegion {
	
	public FootnoteReferenceArea(RenderingContext rc) :  base(rc) {
	}


	
	public void removeFootnote(FOFootnote fn) {
		removeFootnoteFromFirstNFRA(fn);
	}

	/// <summary>
	/// Only the first normal-flow area of the first span area is examined; the nested breaks stop
	/// each loop after one item. Pending footnotes are marked first, even when no such area exists.
	/// </summary>
	public void retainOnlyFootnotesForTheseAnchorIds(GenericList pendingFootnotesGoHere, GenericList footnoteIdsOnPage) {
		
		NormalFlowReferenceArea nfra = null;
		foreach(SpanReferenceArea sra in this) {
			foreach(NormalFlowReferenceArea test_nfra in sra) {
				nfra = test_nfra;
				break;
			}
			break;
		}
		
		if ( pendingFootnotesGoHere != null ) {
			foreach(FOFootnote fn in pendingFootnotesGoHere ) {
				if ( ! fn.getAnchorHasBeenRendered() ) {
					
					if ( footnoteIdsOnPage.Contains( fn.getFootnoteNumber() ) ) {
						fn.setAnchorHasBeenRendered(true);
					}
					
				}
			}
		}
		
		if ( nfra == null ) return;
		
		if ( nfra.empty() ) return;
		
		// The index advances only when an element is kept, because remove_at shifts later elements
		// down into slot i. Non-footnote elements are always kept.
		for(int i = 0; i < nfra.size();) {
			ObjectWithAttributes o_w_attr = (ObjectWithAttributes)nfra.getAt(i);
			
			if ( o_w_attr is FOFootnote ) {
				FOFootnote fn = (FOFootnote)o_w_attr;
				
				if ( footnoteIdsOnPage.Contains( fn.getFootnoteNumber() ) ) {
					fn.setAnchorHasBeenRendered(true);
				}
				
				if ( fn.getAnchorHasBeenRendered() ) {
					i++;
				}
				else {
					nfra.remove_at(i);
				}
						
			}
			else {
				i++;
			}
		}
	}
	

	public void retainOnlyFootnotesInSolution(RenderingContext rc, FORegion region, Solution best, GenericList anchors_in_region, GenericList overflowFootnotes) {
		
		GenericList fn_list = region.getUnpositionedFootnoteBlocks();
		
		// Returns with nothing changed when there are no unpositioned footnotes or no solution,
		// leaving overflowFootnotes as passed in.
		if ( GenericList.empty(fn_list) || best == null ) {
			return;
		}
		
		// Example: with 5 unpositioned footnotes and a footnote_count of 3, the last 2 go to the
		// front of overflowFootnotes and the list is cut to 3. If the area starts with 1
		// non-footnote element, the area is cut to 4 entries before its height is recalculated.
		GenericList tail = fn_list.tail(best.footnote_count);
		
		if ( ! tail.empty() ) {
			overflowFootnotes.push_front_range(tail);
			
			foreach( FOFootnote fn in tail ) {
				if ( anchors_in_region.contains( fn.getFootnoteNumber() ) ) {
					fn.setAnchorHasBeenRendered(true);
				}
			}
		}
		
		
		fn_list.truncate( best.footnote_count );
		
		FootnoteReferenceArea fn_ref_area = region.getFootnoteReferenceArea();
		
		if (best.footnote_count == 0) {
			fn_ref_area.clear();
			return;
		}
		
		SpanReferenceArea sra = fn_ref_area.getSRA_first();
		if (sra != null) {
			NormalFlowReferenceArea nfra = sra.getNFRA_first();
			if (nfra != null) {
				
				if ( ! nfra.empty() ) {
					
					int count_fn = nfra.getCountOfLeadingElementsWhichAreNotFootnotes();
					
					nfra.truncate(best.footnote_count + count_fn);
					
					int height_of_fn_ref_area = nfra.recalculate_own_block_progression_dimension(rc);
					region.setHeightOfFootnotes(height_of_fn_ref_area);
				}
			}
		}
	}
	
	/// <summary>
	/// Follows the same steps as the overload above, with the count given directly instead of read
	/// from a solution.
	/// </summary>
	public void retainOnlyFootnotesInSolution(RenderingContext rc, FORegion region, int number_footnotes_to_retain, GenericList anchors_in_region, GenericList overflowFootnotes) {
		
		GenericList fn_list = region.getUnpositionedFootnoteBlocks();
		
		if ( GenericList.empty(fn_list) ) {
			return;
		}
		
		GenericList tail = fn_list.tail(number_footnotes_to_retain);
		
		if ( ! tail.empty() ) {
			overflowFootnotes.push_front_range(tail);
			
			foreach( FOFootnote fn in tail ) {
				if ( anchors_in_region.contains( fn.getFootnoteNumber() ) ) {
					fn.setAnchorHasBeenRendered(true);
				}
			}
		}
		
		
		fn_list.truncate( number_footnotes_to_retain );
		
		FootnoteReferenceArea fn_ref_area = region.getFootnoteReferenceArea();
		
		if (number_footnotes_to_retain == 0) {
			fn_ref_area.clear();
			return;
		}
		
		SpanReferenceArea sra = fn_ref_area.getSRA_first();
		if (sra != null) {
			NormalFlowReferenceArea nfra = sra.getNFRA_first();
			if (nfra != null) {
				
				if ( ! nfra.empty() ) {
					
					int count_fn = nfra.getCountOfLeadingElementsWhichAreNotFootnotes();
					
					nfra.truncate(number_footnotes_to_retain + count_fn);
					
					int height_of_fn_ref_area = nfra.recalculate_own_block_progression_dimension(rc);
					region.setHeightOfFootnotes(height_of_fn_ref_area);
				}
			}
		}
	}
	
	private void removeFootnoteFromFirstNFRA(FOFootnote fn) {
		
		foreach(SpanReferenceArea sra in _span_reference_areas) {
			foreach( NormalFlowReferenceArea nfra in sra ) {
				nfra.removeFootnote(fn);
				break;
			}	
			break;
		}
	}
	
}

}
