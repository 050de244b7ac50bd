/*
 * Sizes columns from fo:table-column widths for fixed layout. A first pass places each column,
 * records fixed widths and collects the columns whose width is proportional-column-width(n). A
 * second pass treats every slot still at zero or below as proportional, reusing the column placed
 * there or creating one with proportional-column-width(1). The width left after the fixed columns
 * is then divided among the proportional columns by their share of the summed proportions. Each
 * column's resolved position is stored on the column and read back in the later passes.
 */
using System;
using System.Text;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.properties;
using xslfo.regex;
using xslfo.renderer;

namespace xslfo.utils.columwidthcalcs {

   internal class ColumnWidthCalculatorUsingTableColumns : ColumnWidthCalculator
   {
      private const short NUMBER_COLUMNS_REPEATED = 202;
      private const short COLUMN_WIDTH = 203;

      /// <summary>
      /// Captures the text inside the parentheses; group 1 is read as the proportion.
      /// </summary>
      private RegexWrapper _proportionalRegex = new RegexWrapper("proportional-column-width\\((.*)\\)");
      
      public override int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int widthLessIndents, int colCount)
      {
         int maxAvailableColumnWidth = widthLessIndents;
         GenericList tableColumns = table.getColumns();
         GenericList columnsWithRepeatedWidthSpecification = new GenericList();
         GenericList columnsWithProportionalWidthSpecification = new GenericList();
         int[] columnWidths = new int[colCount];
         
         int totalFixedWidth = 0;
         int firstFreeColumnIndexStartCountingAt1 = 1;
         foreach(FOTableColumn column in tableColumns)
         {
            Property colWidthProp = column.get(COLUMN_WIDTH);
            String colWidth = colWidthProp.getString(column);
            
            // The position defaults to the slot after the previous column; when the property with
            // id 202 is present, its value is used as the 1-based position instead.
            int lColumnIndexStartCountingAt1 = firstFreeColumnIndexStartCountingAt1;
            if (column.attributeExists(NUMBER_COLUMNS_REPEATED))
            {
               Property numberColumnsRepeatedProp = column.get(NUMBER_COLUMNS_REPEATED);
               lColumnIndexStartCountingAt1 = numberColumnsRepeatedProp.getInteger();
            }

            if (colWidth == null)
            {
               StringBuilder warning = new StringBuilder();
               warning.Append("fo:table-column").Append(" element has no ").Append(Ids.names[COLUMN_WIDTH]).Append(" attribute");
               Logger.getLogger().warning(warning.ToString());

               // A column without column-width is given 3cm and keeps its slot.
               colWidth = "3cm";
            }

            // Positions outside 1..colCount are logged and put at slot 1.
            if (lColumnIndexStartCountingAt1 < 1 || lColumnIndexStartCountingAt1 > colCount)
            {
               StringBuilder warning = new StringBuilder();
               warning.Append("fo:table-column").Append(" element has invalid ").Append(Ids.names[NUMBER_COLUMNS_REPEATED]).Append(" attribute '").Append(lColumnIndexStartCountingAt1).Append("'");
               Logger.getLogger().warning(warning.ToString());
               lColumnIndexStartCountingAt1 = 1;
            }

            int lColNumberZeroBased = lColumnIndexStartCountingAt1 - 1;

            // store it for later use.

            column.setCorrectColumnNumberZeroBased(lColNumberZeroBased);

            // Proportional columns are sized later; every other column is resolved to a fixed
            // width now and added to totalFixedWidth.
            if (_proportionalRegex.IsMatch(colWidth))
            {
               columnsWithProportionalWidthSpecification.Add(column);
            }
            else
            {
               int fixedWidth = colWidthProp.getMps(column);
               totalFixedWidth += fixedWidth;
               columnWidths[lColNumberZeroBased] = fixedWidth;
               columnsWithRepeatedWidthSpecification.Add(column);
            }

            firstFreeColumnIndexStartCountingAt1 = lColumnIndexStartCountingAt1 + 1;
         }


         // Example: of three slots, only slot 0 got a fixed width, so slots 1 and 2 are still 0
         // and become proportional. A fixed width that resolved to zero or less is handled the
         // same way.
         for (int iCol = 0; iCol < columnWidths.Length; iCol++)
         {
            if (columnWidths[iCol] <= 0)
            {
               bool foundMatch = false;
               int lColNo = iCol;
               // The first column found at this position is used, and it is added only if it is
               // not already in the proportional list.
               foreach (FOTableColumn tableColumn in tableColumns)
               {
                  if (tableColumn.getCorrectColumnNumberZeroBased() == lColNo)
                  {
                     if (!columnsWithProportionalWidthSpecification.Contains(tableColumn))
                     {
                        columnsWithProportionalWidthSpecification.Add(tableColumn);
                     }

                     foundMatch = true;
                     break;
                  }
               }

               // No column covers this slot, so a column with proportional-column-width(1) is
               // created to fill it.
               if (!foundMatch)
               {
                  FOTableColumn column = new FOTableColumn(rc);
                  column.setCorrectColumnNumberZeroBased(lColNo);
                  columnsWithProportionalWidthSpecification.Add(column);
                  Property defaultProportional = rc.getFactory().makeNew(COLUMN_WIDTH);
                  defaultProportional.setSpecified(rc, "proportional-column-width(1)");
                  column.addProperty(COLUMN_WIDTH, defaultProportional);
               }
            }
         }

         // The warning is given only once per table; both widths are multiplied by 0.00003528 and
         // rounded to four places for the message.
         if (totalFixedWidth > maxAvailableColumnWidth)
         {
            if(!table.haveWarnedAboutColumnWidths())
            {
               table.setHaveWarnedAboutColumnWidths(true);
               Logger.getLogger().warning(table.getXMLLocation() + " fo:table element has fixed width fo:table-column attributes equalling '" + Math.Round((double)(totalFixedWidth*0.00003528f),4) + "cm', available space is only '" + Math.Round((double)(maxAvailableColumnWidth*0.00003528f),4) + "cm'");
            }
         }
         {
            // Free space can be negative here; proportional columns then get zero width.
            int freePagePs = (maxAvailableColumnWidth - totalFixedWidth);
            // The negative value is clamped only when proportional columns exist to receive it;
            // otherwise it is not used again.
            if (freePagePs < 0 && columnsWithProportionalWidthSpecification.Count > 0)
            {
               Logger.getLogger().warning("fo:table element has fixed width fo:table-column attributes equalling '" + totalFixedWidth + "', available space is only '" + maxAvailableColumnWidth + "' and proportional width columns have no available space");
               freePagePs = 0;
            }

            
            if (columnsWithProportionalWidthSpecification.Count > 0)
            {
               float totalPropSum = 0.0f;
               foreach (FOTableColumn column in columnsWithProportionalWidthSpecification)
               {
                  String colWidth = column.get(COLUMN_WIDTH).getString(column);
                  // The captured text must convert with Convert.ToInt32. Text such as 1.5 throws,
                  // is logged as severe, and that column adds nothing to the sum and keeps
                  // whatever proportion it already had.
                  try
                  {
                     String p = _proportionalRegex.execute(colWidth).value(0, 1);
                     int lProp = System.Convert.ToInt32(p);
                     column.setProportion(lProp);
                     totalPropSum += (int) lProp;
                  }
                  catch (Exception)
                  {
                     Logger.getLogger().severe("Failed to extract column proportion from '" + colWidth + "'");
                  }
               }
               // When the proportions sum to zero, proportional columns keep the values they had
               // after the first two passes.
               if (totalPropSum > 0.0f)
               {
                  foreach (FOTableColumn column in columnsWithProportionalWidthSpecification)
                  {
                     float colProp = column.getProportion();
                     float proportionalMPs = colProp/totalPropSum;
                     // Example: with 60000 free and proportions 1 and 2, the columns get 20000 and
                     // 40000; the float product is truncated by the int cast.
                     columnWidths[column.getCorrectColumnNumberZeroBased()] = (int) (proportionalMPs*freePagePs);
                  }
               }
            }
         }

         return columnWidths;
      }
   }
}
