/*
 * Sets column widths from table-column elements. Fixed widths are taken as given in mps, and the
 * space they leave is split among proportional-column-width columns by their proportions. The
 * first pass records each element's zero-based column number, which the later passes use to place
 * widths. Every slot still without a positive width then becomes proportional, and a slot no
 * element claims gets a new column with proportion 1.
 */
namespace ibex4.utils.columnwidthcalcs
{

	using System;
	using System.Text;
	
	using logging;
	using ibex4.renderer;
	using ibex4.collections;
	using utils.helpers;
	using constants;
	using formattingobjects.tables;
	using regularex;
	using properties;

	class ColumnWidthCalculatorUsingTableColumns : ColumnWidthCalculator
	{
		private const short COLUMN_NUMBER_ID = 197;
		private const short COLUMN_WIDTH_ID = 198;

		public override int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int widthLessIndents, int colCount)
		{

			// Group 1 captures the text between the parentheses, for example "2" from
			// proportional-column-width(2).
			RegexWrapper reProportionalWidth = rc.getRegexWrapperFactory ().
				make ("proportional-column-width\\((.*)\\)");		
			
			int original_set_width = widthLessIndents;

			GenericList columns = table.getColumns ();

			GenericList fixed_width_columns = new GenericList ();
			GenericList columns_with_proportional_width = new GenericList ();

			int[] colWidths = new int[colCount];
			int total_specified_width = 0;
			int next_column = 1;
			foreach (FOTableColumn FO_Table_Column in columns) {
				Property p = FO_Table_Column.@get (COLUMN_WIDTH_ID);
				String widthSpec = p.getString (FO_Table_Column);
				// Without column-number, a column takes the number after the previous one, so
				// three plain elements fill columns 1, 2 and 3.
				int theColumnNumber = next_column;
				if (FO_Table_Column.getHasProperty(COLUMN_NUMBER_ID)) {
					Property PP = FO_Table_Column.@get (COLUMN_NUMBER_ID);
					theColumnNumber = PP.getInteger (FO_Table_Column);
				}

				if (widthSpec == null) {
					StringBuilder ms = new StringBuilder ();
					ms.Append("table-column").Append (" element has no ").Append (Ids.names [COLUMN_WIDTH_ID]).
						Append (" attribute");
					ibex4.logging.Logger.getLogger().warning(ms.ToString());
					// A column with no width falls back to 3cm and keeps its column number.
					widthSpec = "3cm";
				}
				if (theColumnNumber < 1 || theColumnNumber > colCount) {
					StringBuilder ms = new StringBuilder ();
					ms.Append("table-column").Append (" element has invalid ").Append (Ids.names [COLUMN_NUMBER_ID]).
						Append (" attribute '").Append (theColumnNumber).Append ("'");
					ibex4.logging.Logger.getLogger().warning(ms.ToString());
					theColumnNumber = 1;
				}

				int zeroBasedColNumber = theColumnNumber - 1;

				FO_Table_Column.setCorrectColumnNumberZeroBased (zeroBasedColNumber);

				if (reProportionalWidth.getIsMatch (widthSpec)) {
					columns_with_proportional_width.push_back (FO_Table_Column);
				}
				else {
					int w = p.getMps (FO_Table_Column);
					total_specified_width += w;
					colWidths [zeroBasedColNumber] = w;
					fixed_width_columns.push_back (FO_Table_Column);
				}
				next_column = theColumnNumber + 1;
			}

			// if any columns were not stated they were given widths of 0
			for (int i = 0; i < colWidths.Length; i++) {
				// A slot with no positive width joins the proportional set through the element
				// that claims it, and that element is added at most once.
				if (colWidths [i] <= 0) {
					// find the matching table column if exists
					bool foundMatch = false;
					int my_number = i;

					foreach (FOTableColumn col in columns) {
						if (col.getCorrectColumnNumberZeroBased ()==my_number) {
							if(!columns_with_proportional_width.Contains(col))
								columns_with_proportional_width.push_back (col);
							
							foundMatch = true;
							break;
						}
					}
					// An unclaimed slot gets a new FOTableColumn with
					// proportional-column-width(1), so it shares the remaining space like an
					// explicit proportion of 1.
					if (!foundMatch) {
						FOTableColumn col = new FOTableColumn(rc);
						col.setCorrectColumnNumberZeroBased (my_number);
						columns_with_proportional_width.push_back (col);

						Property p = rc.getFactory ().makeNew (COLUMN_WIDTH_ID);
						p.setSpecified (rc, "proportional-column-width(1)");
						col.addProperty (COLUMN_WIDTH_ID, p);
					}
				}
			}

			if (total_specified_width > original_set_width) {
				// This warning is issued at most once per table and only when
				// WarnIfColumnsWiderThanTable is set; the widths are shown in centimetres.
				if(!table.getHaveWarnedAboutColumnWidths()) {
					table.setHaveWarnedAboutColumnWidths(true);
					if (rc.Settings.WarnIfColumnsWiderThanTable) {
						ibex4.logging.Logger.getLogger().warning(
													table.getXMLLocation() +
													" fo:table element has fixed width fo:table-column attributes equalling '" +
													Math.Round(total_specified_width * 0.00003528f, 4) +
													"cm', available space is only '" +
													Math.Round(original_set_width * 0.00003528f, 4) + 
													"cm'");
					}
				}
			}
			// This can be negative; proportional columns then get zero width from the
			// multiplication below.
			int available_to_fill = original_set_width - total_specified_width;
			if (available_to_fill < 0 && columns_with_proportional_width.Count > 0) {
				ibex4.logging.Logger.getLogger().warning("table element has fixed width table-column attributes equalling '" +
													total_specified_width +
													"', available space is only '" +
													original_set_width +
													"' and proportional width columns have no available space");
				available_to_fill = 0;
			}

			if (columns_with_proportional_width.Count > 0) {


				float total_proportions = 0f;
				foreach (FOTableColumn col in columns_with_proportional_width) {
					String spec =  col.get(COLUMN_WIDTH_ID).getString(col);
					try {
						// If extraction or parsing throws, the error is logged as severe and that
						// column adds nothing to total_proportions.
						String s = reProportionalWidth.execute (spec).value (0, 1);	
						float f = Convert.ToSingle (s, ByteHelper.NZFormat);
						col.setProportion (f);
						total_proportions+=f;
					} catch(Exception ){
						ibex4.logging.Logger.getLogger().severe("Failed to extract column proportion from '" + spec + "'");
					}
				}
				if (total_proportions > 0f)
				{
					foreach(FOTableColumn col in columns_with_proportional_width) {
						float f = col.getProportion ();
						float percentage = f / total_proportions;
						if (col.getCorrectColumnNumberZeroBased () < colWidths.Length) {
							// Each proportional column gets its share of available_to_fill,
							// truncated: with 90000 mps left and proportions 1 and 2, the columns
							// get 30000 and 60000. Nothing is assigned when total_proportions is
							// 0.
							colWidths [col.getCorrectColumnNumberZeroBased ()] = (int) (percentage * available_to_fill);
						}
					}
				}
			}

			return colWidths;
		}//method


	}//class
}
