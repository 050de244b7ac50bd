namespace ibex4.interfaces {
	/// <summary>
	/// Marks a formatting object, such as a float, which is placed out of the normal line flow.
	/// </summary>
	interface IOutOfLineElement {
	}
}
