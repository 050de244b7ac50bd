namespace ibex4.parser
{
	/// <summary>
	/// A parser keeps per-parse state, so each call gives a new one.
	/// </summary>
	internal class ParserFactory
	{
		public static ParserBase make()
		{
			return new ibex4.parser2.ShiftReduceParser();
		}
	}
}
