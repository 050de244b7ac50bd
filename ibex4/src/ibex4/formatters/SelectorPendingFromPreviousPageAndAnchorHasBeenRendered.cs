using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.formatters{
	/// <summary>
	/// select only the footnotes pending from a previous page whose anchor has been rendered
	/// </summary>
	internal class SelectorPendingFromPreviousPageAndAnchorHasBeenRendered : ListSelector{
		public override bool include_in_subset(object test) {
			FOFootnote fn = test as FOFootnote;
			return(fn != null && fn.getPendingFromPreviousPage() && fn.getAnchorHasBeenRendered());
			}
		public SelectorPendingFromPreviousPageAndAnchorHasBeenRendered():base(){}

		}
	}
