namespace ibex4.constants
{
	/// <summary>
	/// Values of the retrieve-boundary-within-table property; "table" is the default.
	/// </summary>
	internal class RetrieveBoundaryWithinTableConstants
	{
		public const string TABLE = "table";
		public const string TABLE_FRAGMENT = "table-fragment";
		public const string PAGE = "page";
	}
}
