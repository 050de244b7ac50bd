/*
 * A page sub-region that holds an ordered list of span reference areas and exposes it through
 * list-style members. Layout gathers positioned blocks from all span areas in order. Post-layout
 * work first aligns the sub-region within its parent region, then expands and aligns each of those
 * blocks. It also takes part in visitor traversal and supplies a writer for PDF output.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.utils;


namespace ibex4.regions {

internal class SubRegion: FormattingObject, IVisitable , IDisposable, IPDFWritable, IEnumerable  {
	
	protected GenericList _span_reference_areas = new GenericList();

	public SubRegion(RenderingContext rc) :  base(rc)  {
		
	}

	public override bool empty() {
		return GenericList.empty(_span_reference_areas);
	}
	
	public void deleteAllSpanReferenceAreas() {
		if ( !GenericList.empty(_span_reference_areas) ) {
			_span_reference_areas.clear();
		}
	}

	public SubRegion push_back(SpanReferenceArea sra) {
		_span_reference_areas.push_back(sra);
		return this;
	}
	
	public void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
	
		// Vertical alignment runs before the per-block pass, and only when the context returns a
		// helper. The parent is cast to FORegion, so it must be one.
		VerticalAlignmentHelperForSubRegion vah = rc.getVerticalAlignmentHelper(this);
		if (vah != null) {
			vah.align((FORegion)getParent(), this);
		}
		
		foreach (BlockLevelNode block in this.getPositionedBlocksFromAll_SRA_NRA() ) {
			block.performPostLayoutExpansionAndAlignment(rc);
		}
	}
	
	public GenericList getPositionedBlocksFromAll_SRA_NRA() {
		GenericList list = new GenericList();
		
		foreach ( SpanReferenceArea sra in _span_reference_areas) {
			sra.getPositionedBlocksFromAll_SRA_NRA(list);
		}
		
		return list;
	}
	
	public void Dispose() {

		_span_reference_areas.clear();	
	}
	
	protected virtual void setParentOfFlowToRegionOrSubRegion(ObjectWithAttributes flow) {
		flow.setParent( getParent() );
	}
	
	/// <summary>
	/// The sub-region is pushed before the visit and popped after its span areas, so it stays on
	/// the visitor's stack while they are visited. Span areas are skipped once the visitor reports
	/// finished.
	/// </summary>
	public override void accept(IVisitor visitor) {
		visitor.push(this);
		visitor.visit(this);
			
		if ( !visitor.getFinished() && !GenericList.empty(_span_reference_areas) ) {
			_span_reference_areas.accept(visitor);
		}
		visitor.pop();
		
	}
	
	public GenericList getSRAs() {
		return _span_reference_areas;
	}
	
	public SpanReferenceArea getSRA_first() {
		return (SpanReferenceArea)_span_reference_areas.first();
	}
	
	/**
	 * @return the number of span reference areas in this sub-region.
	 */
	public int getSpanReferenceAreaCount() {
		if ( GenericList.empty(_span_reference_areas) ) {
			return 0;
		}
		
		return _span_reference_areas.size();
		
	}
	
	/**
	 * @param other the SRA we are interested in.
	 * @return the SRA before the SRA passed as a parameter.
	 */
	public SpanReferenceArea getSpanReferenceAreaBeforeThisOne(SpanReferenceArea other) {
		
		if ( GenericList.empty(_span_reference_areas) || other == null) {
			return null;
		}
		
		// Holds the last element seen before other. Example: for [a, b, c], other b gives a, other
		// a gives null, and an other not in the list gives c.
		object candidate = null;
		for(int i = 0; i < _span_reference_areas.size(); i++) {
			
			object test = _span_reference_areas.getAt(i);
			
			if ( Object.ReferenceEquals( other, test ) ) {
				break;
			}
			
			candidate = test;
		}
		
		if ( candidate != null && candidate is SpanReferenceArea ) {
			return (SpanReferenceArea)candidate;
		}
		
		return null;
	}
	
	public IPDFWriter getWriter() {
		return  new SubRegionWriter();
	}

	/// <summary>
	/// A null list yields an empty enumerator, so foreach over the sub-region still works.
	/// </summary>
	public IEnumerator GetEnumerator() {
		if ( _span_reference_areas == null ) return new GenericList().GetEnumerator();
			
		return _span_reference_areas.GetEnumerator();
	}

	public int size() {
		if ( _span_reference_areas == null ) return 0;
		
		return _span_reference_areas.size();
	}
	
	public void clear() {
		if ( _span_reference_areas != null ) _span_reference_areas.clear();
	}

	public void add_range(IEnumerable other) {
		if ( _span_reference_areas == null ) _span_reference_areas = new GenericList();
			
		_span_reference_areas.add_range(other);
	}
	
	public void remove_last() {
		if ( _span_reference_areas != null ) _span_reference_areas.remove_last();
	}
		
	public Object last() {
		if ( _span_reference_areas == null ) return null;
		
		return _span_reference_areas.last();
	}
	
	public bool getHasNothingInIt() {
		
		if ( _span_reference_areas == null ) return true;
		
		// Returns true for a null or empty list, or when every span area reports nothing in it;
		// the first span area with content returns false.
		foreach(SpanReferenceArea sra in _span_reference_areas) {
			if ( ! sra.getHasNothingInIt() ) {
				return false;
			}
		}

		return true;
	}
	
}

}
