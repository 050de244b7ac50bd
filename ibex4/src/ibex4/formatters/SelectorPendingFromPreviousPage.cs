using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.formatters{
	/// <summary>
	/// select only the footnotes still pending from a previous page
	/// </summary>
	internal class SelectorPendingFromPreviousPage : ListSelector{
		public override bool include_in_subset(object test) {
			FOFootnote fn = test as FOFootnote;
			return(fn != null && fn.getPendingFromPreviousPage());
			}
		public SelectorPendingFromPreviousPage():base(){}

		}
	}
