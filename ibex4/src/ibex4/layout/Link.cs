/*
 * Declares only the constant MAX, 9999, on an abstract class that cannot be instantiated itself.
 */
namespace ibex4.layout
{
   abstract internal class Link
   {
      public const int MAX = 9999;
   }
}
