namespace ibex4.interfaces {
	/// <summary>
	/// Marks a property whose value is not parsed as an expression.
	/// </summary>
	interface NotParseable {
	}
}
