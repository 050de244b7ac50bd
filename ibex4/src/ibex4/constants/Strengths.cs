/*
 * WIDOW_ORPHAN_LINK equals ALWAYS, so the two cannot be told apart by value.
 */
namespace ibex4.constants {
   internal class Strengths {
      public const int ALWAYS =  999999;   // so atleast above 32767
      public const int WIDOW_ORPHAN_LINK = 999999;
      public const int AUTO = 0;
   }
}
