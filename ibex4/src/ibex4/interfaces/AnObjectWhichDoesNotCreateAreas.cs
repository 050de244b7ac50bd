namespace ibex4.interfaces {
	/// <summary>
	/// Marks a formatting object, such as a flow, which creates no areas; property lookups pass over it to its parent.
	/// </summary>
	interface AnObjectWhichDoesNotCreateAreas {
	}
}
