using ibex4.collections;
using ibex4.formattingobjects.inline;

namespace ibex4.formattingobjects{
	/// <summary>
	/// select only the word breaks which stand for a single space
	/// </summary>
	internal class SelectorWordBreaksContainingOneSpace : ListSelector{
		public override bool include_in_subset(object test) {
			PCDATA_WordBreak word = test as PCDATA_WordBreak;
			return(word != null && word.space_count == 1);
			}
		public SelectorWordBreaksContainingOneSpace():base(){}

		}
	}
