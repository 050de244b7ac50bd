namespace ibex4.interfaces {
	/// <summary>
	/// Marks a formatting object whose text is read into the enclosing block.
	/// </summary>
	interface ITextGoesInParentBlock {
	}
}
