namespace xslfo.parsing.sr
{

	using eUnits = xslfo.constants.eUnits;

	
	/// <summary>
	/// Helper class for SR parsing.
	/// Provides methods to ensure all primitives etc. are in the
	/// same units, such that arithmetic operations can be performed without
	/// units getting in the way.
	/// </summary>
	internal class SRParserHelper
	{
		private SRParserHelper() {}

		/// <summary>
		/// Makes the units of both tokens the same, in place, before doing arithmetic. A unitless
		/// or unknown side takes on the other side's units. Otherwise b is converted into a's
		/// units, and a is never changed.
		/// </summary>
		public static void makeUnitsSame(SRToken a, SRToken b)
		{

			if (a == null || b == null)
			{
				return;
			}

			if (a.units == b.units)
			{
				return;
			}

			if (a.units == eUnits.UNKNOWN || a.units == eUnits.SCALAR)
			{
				a.units = b.units;
				return;
			}

			if (b.units == eUnits.UNKNOWN || b.units == eUnits.SCALAR)
			{
				b.units = a.units;
				return;
			}

			b.convertUnitsTo(a.units);
		}
	}
}
