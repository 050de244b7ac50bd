namespace ibex4.interfaces {
	/// <summary>
	/// Marks an inline which formats numbers and so needs the page sequence attributes when its line is written.
	/// </summary>
	interface AnObjectNeedingNumberFormats {
	}
}
