/*
 * Base for the column width strategies. calcColumnWidths takes the column count from the table's
 * highest discovered column number and passes it to the subclass, which returns one width per
 * column.
 */
namespace ibex4.utils.columnwidthcalcs
{
	using logging;
	using ibex4.renderer;
	using ibex4.collections;
	using utils.helpers;
	using constants;
	using formattingobjects.tables;

    abstract class ColumnWidthCalculator
	{

		protected ColumnWidthCalculator ()
		{
		}

		public int[] calcColumnWidths (RenderingContext rc, FOTable table, int widthLessIndents)
		{
			int colCount = table.getHighestColumnNumberDiscovered ();
			return calcColumnWidthsImpl(rc, table, widthLessIndents, colCount);
		}

		public abstract int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int widthLessIndents, int colCount);
	}
}
