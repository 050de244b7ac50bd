/*
 * Chooses the column width strategy for a table. Fixed sizing is used when table-layout is "fixed"
 * or when every fo:table-column has a column-width. Under fixed sizing, a table with no columns
 * gets an equal split and one where all columns have widths is sized from them. One where only
 * some columns have widths has its column list cleared and also gets an equal split. Any other
 * table uses content-based automatic layout, after a warning for each column that uses
 * proportional-column-width.
 */
using System;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.properties;
using xslfo.regex;

namespace xslfo.utils.columwidthcalcs {
   internal class ColumnWidthCalculatorFactory
   {
      private const short COLUMN_WIDTH = 203;
      private const short TABLE_LAYOUT = 210;

      private ColumnWidthCalculatorFactory() { }

      public static ColumnWidthCalculator make(FOTable table)
      {
         String layout = (String) table.get(TABLE_LAYOUT).getString(table);

         // we'll use fixed if the variable says so, or if ALL the columns have a col-width.

         bool hasEnoughInfoForFixed = false;
         // Unless the layout keyword is fixed, every column needs a width, and an empty or absent
         // column list does not count as enough.
         GenericList columns = table.getColumns();
         if("fixed".Equals(layout))
         {
            hasEnoughInfoForFixed = true;
         }
         else if(columns!=null && columns.Count > 0)
         {
            hasEnoughInfoForFixed = true;
            foreach(FOTableColumn column in columns)
            {
               if(!column.hasProperty(COLUMN_WIDTH))
               {
                  hasEnoughInfoForFixed = false;
                  break;
               }
            }
         }

         if(hasEnoughInfoForFixed)
         {
            // if didn't say fixed, but has column-widths for all columns.  make it fixed.

            if(columns == null || columns.Count == 0)
            {
               return new ColumnWidthCalculatorNoTableColumns();
            }

            // noColumnsHaveAWidth is set true as soon as any column has a width.
            bool allColumnsHaveAWidth = true;
            bool noColumnsHaveAWidth = false;
            foreach(FOTableColumn column in columns)
            {
               if(column.hasProperty(COLUMN_WIDTH))
               {
                  noColumnsHaveAWidth = true;
               }
               else
               {
                  allColumnsHaveAWidth = false;
               }
            }
            if(allColumnsHaveAWidth)
            {
               return new ColumnWidthCalculatorUsingTableColumns();
            }
            
            // only some columns had a width

            if (noColumnsHaveAWidth && !allColumnsHaveAWidth)
            {
               Logger.getLogger().info("problem with table from " + table.getXMLLocation() + " some but not all table columns have a width, using automatic layout");
               // The list returned by getColumns is emptied before the equal-split calculator is
               // returned.
               columns.Clear();
               return new ColumnWidthCalculatorNoTableColumns();
            }
            // Reached when the layout is fixed but no column has a width.
            return new ColumnWidthCalculatorNoTableColumns();
         }
         else
         {
            // the table is auto layout, so warn about any column that uses proportional-column-width.

            if (columns != null && columns.Count > 0)
            {
               foreach (FOTableColumn column in columns)
               {
                  if (column.hasProperty(COLUMN_WIDTH))
                  {
                     // Only the width text is checked; the warning is logged and automatic layout
                     // still goes ahead.
                     String columnWidth = (String)column.get(COLUMN_WIDTH).getString(column);
                     if (columnWidth != null && columnWidth.StartsWith("proportional-column-width"))
                     {
                        Logger.getLogger().warning("error on fo:table-column from " + column.getXMLLocation() + " proportional-column-width can only be used if table-layout='fixed'");
                     }
                  }
               }
            }
            return new ColumnWidthCalculatorAuto();
         }
      }
   }
   
   
}
