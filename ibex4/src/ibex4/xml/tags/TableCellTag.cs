/*
 * Builds an FOTableCell for each table-cell element, using the XML context stack of open table
 * objects. start finds the enclosing body, header or footer, reuses the open row or pushes an
 * implicit one, applies starts-row and ends-row, and pushes the cell. end pops the cell and, when
 * the cell ended its row, pops and finishes that row too.
 */
using ibex4.constants;
using System;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags
{
	internal class TableCellTag : Tag
	{
		private static Type[] validParents = new Type[]{typeof(FOTableBody),typeof(FOTableHeader),typeof(FOTableFooter)};		   
		private static Type[] rowTypes = new Type[]{typeof(FOTableRow)};
		private static Type[] tableTypes = new Type[]{typeof(FOTableWithFixedHeaders_Collapsed_Borders),
							      typeof(FOTableWithFixedHeaders_Separate_Borders),
							      typeof(FOTableWithVariableHeaders_Collapsed_Borders),
							      typeof(FOTableWithVariableHeaders_Separate_Borders),
							      typeof(FOTableBody),typeof(FOTableHeader),typeof(FOTableFooter)
	};

		


		private FOTableRow startNewRow(RenderingContext rc, XMLContext context, FOTableBody body)
		{
			FOTableRow row = new FOTableRow(rc);
			row.setProperties_ZOrder_Parent(null,context,true);
			row.setParent(context.peek());
			body.addRow(row);
			return row;
		}

		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			context.GetType().Equals(typeof(XMLContext));
			bool startedNewRow = false;
			FOTableBody currentBody = (FOTableBody)context.getGoingBackUpStack(validParents);
			
			if (currentBody == null)
			{
				throw new IbexException(context.getXMLLocation()+" Found a table-cell not contained in a table-body or table-header or table-footer");
			}
			// A null result means no open row was found, so an implicit row is created for this
			// cell.
			FOTableRow currentRow = (FOTableRow)context.getGoingBackUpStack(rowTypes,tableTypes);
			if (currentRow == null)
			{
				startedNewRow = true;
				currentRow = startNewRow(rc, context, currentBody);
				context.push(currentRow);
			}
			FOTableCell cell = new FOTableCell(rc);
			cell.setProperties_ZOrder_Parent(attrs,context,true);
			// For example, a rowspan-3 cell in a keep-together row, with no keep-together of its
			// own, takes the row's value when RowKeepImpliesCellKeep is on.
			if (rc.Settings.RowKeepImpliesCellKeep && 
			    cell.getRowspan() > 1 && 
			    currentRow != null &&
			    currentRow.getHasProperty(Ids.KEEP_TOGETHER) &&
			    !cell.getHasProperty(Ids.KEEP_TOGETHER))
			{
				cell.setProperty(Ids.KEEP_TOGETHER,currentRow.get(Ids.KEEP_TOGETHER));
			}
			// A starts-row cell in an already open row closes that row and opens another; a row
			// just created for this cell is already new.
			if (cell.get(Ids.STARTS_ROW).getSpecifiedEquals("true") && !startedNewRow)
			{				
				currentBody.updateRowspansAfterReadingAllCellsInRow(currentRow);
				context.pop();
				currentRow = startNewRow(rc, context, currentBody);
				context.push(currentRow);
			}
			else if (cell.get(Ids.ENDS_ROW).getSpecifiedEquals("true"))
			{
				cell.setCellEndedRow(true);
			}

			cell.setParent(context.peek());
			currentRow.addSettingColumnNumber(cell);
			FOTable t = context.getContainingTable();
			if (t != null)
			{
				// For example, a highest zero-based column of 3 tells the table that at least 4
				// columns exist.
				int col = cell.getColumnNumberHighestZeroBased()+1;
				t.updateHighestColumnNumberDiscovered(col);
			}
			context.push(cell);
		}

		public override void end(RenderingContext rc, XMLContext context)
		{
			FOTableCell cell = (FOTableCell)context.peek();
			context.pop();
			// The row below the cell is popped; its rowspans are updated only when its parent is a
			// table body.
			if (cell.getEndedRow())
			{
				object block = context.peek();
				context.pop();
				if (block is FOTableRow)
				{
					FOTableRow row = (FOTableRow)block;
					object rowParent = row.getParent();
					if (rowParent is FOTableBody)
					{
						FOTableBody body = (FOTableBody)rowParent;
						body.updateRowspansAfterReadingAllCellsInRow(row);
					}
				}
			}

		}
	}
}
