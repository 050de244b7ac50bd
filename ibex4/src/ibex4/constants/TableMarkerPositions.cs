/*
 * String values for where a marker sits relative to a table, each spelled as the attribute text it
 * matches; the carryover value has the same text as the page-level one.
 */
namespace ibex4.constants
{
	/// <summary>
	/// Summary description for TableMarkerPositions.
	/// </summary>
	internal class TableMarkerPositions
	{
		public const string FIRST_STARTING_WITHIN_TABLE = "first-starting-within-table";
		public const string FIRST_INCLUDING_CARRYOVER = "first-including-carryover";
		public const string LAST_STARTING_WITHIN_TABLE = "last-starting-within-table";
		public const string LAST_ENDING_WITHIN_TABLE = "last-ending-within-table";
	}
}
