namespace ibex4.constants
{
	/// <summary>
	/// Values of the retrieve-position-within-table property; "first-starting" is the default.
	/// </summary>
	internal class RetrievePositionWithinTableConstants
	{
		public const string FIRST_STARTING = "first-starting";
		public const string FIRST_INCLUDING_CARRYOVER = "first-including-carryover";
		public const string LAST_STARTING = "last-starting";
		public const string LAST_ENDING = "last-ending";
	}
}
