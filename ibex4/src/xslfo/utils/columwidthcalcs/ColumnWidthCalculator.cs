/*
 * Base for table column width strategies: calcColumnWidths takes the column count from the table's
 * highest column number and lets the subclass return one width per column.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.properties;
using xslfo.renderer;

namespace xslfo.utils.columwidthcalcs {

   internal abstract class ColumnWidthCalculator
   {
      public int[] calcColumnWidths(RenderingContext rc, FOTable table, int widthLessIndents)
      {
         int colCount = table.getHighestColumnNumber();
         return calcColumnWidthsImpl(rc, table, widthLessIndents, colCount);
      }

      public abstract int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int widthLessIndents, int colCount);
   }
}
