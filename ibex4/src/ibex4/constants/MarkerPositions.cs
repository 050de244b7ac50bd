namespace ibex4.constants
{
	/// <summary>
	/// Summary description for MarkerPositions.
	/// </summary>
	internal class MarkerPositions
	{
		/*
		first-including-carryover	marker-class-name in "includes carryover" position
		last-starting-within-page	marker-class-name in "starts within page" position
		first-starting-within-page	marker-class-name in "starts within page" position
		last-ending-within-page	marker-class-name in "ends within page" position
		*/
		
		public const string FIRST_INCLUDING_CARRYOVER = "first-including-carryover";
		/// <summary>
		/// Unlike TableMarkerPositions, these values have no "-within-table" suffix. Only
		/// first-including-carryover is spelled the same in both classes.
		/// </summary>
		public const string LAST_STARTING_WITHIN_PAGE = "last-starting-within-page";
		public const string FIRST_STARTING_WITHIN_PAGE = "first-starting-within-page";
		public const string LAST_ENDING_WITHIN_PAGE = "last-ending-within-page";
	}
}
