namespace ibex4.interfaces {
	/// <summary>
	/// Marks a formatting object which is handled as an fo:wrapper.
	/// </summary>
	interface ITreatAsWrapper {
	}
}
