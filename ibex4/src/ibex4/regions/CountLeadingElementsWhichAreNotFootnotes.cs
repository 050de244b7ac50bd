/*
 * Tells a list counter to break out at a footnote and to include only non-footnote elements in its
 * total.
 */
using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.regions {

internal class CountLeadingElementsWhichAreNotFootnotes : ListCounter {
	public override bool break_out(object test) {
		if (test is FOFootnote) return true;
		return false;
	}

	public override bool include_in_total(object test) {
		if (test is FOFootnote) return false;
		return true;
	}


}


}
