using ibex4.collections;
using ibex4.constants;

namespace ibex4.parser 
{
	/// <summary>
	/// Static-only holder. makeUnitsSame here follows the same rules as the instance method on
	/// ShiftReduceParser.
	/// </summary>
	internal class SRParserHelper 
	{
		//
		// private constructor for static access only
		//
		private SRParserHelper() 
		{
		}

		//
		// a and b are 2 operands - if their units are not same, we want to normalize one of
		// them to another (unless result unit is UNKNOWN - then we want to convert
		// either lower precision unit (mm <-> px) to higher precision or PX to UNKNOWN (absolute)
		//
		public static void makeUnitsSame(SRToken a, SRToken b)
		{
			// are operands present?
			if ( a == null || b == null ) return;

			// are the units the same?
			if ( a.units == b.units ) return;

			// is a's units unknown? - use b's units for normalization
			if ( a.units == eUnits.NONE || a.units == eUnits.SCALAR ) 
			{
				a.units = b.units;
				return;
			}

			// is b's units unknown? - use a's units for normalization
			if ( b.units == eUnits.NONE || b.units == eUnits.SCALAR )
			{ 
				b.units = a.units;
				return;
			}

			// convert b to a's units
			b.convertUnitsTo(a.units);
			return;
		}
	}
}
