namespace ibex4 {
	/// <summary>
	/// Class to receive callbacks from ibex when it is expanding
	/// fo:flows and fo:staticContent objects.
	/// </summary>
	public interface IPageNumberFormatCallback {

		/// <summary>
		/// Ibex will call this with the number format, produced
		/// by ibex.utils.PageNumberFormatter, for each page
		/// number in the document.
		/// Usually the implementation will call PageNumberFormatter
		/// itself, with some extra knowledge of the system, and
		/// return its output.
		/// </summary>
		/// <param name="number_format">Number format as returned
		/// from ibex.utils.PageNumberFormatter</param>
		/// <param name="page_number">Page number being formatted</param>
		
	    string Format(string number_format, int page_number);
	}
}
