/*
 * Chooses the column width strategy for a table and may first adjust its table-column elements.
 * When exactly one column lacks a column-width and none is proportional, that column is given
 * whatever positive content width the others leave. Fixed handling then applies if table-layout is
 * fixed or every column has a width. Under fixed handling, UsingTableColumns is chosen only when
 * all columns have widths, and the equal-split calculator otherwise. Every other table gets
 * ColumnWidthCalculatorAuto.
 */
namespace ibex4.utils.columnwidthcalcs
{
	using System;
	
	using logging;
	using ibex4.renderer;
	using ibex4.collections;
	using utils.helpers;
	using constants;
	using formattingobjects.tables;
	using properties;

    class ColumnWidthCalculatorFactory
	{
		private const short COLUMN_WIDTH_ID = 198;
		private const short TABLE_LAYOUT_ID = 205;

		private ColumnWidthCalculatorFactory ()
		{}

		public static ColumnWidthCalculator make (RenderingContext rc, FOTable table)
		{
			GenericList columns = table.getColumns ();
			int columns_with_no_width = 0;
			if (!GenericList.empty(columns)) {
				int total_widths_as_mps = 0;
				FOTableColumn first_non_fixed_width = null;
				foreach (FOTableColumn c in columns) {
					if (!c.getHasProperty(COLUMN_WIDTH_ID)) {
						columns_with_no_width++;
						first_non_fixed_width = c;
					}
					else {
						String directive = c.get(COLUMN_WIDTH_ID).getSpecifiedWithUnits();
						if (directive != null && directive.StartsWith("proportional"))
						{
							// Setting the count to 2 ends the scan and keeps the single-column
							// fill below from running once any width is proportional.
							columns_with_no_width = 2;
							break;
						}
						total_widths_as_mps += c.@get(COLUMN_WIDTH_ID).getMps(c);
					}
				}
				if (columns_with_no_width == 1) {
					int difference = table.content_inline_progression_dimension - total_widths_as_mps;
					if (difference > 0) {
						Property p = rc.getFactory ().makeNew (COLUMN_WIDTH_ID);
						// Example: a content width of 200000 mps with 150000 used by the other
						// columns leaves 50000, written as "50pt". The cast truncates, so 50900
						// also gives 50pt. The new property then gives every column a width for
						// the check below.
						p.setSpecified (rc, ibex4.utils.helpers.IntHelper.stringFromLong ((int) (difference * 0.001F)) + "pt");	// set in pts, inefficient but works
						first_non_fixed_width.addProperty (COLUMN_WIDTH_ID, p);
					}
				}
			}

			String table_layout = table.@get (TABLE_LAYOUT_ID).getString(table);
			bool tableMode = false;
			if("fixed".Equals (table_layout)) tableMode = true;
			else if(columns!=null && columns.Count>0) {
				tableMode = true;
				foreach(FOTableColumn c in columns) {
					if (!c.getHasProperty(COLUMN_WIDTH_ID)) {
						tableMode = false;
						break;
					}
				}
			}
			if (tableMode) {
				if (GenericList.empty (columns)) {
					return new ColumnWidthCalculatorNoTableColumns ();
				}
				else {
					bool all_columns_have_specified_width = true;
					bool some_columns_have_specified_widths = false;
					foreach (FOTableColumn c in columns) {
						if (c.getHasProperty (COLUMN_WIDTH_ID)) {
							some_columns_have_specified_widths = true;
							continue;
						}
						all_columns_have_specified_width = false;
					}

					if (all_columns_have_specified_width) {
						return new ColumnWidthCalculatorUsingTableColumns ();
					}
					else if (some_columns_have_specified_widths && !all_columns_have_specified_width) {
						// Mixing columns with and without widths empties the column list before
						// the equal-split calculator is returned.
						ibex4.logging.Logger.getLogger().info("problem with table from " + table.getXMLLocation() + " some but not all table columns have a width, using automatic layout");
						columns.clear ();
						return new ColumnWidthCalculatorNoTableColumns ();
					}
					else {
						return new ColumnWidthCalculatorNoTableColumns ();
					}
				}
			} else {
				// Proportional widths only trigger a warning here; the auto calculator is returned
				// either way.
				if (columns != null && columns.Count > 0) {
					foreach (FOTableColumn c in columns) {
						if (c.getHasProperty (COLUMN_WIDTH_ID)) {
							String s = c.get (COLUMN_WIDTH_ID).getString (c);
							if (s != null && s.StartsWith ("proportional-column-width")) {
								ibex4.logging.Logger.getLogger ().warning ("error on fo:table-column from " + c.getXMLLocation() +
									" proportional-column-width can only be used if table-layout='fixed'");
							}
						}
					}

				}
				return new ColumnWidthCalculatorAuto();
			}
		}//make
	}				
}
