namespace ibex4.interfaces {
	/// <summary>
	/// Marks a word whose content is known only later, such as a page number citation, so that writing its line is deferred.
	/// </summary>
	interface IsWordWhichShouldBeDeferred {
	}
}
