/*
 * Builds table-body nodes and links them to their table: makeBlock creates an FOTableBody,
 * attachChildObjectToParent adds it to the nearest containing table, and preEnd finishes any row
 * left on top of the context stack.
 */
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class TableBodyTag : AbstractBlockTag
	{
		public TableBodyTag() : base() { }
		
		protected override BlockLevelNode makeBlock(RenderingContext rc, 
			XMLContext context, GenericMap attrs) 
		{
			return new FOTableBody(rc);
		}

		public override void attachChildObjectToParent(XMLContext context,
			BlockLevelNode block)
		{
			FOTable table = context.getContainingTable();
			if (table == null)
			{
				// A table-body with no enclosing table stops processing, and the message gives the
				// element's XML location.
				throw new IbexException(block.getXMLLocation() 
					+ " Found a table-body not contained in a table");
			}
			table.addBody((FOTableBody) block);
		}

		protected override void preEnd(RenderingContext rc, XMLContext context, BlockLevelNode block)
		{
			ObjectWithAttributes o = context.peek();
			// chop off the row (it has be put at end of main table)
			if (o is FOTableRow) 
			{ 
				// Row spans are updated while the row is still on the stack, so the body accounts
				// for every cell in that final row.
				context.getContainingTableBody().updateRowspansAfterReadingAllCellsInRow((FOTableRow)o);
				context.pop();
			}
		}        
	}
}
