/*
 * Names the two pass numbers, 1 and 2, as integer constants.
 */
namespace ibex4.constants
{
    internal class PassNumber
    {
        public const int ONE = 1;
        public const int TWO = 2;
    }
}
