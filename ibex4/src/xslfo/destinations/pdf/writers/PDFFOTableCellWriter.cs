/*
 * Writes a table cell after filling in an inherited background colour. When the cell's own colour
 * is transparent, the code takes the first non-transparent colour found on its row, body, the
 * body's column at the cell's column number, or table. That colour is copied onto the cell and its
 * background traits are recomputed. The inherited composite-block writer then draws borders and
 * children.
 */
using xslfo.collections;
using xslfo.constants;
using torbera.destinations.pdf;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.properties;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFFOTableCellWriter.
	/// </summary>
	internal class PDFFOTableCellWriter: PDFFOCompositeBlockWriter
	{
		private const short PR_BACKGROUND_COLOR = 27;

        protected PDFFOTableCellWriter() : base()
        {
        }
		
		private static PDFFOTableCellWriter _instance = new PDFFOTableCellWriter();
		public static PDFFOTableCellWriter getInstance()
		{
			return _instance;
		}
		
		public override void write(PDFPage page, object obj)
		{
			FOTableCell cell = obj as FOTableCell;
			if(cell == null)
				return;
			// now calculate background color if cell does not define it
			Property prop = cell.get(PR_BACKGROUND_COLOR);
			xslfo.color.FOColour c = prop.getColor(cell);
			// A null colour skips the search entirely; only an explicit transparent colour starts
			// it.
			if(c != null && c.isTransparent())
			{
				// we have to go searching for the background color
				bool bTestBackground = false;
				// test row
				FOTableRow row = (FOTableRow)cell.getParent();
				if(row != null)
				{
					c = row.get(PR_BACKGROUND_COLOR).getColor(row);
					if(!c.isTransparent())
					{
						cell.setAttribute(PR_BACKGROUND_COLOR, c);
						bTestBackground = true;
					}
					else
					{
						
						// test body
						FOTableBody body = (FOTableBody)row.getParent();
						if(body != null)
						{
							c = body.get(PR_BACKGROUND_COLOR).getColor(body);
							if(!c.isTransparent())
							{
								cell.setAttribute(PR_BACKGROUND_COLOR, c);
								bTestBackground = true;
							}
							else
							{
					
								// test column
								int columnNumber = cell.getColumnNumberLowestZeroBased();
								GenericList columns = body.getColumns();
								if(columns != null && columns.Count > columnNumber)
								{
									FOTableColumn column = (FOTableColumn)columns[columnNumber];
									c = column.get(PR_BACKGROUND_COLOR).getColor(column);
									if(!c.isTransparent())
									{
										cell.setAttribute(PR_BACKGROUND_COLOR, c);
										bTestBackground = true;
									}
								}
					
								// test table
								if(!bTestBackground)
								{
									FOTable table = (FOTable)body.getParent();
									if(table != null)
									{
										c = table.get(PR_BACKGROUND_COLOR).getColor(table);
										if(!c.isTransparent())
										{
											cell.setAttribute(PR_BACKGROUND_COLOR, c);
											bTestBackground = true;
										}
									}
									
								}
							}
						}
					}
				}
				// Traits are recalculated only when a colour was copied; otherwise the cell keeps
				// its existing background traits.
				if(bTestBackground)
					cell.calcBackgroundTraits();
				
			}
			base.write(page, obj);
		}
		

	}
}
