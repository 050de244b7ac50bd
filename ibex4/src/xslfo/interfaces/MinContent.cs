/*
 * Result holder filled by a table cell's auto-layout measurement: the minimum width and the full
 * content width.
 */
namespace xslfo.interfaces
{

   internal class MinContent
   {
      public int minWidth;
      public int contentWidth;
   }
}
