/*
 * Splits the available width equally among the columns, and integer division drops the remainder:
 * 100001 over 3 columns gives 33333 each. With no columns the array is empty.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.properties;
using xslfo.renderer;

namespace xslfo.utils.columwidthcalcs {
   internal class ColumnWidthCalculatorNoTableColumns : ColumnWidthCalculator
   {
      public override int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int widthLessIndents, int colCount)
      {
         int[] columnWidths = new int[colCount];
         if (colCount > 0)
         {
            int allocation = widthLessIndents / colCount;
            for (int iCol = 0; iCol < colCount; iCol++)
            {
               columnWidths[iCol] = allocation;
            }
         }

         return columnWidths;
      }
   }
}
