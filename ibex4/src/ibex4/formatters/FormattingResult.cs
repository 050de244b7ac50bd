using ibex4.constants;
using ibex4.regions;

namespace ibex4.formatters {
	/// <summary> 
	/// used as the return type from the methods in the Formatter interface which returns
	/// Areas; formatters return the Area previously placed on the Area tree
	/// by a previously called formatter; this result helps compare the effectiveness of competing layout solutions</summary>

	internal class FormattingResult {
		public int keep_with_next_blocks_count;

		/// <summary>
		/// Set to true before choosing a solution when the content is known not to fit.
		/// </summary>
		public bool overflow; // always returned by formatters; returns true if the formattable object did not fit completely in the specified area
		public bool no_content; // always returned by formatters; returns true if the formattable object did anything at all, even formatting space/color/borders/padding

		public break_type terminating_break_type;
		/// <summary>
		/// True only for page_before, page_after, even_page and odd_page breaks; column and other
		/// break types give false.
		/// </summary>
		public bool getIsAPageBreak() {
			return terminating_break_type == break_type.page_before || 
				terminating_break_type == break_type.page_after    ||   
				terminating_break_type == break_type.even_page     || 
				terminating_break_type == break_type.odd_page; 
		}
		

		// used in testing, not in production
		public SpanReferenceArea sra;
	}
}
