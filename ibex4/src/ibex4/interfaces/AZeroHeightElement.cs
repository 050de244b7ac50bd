namespace ibex4.interfaces {
	/// <summary>
	/// Marks an inline element which does not count towards the height of its line.
	/// </summary>
	interface AZeroHeightElement {
	}
}
