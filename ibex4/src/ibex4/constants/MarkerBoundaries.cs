namespace ibex4.constants
{
	/// <summary>
	/// Summary description for MarkerBoundaries.
	/// </summary>
	internal class MarkerBoundaries
	{
		public const string DOCUMENT = "document";
		public const string PAGE = "page";
		public const string PAGE_SEQUENCE = "page-sequence";
	}
}
