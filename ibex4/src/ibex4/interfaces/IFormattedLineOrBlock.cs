namespace ibex4.interfaces {
	/// <summary>
	/// A line or a block, as kept in the list of formatted elements of a block.
	/// </summary>
	interface IFormattedLineOrBlock {
	}
}
