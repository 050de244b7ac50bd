namespace ibex4.interfaces {
	/// <summary>
	/// Marks a formatting object which must have no text content of its own; character data inside it is dropped.
	/// </summary>
	interface AnObjectWhichShouldBeEmpty {
	}
}
