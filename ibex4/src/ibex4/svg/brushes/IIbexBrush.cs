namespace ibex4.svg.brushes
{
	/// <summary>
	/// marker for brushes used to fill or stroke svg paths.
	/// </summary>
	internal interface IIbexBrush
	{
	}
}
