/*
 * Bit masks for a flags integer, each a distinct power of two from 1 to 128.
 */
namespace ibex4.constants {
   internal class CompositeFlags
   {
     /// <summary>
     /// These are static readonly, not const, so they cannot be switch case labels; e.g. flags 33
     /// is 32 + 1, which sets MORE_COMPONENTS and ARG_1_AND_2_ARE_WORDS.
     /// </summary>
     public static readonly int ARG_1_AND_2_ARE_WORDS =1;
     public static readonly int ARGS_ARE_XY_VALUES =2;
     public static readonly int ROUND_XY_TO_GRID =4;
     public static readonly int WE_HAVE_A_SCALE =8;
     public static readonly int RESERVED =16;
     public static readonly int MORE_COMPONENTS =32;
     public static readonly int WE_HAVE_AN_X_AND_Y_SCALE =64;
     public static readonly int WE_HAVE_A_TWO_BY_TWO =128;
   }
}
