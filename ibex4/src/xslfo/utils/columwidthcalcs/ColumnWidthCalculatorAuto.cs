/*
 * Sizes table columns from their content for automatic table layout. calculateData first lets
 * every column grow to the full width and pins columns that have an explicit fo:table-column width
 * to that width. It then samples header and body rows through consider, which records each
 * column's content width and minimum width into the arrays these methods share.
 * calcColumnWidthsImpl starts every column at its minimum, shares out the remaining width in
 * proportion to content width and caps each column at its maximum. When a column has no measured
 * content, or the minimums already fill the space, it splits the width equally instead.
 */
using System;
using System.Text;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.properties;
using xslfo.renderer;
using xslfo.utils.helpers;

namespace xslfo.utils.columwidthcalcs {
   internal class ColumnWidthCalculatorAuto : ColumnWidthCalculatorNoTableColumns
   {
      private const short WIDTH = 101;
      private const short NUMBER_COLUMNS_REPEATED = 202;
      private const short COLUMN_WIDTH = 203;
      private const short TABLE_LAYOUT = 210;
      private const int WIDTH_MINIMUM = 281;
      private const int WIDTH_MAXIMUM = 282;
      private const int WIDTH_DEFAULTING = 283;

      /// <summary>
      /// Per-column arrays, recreated on each calcColumnWidthsImpl call and filled by calculateData
      /// and consider; all values use the same units as widthLessIndents.
      /// </summary>
      private int[] _maxWidth;
      private int[] _minWidth;
      private int[] _contentWidth;
      /// <summary>
      /// Set when content-based sizing is abandoned; calcColumnWidthsImpl then splits the width
      /// equally.
      /// </summary>
      private bool _abortAutoFormatUseProportional;
      
      private void calculateData(FOTable table, int widthLessIndents, int colCount)
      {
         int iCol;

         // Every upper limit starts at the whole available width, so only explicit column widths
         // and fixed cell widths lower it.
         for(iCol = 0; iCol < colCount; iCol++)
         {
            _maxWidth[iCol] = widthLessIndents;
         }

         GenericList tableColumns = table.getColumns();
         if(tableColumns != null)
         {
            int firstFreeColumnIndexStartCountingAt1 = 1;
            foreach(FOTableColumn column in tableColumns)
            {
               // A column takes the next free position unless the property with id 202 is present,
               // in which case its value is used as the 1-based position.
               int lColumnIndexStartCountingAt1 = firstFreeColumnIndexStartCountingAt1;
               if (column.attributeExists(NUMBER_COLUMNS_REPEATED))
               {
                  Property numberColumnsRepeatedProp = column.get(NUMBER_COLUMNS_REPEATED);
                  lColumnIndexStartCountingAt1 = numberColumnsRepeatedProp.getInteger();
               }

               // Out-of-range positions are logged and moved to the first column; for example, a
               // value of 0 or colCount+1 ends up at position 1.
               if (lColumnIndexStartCountingAt1 < 1 || lColumnIndexStartCountingAt1 > colCount)
               {
                  StringBuilder warning = new StringBuilder();
                  warning.Append("fo:table-column").Append(" element has invalid ").Append(Ids.names[NUMBER_COLUMNS_REPEATED]).Append(" attribute '").Append(lColumnIndexStartCountingAt1).Append("'");
                  Logger.getLogger().warning(warning.ToString());
                  lColumnIndexStartCountingAt1 = 1;
               }

               int lColNumberZeroBased = lColumnIndexStartCountingAt1 - 1;

               if(column.hasProperty(COLUMN_WIDTH))
               {
                  Property depColWidth = column.get(COLUMN_WIDTH);
                  if(depColWidth != null && !depColWidth.isAuto())
                  {
                     if(lColNumberZeroBased>=0 && lColNumberZeroBased<_minWidth.Length)
                     {
                        // An explicit non-auto column width becomes both the minimum and the
                        // maximum, so this column cannot grow past it.
                        _minWidth[lColNumberZeroBased] = depColWidth.getMps(table);
                        _maxWidth[lColNumberZeroBased] = _minWidth[lColNumberZeroBased];
                     }
                  }
               }

               firstFreeColumnIndexStartCountingAt1 = lColumnIndexStartCountingAt1 + 1;
            }
         }
         {
            // Header rows are measured only when the user agent setting is positive, and the
            // header rows measured do not count against the body row limit.
            if(UserAgentDefaults.AutoLayoutHeaderRowsToConsider > 0)
            {
               FOTableHeader header = table.getHeader();
               if(header != null)
               {
                  consider(header, UserAgentDefaults.AutoLayoutHeaderRowsToConsider);
               }
            }
            {
               if (!_abortAutoFormatUseProportional)
               {
                  GenericList bodies = table.getBodies();
                  int cellsConsidered = 0;
                  foreach (FOTableBody body in bodies)
                  {
                     // Each body gets what is left of the row budget; for example, with a limit of
                     // 20 and 8 rows taken from the first body, the next body gets 12.
                     cellsConsidered += consider(body, UserAgentDefaults.AutoLayoutBodyRowsToConsider - cellsConsidered);

                     if (cellsConsidered >= UserAgentDefaults.AutoLayoutBodyRowsToConsider || _abortAutoFormatUseProportional)
                     {
                        break;
                     }
                  }
               }
            }
         }
      }

      public override int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int widthLessIndents, int colCount)
      {
         _abortAutoFormatUseProportional = false;

         _maxWidth = new int[colCount];
         _minWidth = new int[colCount];
         _contentWidth = new int[colCount];
         int[] columnWidths = new int[colCount];

         if (table.hasProperty(TABLE_LAYOUT) && "auto".Equals(table.get(TABLE_LAYOUT)))
         {
            _abortAutoFormatUseProportional = true;
         }

         {
            int totalMinimumWidthPts = 0;
            int totalContentWidthPts = 0;

            if(!_abortAutoFormatUseProportional)
            {
               calculateData(table, widthLessIndents, colCount);

               for (int iCol = 0; iCol < colCount; iCol++)
               {
                  // A single column with zero content width stops content-based sizing for the
                  // whole table, not just for that column.
                  if(_contentWidth[iCol] == 0)
                  {
                     _abortAutoFormatUseProportional = true;
                     break;
                  }
                  // Each column starts at its minimum, raised to the user agent minimum in points
                  // scaled by 1000.
                  columnWidths[iCol] = Math.Max(_minWidth[iCol], UserAgentDefaults.AutoLayoutMinWidthPts*1000);
                  totalMinimumWidthPts += columnWidths[iCol];
                  totalContentWidthPts += _contentWidth[iCol];
               }
            }
            // Example, with the user agent minimum below 10000: 100000 is available and two
            // columns have minimums of 10000 each and content widths of 30000 and 10000. The extra
            // 80000 is split 3:1, giving 70000 and 30000. If the first column's maximum were
            // 50000, its 20000 excess would move to the second column, giving 50000 and 50000.
            if(!_abortAutoFormatUseProportional && totalMinimumWidthPts < widthLessIndents)
            {
               int extraSpace = widthLessIndents - totalMinimumWidthPts;

               for (int iCol = 0; iCol < colCount; iCol++)
               {
                  // Each share is truncated by the int cast, so the columns can add up to slightly
                  // less than widthLessIndents.
                  float percentageOfRequired = ((float) _contentWidth[iCol]/(float) totalContentWidthPts);
               
                  columnWidths[iCol] += (int) (extraSpace * percentageOfRequired);

                  int overflowPs = columnWidths[iCol] - _maxWidth[iCol];
                  if (overflowPs > 0)
                  {
                     columnWidths[iCol] = _maxWidth[iCol];
                     // Width over the maximum is carried only to the next column, so any excess in
                     // the last column is dropped.
                     if (iCol + 1 < colCount)
                     {
                        columnWidths[iCol + 1] += overflowPs;
                     }
                  }
               }
            }
            else
            {
               // Equal split: with colCount 0 the allocation is 0 and the loop writes nothing, and
               // the remainder of the division is left unused.
               int allocation = widthLessIndents;
               if (colCount == 0)
               {
                  allocation = 0;
               }
               else
               {
                  allocation /= colCount;
               }
               for (int iCol = 0; iCol < colCount; iCol++)
               {
                  columnWidths[iCol] = allocation;
               }
            }
         }

         return columnWidths;
      }

      
      /// <summary>
      /// Measures the rows of one body section and returns how many it took. The limit is checked
      /// before the count is increased, so a limit of 5 processes 6 rows when the body has that
      /// many.
      /// </summary>
      private int consider(FOTableBody body, int maxRowsToConsider)
      {
         int rowsConsidered = 0;

         for (FORowCollectionNode rowCollectionNode = body.getRows().start(); rowCollectionNode != null; rowCollectionNode = rowCollectionNode.next)
         {
            FOTableRow oRow = rowCollectionNode.ptr;
            if(rowsConsidered > maxRowsToConsider)
            {
               break;
            }
            rowsConsidered ++;
            {
               foreach (FOTableCell cell in oRow.getCells())
               {
                  int colNum = cell.getColumnNumberLowestZeroBased();
                  int colSpan = cell.getColspan();

                  {
                     // Only cells spanning one column are measured; cells that span more leave the
                     // arrays unchanged.
                     if (cell.getColspan() <= 1)
                     {
                        Property depCellWidth = cell.get(WIDTH);
                        // A compound width property is replaced by its sub-property with id 283
                        // before the auto test.
                        if (depCellWidth is ACompoundProperty)
                        {
                           depCellWidth = depCellWidth.get(WIDTH_DEFAULTING);
                        }

                        // Auto-width cells report their longest content and their minimum width,
                        // and each column keeps the largest values seen across the sampled rows.
                        if (depCellWidth.isAuto())
                        {
                           MinContent mcSum = new MinContent();
                           cell.getLengthOfLongestLineForTableAutoFormat(mcSum);

                           _contentWidth[colNum] = Math.Max(_contentWidth[colNum], mcSum.contentWidth);
                           _minWidth[colNum] = Math.Max(_minWidth[colNum], mcSum.minWidth);
                        }
                         else if (!(depCellWidth is ACompoundProperty))
                        {
                           if (!depCellWidth.isAuto())
                           {
                              // A fixed cell width can only lower the column's maximum, never
                              // raise it.
                              int fixedWidth = depCellWidth.getMps(body);
                              fixedWidth /= colSpan;
                              for (int iCol = 0; iCol < colSpan; iCol++)
                              {
                                 if (fixedWidth < _maxWidth[colNum + iCol])
                                 {
                                    _maxWidth[colNum + iCol] = fixedWidth;
                                 }
                              }
                           }
                           else
                           {
                              for (int iCol = 0; iCol < colSpan; iCol++)
                              {
                                 int minimumWidth = (depCellWidth.get(WIDTH_MINIMUM).getMps(cell));
                                 minimumWidth /= colSpan;
                                 _minWidth[colNum + iCol] = Math.Max(_minWidth[colNum + iCol], minimumWidth);

                                 int maximumWidth = (depCellWidth.get(WIDTH_MAXIMUM).getMps(cell));
                                 maximumWidth /= colSpan;
                                 _maxWidth[colNum + iCol] = Math.Min(_maxWidth[colNum + iCol], maximumWidth);
                              }
                           }
                        }
                        colNum += colSpan;
                     }
                  }
               }
            }
         }

         return rowsConsidered;
      }
   }
}
