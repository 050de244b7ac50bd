namespace ibex4.utils.columnwidthcalcs
{
	using logging;
	using ibex4.renderer;
	using ibex4.collections;
	using utils.helpers;
	using constants;
	using formattingobjects.tables;
	using properties;

    /// <summary>
    /// Gives every column the same share, rounded down; a remainder under colCount mps stays
    /// unused.
    /// </summary>
    class ColumnWidthCalculatorNoTableColumns : ColumnWidthCalculator
	{

		public override int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int widthLessIndents, int colCount)
		{
			int[] colWidths = new int[colCount];
			// With no columns an empty array is returned, avoiding division by zero.
			if(colCount>0) {
				int colWidth = widthLessIndents / colCount;
				for(int i=0; i<colCount; i++){
					colWidths[i] = colWidth;
				}
			}
			return colWidths;
		}//method
	}//class
}
