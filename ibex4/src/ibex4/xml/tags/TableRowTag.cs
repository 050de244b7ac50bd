/*
 * Opens an FOTableRow for each table-row element inside a body, header or footer, and closes it at
 * the element's end. start removes padding attributes, logging a warning for each, then adds the
 * new row to the body and pushes it. end finishes the row's rowspans and pops it.
 */
using ibex4.renderer;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logging;
using ibex4.collections;

namespace ibex4.xml.tags
{
	
	internal class TableRowTag : Tag 
	{
		private static System.Type[] validParents = new System.Type[]{typeof(FOTableBody),typeof(FOTableHeader),typeof(FOTableFooter)};
		private static System.Type[] tableParent = new System.Type[]{typeof(FOTableWithFixedHeaders_Collapsed_Borders),
										   typeof(FOTableWithFixedHeaders_Separate_Borders),
										   typeof(FOTableWithVariableHeaders_Collapsed_Borders),
										   typeof(FOTableWithVariableHeaders_Separate_Borders)};
		private static string[] badAttributes = new string[]{"padding","padding-after","padding-before","padding-bottom","padding-end",
								    "padding-left","padding-right","padding-start","padding-top"};
		
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			FOTableBody currentBody = (FOTableBody)context.getGoingBackUpStack(validParents);
			if (currentBody == null)
			{
				throw new IbexException(context.getXMLLocation()+" Found a table-row not contained in a table-body");
			}

			// The removal changes the caller's attribute map itself, so later readers of attrs no
			// longer see the padding entries.
			if (!GenericMap.empty(attrs))
			{
				for (int i=0;i<badAttributes.Length; i++)
				{
					if (attrs.ContainsKey(badAttributes[i]))
					{
						attrs.Remove(badAttributes[i]);
						Logger.getLogger().warning(context.getXMLLocation() + " row should not have attribute '"+badAttributes[i]+"', see spec page 134");
					}
				}				
			}
			FOTableRow row = new FOTableRow(rc);
			row.setProperties_ZOrder_Parent(attrs, context, true);
			currentBody.addRow(row);
			context.push(row);
		}

		public override void end(RenderingContext rc, XMLContext context)
		{
			object block = context.peek();
			
			// When a cell with ends-row has already popped this row, the top is not a row and
			// nothing is popped here.
			if (block is FOTableRow)
			{
				FOTableRow row = (FOTableRow)block;
				
				FOTableBody body = context.getContainingTableBody();
				FOTable containingTable = context.getContainingTable();
		
				if (body != null)
				{
					body.updateRowspansAfterReadingAllCellsInRow(row);
				}
				
				context.pop();
			}
			
			
		}
	}
}
