namespace ibex4.interfaces {
	/// <summary>
	/// Marks an object which takes its properties from its parent rather than holding its own.
	/// </summary>
	interface IUsePropertiesOfParent {
	}
}
