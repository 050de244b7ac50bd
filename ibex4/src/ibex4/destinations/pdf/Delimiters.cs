/*
 * Opening and closing marks for PDF strings: angle brackets for the Unicode form, parentheses
 * otherwise.
 */
namespace ibex4.destinations.pdf
{
	internal class Delimiters
	{
		public const string START_DELIMITER_UNICODE = "<";
		public const string START_DELIMITER_NON_UNICODE = "(";
		public const string END_DELIMITER_UNICODE = ">";
		public const string END_DELIMITER_NON_UNICODE = ")";
	}
}
