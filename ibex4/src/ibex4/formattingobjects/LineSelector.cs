using ibex4.collections;
using ibex4.logical;

namespace ibex4.formattingobjects{
	/// <summary>
	/// select only those that qualify as Areas for line
	/// </summary>
	internal class LineSelector : ListSelector{
		public override bool include_in_subset(object test) {
			// Only FOLine instances are kept in the subset.
			return(test is FOLine);
			}
		public LineSelector():base(){}
		
		}
	}
