/*
 * Before two parsed tokens are combined, makeUnitsSame gives them one unit. Nothing happens if
 * either token is null or the units already match. A NONE or SCALAR side takes the other's unit,
 * and otherwise the right token is converted to the left's unit.
 */
namespace ibex4.parser2
{
	class ParserHelper
	{
		private ParserHelper()
		{
		}

		public static void makeUnitsSame(Token left, Token right)
		{
			if (left == null || right == null)
            {
                return;
            }

            if (left.units == right.units)
            {
                return;
            }

            if (left.units == ibex4.constants.eUnits.NONE || left.units == ibex4.constants.eUnits.SCALAR)
            {
                left.units = right.units;
                return;
            }

            if (right.units == ibex4.constants.eUnits.NONE || right.units == ibex4.constants.eUnits.SCALAR)
            {
                right.units = left.units;
                return;
            }

            right.convertUnitsTo(left.units);
        }

	}
}
