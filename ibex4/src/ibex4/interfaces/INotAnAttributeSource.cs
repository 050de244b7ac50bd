namespace ibex4.interfaces {
	/// <summary>
	/// Marks an object whose own attributes are not used: it takes its direction from its parent.
	/// </summary>
	interface INotAnAttributeSource {
	}
}
