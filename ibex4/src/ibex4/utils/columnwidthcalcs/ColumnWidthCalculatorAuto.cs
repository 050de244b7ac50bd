/*
 * Works out automatic table column widths from the content of header and body cells. calculateData
 * builds one AutoData per column, seeded from table-column widths and then raised by consider for
 * each sampled row. calcColumnWidthsImpl turns those figures into starting widths, grows columns
 * whose content wants more room, and then spreads leftover space or shrinks wide columns on
 * overflow. _data and _abortAutoFormatUseProportional are instance state shared by these methods
 * and rebuilt on each call; whenever the flag ends up set, every column gets an equal share
 * instead.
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
	using xml;
	using properties;

    /// <summary>
    /// Per-column figures in mps. longest_word_mps and all_words_mps come from cell content;
    /// maximum_width starts as the available width; expand marks columns that take a share of spare
    /// space.
    /// </summary>
    class AutoData {
		public int longest_word_mps;
		public int all_words_mps;
		public int minimum_width_specified;
		public int maximum_width;
		public int maximum_width_specified;
		public bool expand;
	}
	class ColumnWidthCalculatorAuto : ColumnWidthCalculatorNoTableColumns
	{
		private const short TABLE_COLUMN_MIN_WIDTH_DEFAULT_ID = 66;
		private const short COLUMN_NUMBER_ID = 197;
		private const short COLUMN_WIDTH_ID = 198;

		private bool _abortAutoFormatUseProportional = false;

		AutoData[] _data;

		/// <summary>
		/// Table-column elements are read in order. A column without column-number takes the number
		/// after the previous one, and an out-of-range number is logged and treated as 1. A
		/// non-auto column-width sets both the specified minimum and maximum to that width in mps,
		/// and consider can only raise them afterwards.
		/// </summary>
		void getValuesFromTableColumns(GenericList columns, int col_count, FOTable table) {
			int next_column = 1;
            foreach (FOTableColumn FO_Table_Column in columns)
			{
				int theColumnNumber = next_column;

				if (FO_Table_Column.getHasProperty(COLUMN_NUMBER_ID)) {
					Property PP = FO_Table_Column.@get (COLUMN_NUMBER_ID);
					theColumnNumber = PP.getInteger (FO_Table_Column);
				}
				if (theColumnNumber < 1 || theColumnNumber > col_count) {
					StringBuilder ms = new StringBuilder ();
					ms.Append("table-column").Append (" element has invalid ").Append (Ids.names [COLUMN_NUMBER_ID]).
						Append (" attribute '").Append (theColumnNumber).Append ("'");
					ibex4.logging.Logger.getLogger().warning(ms.ToString());
					theColumnNumber = 1;
				}

				int zeroBasedColNumber = theColumnNumber - 1;
                
                if (FO_Table_Column.getHasProperty(COLUMN_WIDTH_ID)) {
					Property w = FO_Table_Column.@get (COLUMN_WIDTH_ID);
					// set minimum of min attr and word width
					if(w !=null && !w.getIsAuto(FO_Table_Column)) {
						if(zeroBasedColNumber>=0 && zeroBasedColNumber<_data.Length) {
							_data[zeroBasedColNumber].maximum_width_specified = w.getMps(table);
							_data[zeroBasedColNumber].minimum_width_specified = _data[zeroBasedColNumber].maximum_width_specified;
						}
					}
				}
				next_column = theColumnNumber + 1;
			}
		}

		/// <summary>
		/// Rebuilds _data for col_count columns, then samples up to AutoLayoutHeaderRowsToConsider
		/// header rows, which do not count against the body limit, and then body rows across all
		/// bodies until AutoLayoutBodyRowsToConsider is reached.
		/// </summary>
		void calculateData(RenderingContext rc, FOTable table, int widthLessIndents, int col_count) {
			_data = new AutoData[col_count];
			
			for(int i=0; i<col_count; i++) {
				_data[i] = new AutoData();
				_data[i].maximum_width = widthLessIndents;
			}
			GenericList columns = table.getColumns ();			
			if (!GenericList.empty(columns)) {
				getValuesFromTableColumns(columns, col_count, table);
			}

			if (rc.Settings.AutoLayoutHeaderRowsToConsider > 0) {
				FOTableHeader header = table.getHeader ();
				if (header != null) {
					consider (rc, header, rc.Settings.AutoLayoutHeaderRowsToConsider);
				}
			}
			if (!_abortAutoFormatUseProportional) {
				int consideredCount = 0;
				foreach (FOTableBody body in table) {
					body.calcTraits ();
					// Each body is passed only the rows left in the budget: with a limit of 20 and
					// 12 rows counted from the first body, the second body gets 8.
					consideredCount += consider (rc, body, rc.Settings.AutoLayoutBodyRowsToConsider - consideredCount);
					if (consideredCount >= rc.Settings.AutoLayoutBodyRowsToConsider || _abortAutoFormatUseProportional) {
						break;
					}
				}
			}
		}

		public override int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int available_width_less_indents, int colCount)
		{
			_abortAutoFormatUseProportional = false;
			int[] column_widths = new int[colCount];
			
			int sum_column_minimum_widths = 0;
			int sum_all_words_mps = 0;

			if (!(_abortAutoFormatUseProportional)) {
				calculateData(rc, table, available_width_less_indents, colCount);

				for (int i = 0; i < colCount; i++) {
					int colMinW = 0;
					colMinW = Math.Max(colMinW, _data[i].minimum_width_specified);
					colMinW = Math.Max(colMinW, _data[i].longest_word_mps);
					// A column starts at the largest of its specified minimum, its longest word,
					// and AutoLayoutMinWidthPts scaled by 1000 to mps. For example, values of 0,
					// 12000 and 5 points give 12000.
					column_widths[i] = Math.Max(colMinW, rc.Settings.AutoLayoutMinWidthPts * 1000);
					sum_column_minimum_widths += _data[i].minimum_width_specified;
					sum_all_words_mps += _data[i].all_words_mps;
				}
			}
			if (_data == null || _data.Length == 0) {
				_abortAutoFormatUseProportional = true;
			}
			// Expansion is tried only while the specified minimums fit; sum_column_minimum_widths
			// then restarts and sums the starting widths.
			if( !_abortAutoFormatUseProportional && sum_column_minimum_widths < available_width_less_indents ) {
				int i;
				sum_column_minimum_widths = 0;
				for( i=0; i<_data.Length;i++) {
					if(_data[i].all_words_mps > column_widths[i]) {
						sum_column_minimum_widths += column_widths[i];
						_data[i].expand = true;
					}						
					else {
						sum_column_minimum_widths += column_widths[i];
						_data[i].expand = false;
					}
				}

				// The space left after all starting widths is shared among expanding columns in
				// proportion to all_words_mps over the sum across every column, so the shares of
				// non-expanding columns stay in the remainder handled below.
				int available = available_width_less_indents - sum_column_minimum_widths;
				
				for(i=0; i<colCount;i++) {
					if(_data[i].expand ) {
						float f = ((float)_data[i].all_words_mps) / ((float)sum_all_words_mps);
						// An expanding column grows by its share but never past all_words_mps.
						// Example: available width 100000, starts [10000, 20000], all_words
						// [40000, 20000]. Only column 0 expands, 70000 is free, and its share
						// 40000/60000 gives 46666 + 10000 = 56666, which is capped at 40000.
						int wnew = (int)(available * f) + column_widths[i];
						if(wnew > _data[i].all_words_mps) {
							wnew = _data[i].all_words_mps;
						}
						column_widths[i] = wnew;
					}
				}
				// allocate remaining uneven to widths
				int left_over = available_width_less_indents;
				for(int j=0; j<column_widths.Length;j++) {
					left_over -= column_widths[j];
				}
                if (left_over > 0 && column_widths.Length>0) {
                    // The remainder is split equally with integer division. Continuing the
                    // example, a left_over of 40000 adds 20000 to each column, giving [60000,
                    // 40000].
                    left_over /= column_widths.Length;

                    for (int j = 0; j < column_widths.Length; j++) {
                        column_widths[j] += left_over;
                    }
                }
                else if (left_over < 0)
                {
                    // On overflow, columns holding more than pct percent of the total are cut by a
                    // quarter each, and cutting stops once the excess is gone. If no column
                    // qualifies, pct drops by one, and below 2 the layout falls back to equal
                    // widths. Each pass counts toward the limit of 100. Example: available 100000,
                    // widths [90000, 30000], pct 50. The excess is 20000, column 0 holds 75%, its
                    // cut of 22500 is capped at 20000, and the next pass finds no excess.
                    float pct = rc.Settings.AutoLayoutOnOverflowReduceIfWiderThanPct;
                    int tryCount = 0;
                    do
                    {

                        int sum = 0;
                        for (i = 0; i < column_widths.Length; i++)
                        {
                            sum += column_widths[i];
                        }

                        int totalReduction = sum - available_width_less_indents;

                        if (totalReduction <= 0)
                        {
                            break;
                        }

                        GenericList eligibleColumns = new GenericList();
                        for (i = 0; i < column_widths.Length; i++)
                        {
                            float proportion = ((float)column_widths[i] / (float)sum) * 100f;
                            if (proportion > pct)
                                eligibleColumns.push_back(i);
                        }
                        if (eligibleColumns.empty())
                        {
                            pct--;
                            if (pct < 2f)
                            {
                                _abortAutoFormatUseProportional = true;
                                break;
                            }
                        }
                        else
                        {
                            foreach (int i2 in eligibleColumns)
                            {
                                int reduce = (int)(column_widths[i2] * 0.25f);
                                if (reduce > totalReduction)
                                {
                                    reduce = totalReduction;
                                }
                                column_widths[i2] -= reduce;
                                totalReduction -= reduce;

                                if (totalReduction <= 0)
                                {
                                    break;
                                }
                            }
                        }
                        tryCount++;
                    } while (tryCount < 100);
                    if (tryCount >= 100)
                    {
                        _abortAutoFormatUseProportional = true;
                    }
                    // Only on this overflow path, any column narrower than the
                    // TABLE_COLUMN_MIN_WIDTH_DEFAULT_ID width times AutoFormatMinWidthMultipler
                    // forces the equal split.
                    int minWidth = table.@get(TABLE_COLUMN_MIN_WIDTH_DEFAULT_ID).getMps(table);
                    minWidth *= rc.Settings.AutoFormatMinWidthMultipler;
                    for (int jj = 0; jj < column_widths.Length; jj++)
                    {
                        if (column_widths[jj] < minWidth)
                            _abortAutoFormatUseProportional = true;
                    }
                }
            }
			// Equal fallback with integer division: 100000 over 3 columns gives 33333 each, and no
			// columns gives an empty array.
			if (_abortAutoFormatUseProportional) {
				int colWidth = available_width_less_indents;
				if(colCount==0) colWidth = 0;
				else colWidth/=colCount;
				for(int i=0; i<colCount; i++){
					column_widths[i] = colWidth;
				}
			}
			return column_widths;
		}


        /// <summary>
        /// Spreads one cell's figures over the columns it spans using integer division; for
        /// example, all_words 30001 over colspan 3 leaves 10000 per column. maximum_width is not
        /// touched.
        /// </summary>
        public static void divideAutoDataByColspan(AutoData cell_data, int colspan) {
        	if (colspan > 1) {
        		cell_data.all_words_mps /= colspan;
        		cell_data.longest_word_mps /= colspan;
        		cell_data.maximum_width_specified /= colspan;
        		cell_data.minimum_width_specified /= colspan;
        	}
        }
		
        /// <summary>
        /// Merges cell figures from the rows of one header or body into _data, keeping the larger
        /// value per field for every column a cell covers, and returns the number of rows counted.
        /// The limit is checked before a row is counted, so the loop ends once the count exceeds
        /// maxRowsToConsider.
        /// </summary>
        int consider(RenderingContext rc, FOTableBody body, int maxRowsToConsider)
		{
			int res = 0;

			foreach (FOTableRow row in body){
				row.calcTraits();
				if (res > maxRowsToConsider) {
					break;
				}
				res++;
				foreach (FOTableCell cell in row) {
					int columnNumberZeroBased = cell.getColumnNumberLowestZeroBased();
					int colspan = cell.getColspan();
					// Cells whose lowest column lies outside _data are skipped, and a span running
					// past the last column is clipped by the inner loop.
					if (columnNumberZeroBased >= 0 && columnNumberZeroBased < _data.Length) {
						AutoData cell_data = cell.getCalculateAutoData (rc, 0);
						int cell_extra_width_mps = cell.getBorderAndPaddingInline();
						// Border and padding widen only the longest word, and they are added
						// before the division by colspan.
						cell_data.longest_word_mps += cell_extra_width_mps;
						colspan = Math.Max(1, colspan);
						divideAutoDataByColspan(cell_data, colspan);
						for(int spanned_column = columnNumberZeroBased;spanned_column<_data.Length && spanned_column<columnNumberZeroBased + colspan; spanned_column++)
						{
							_data[spanned_column].maximum_width_specified = Math.Max(_data[spanned_column].maximum_width_specified,
									cell_data.maximum_width_specified);
							_data[spanned_column].minimum_width_specified = Math.Max(_data[spanned_column].minimum_width_specified,
								cell_data.minimum_width_specified);
							_data[spanned_column].all_words_mps = Math.Max(_data[spanned_column].all_words_mps,
								cell_data.all_words_mps);
							_data[spanned_column].longest_word_mps = Math.Max(_data[spanned_column].longest_word_mps,
								cell_data.longest_word_mps);
						}

					}					
				}
			}
			return res;
		}
	}
}
