namespace ibex4.interfaces {
	/// <summary>
	/// Marks the areas which are reference areas, such as regions and block containers; percentages and label positions are resolved against the nearest one.
	/// </summary>
	interface AReferenceArea {
	}
}
