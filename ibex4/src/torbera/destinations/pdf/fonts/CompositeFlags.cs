/*
 * Bit masks for the flags word of each component in a composite glyph; the subsetter ANDs them to
 * size each component's arguments and transform, and to tell whether another component follows.
 */
namespace torbera.destinations.pdf.fonts
{
    internal class CompositeFlags
    {
        public static readonly int ARG_1_AND_2_ARE_WORDS = 0x0001;
        public static readonly int ARGS_ARE_XY_VALUES = 0x0002;
        public static readonly int ROUND_XY_TO_GRID = 0x0004;
        public static readonly int WE_HAVE_A_SCALE = 0x0008;
        public static readonly int RESERVED = 0x0010;
        public static readonly int MORE_COMPONENTS = 0x0020;

        public static readonly int WE_HAVE_AN_X_AND_Y_SCALE = 0x0040;
        public static readonly int WE_HAVE_A_TWO_BY_TWO = 0x0080;

    }
}
