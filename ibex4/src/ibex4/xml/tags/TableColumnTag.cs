/*
 * Creates one FOTableColumn per repeat of a table-column element and adds each one to the
 * containing table. A throwaway object is built from the attributes only to read column-number and
 * number-columns-repeated, which is clamped to at least 1. Every column then gets the full
 * attributes. Only the last column created is pushed on the context stack.
 */
using ibex4.constants;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.xml.tags
{
	internal class TableColumnTag : Tag
	{
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			FOTable t = context.getContainingTable();
			if (t == null)
			{
				throw new IbexException(context.getXMLLocation()+" Found a table-column not contained in a table");
			}
			ObjectWithAttributes nd = (ObjectWithAttributes)context.peek();

			// the table column tags are normally under the fo:table element not under the fo:table-body
			if (nd != null && nd is FOTableBody)
			{
				// This is only a warning; the column is still added to the table.
				Logger.getLogger().warning(context.getXMLLocation()+ " fo:table-column elements should be under the fo:table not the fo:table-body");
			}
			ObjectWithAttributes tmp = new ObjectWithAttributes(rc);
			tmp.createProperties(context,attrs);
			int repeat = tmp.get(Ids.NUMBER_COLUMNS_REPEATED).getInteger(tmp);
			if (repeat < 1)
			{
				Logger.getLogger().warning("The attribute "+Ids.NUMBER_COLUMNS_REPEATED+" cannot be less than 1, using 1");
				repeat = 1;
			}
			FOTableColumn col = null;
			bool found_column_number = false;
			int column_number = 0;
			if (tmp.getHasProperty(Ids.COLUMN_NUMBER))
			{
				found_column_number = true;
				column_number = tmp.get(Ids.COLUMN_NUMBER).getInteger(tmp);
			}
			
			for (int i=0;i<repeat;i++)
			{
				col = new FOTableColumn(rc);
				col.setProperties_ZOrder_Parent(attrs, context, true);
				if (found_column_number)
				{
					ColumnNumberProperty prop = (ColumnNumberProperty)col.get(Ids.COLUMN_NUMBER);
					// Explicit numbers count up from column-number; for example, column-number 3
					// with 2 repeats gives columns 3 and 4.
					prop.setSpecified(rc,System.Convert.ToString(column_number++));
				}
				t.addColumn(col);
			}

			context.push(col);
		}
	}
}
