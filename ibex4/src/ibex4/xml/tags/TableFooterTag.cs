/*
 * Handles a table-footer according to the table type. A variable-header table keeps only the
 * footer's byte offset and a copy of its attributes, and the footer's content is skipped unread. A
 * fixed-header table gets an FOTableFooter that is built, attached and pushed on the context
 * stack.
 */
using ibex4.collections;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags
{
	internal class TableFooterTag : Tag
	{
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			FOTable t = context.getContainingTable();
			if (t == null)
			{
				throw new ibex4.exceptions.IbexException("line "+context.current_itr.getLineNumber()+" Found a table-footer not contained in a table");
			}
			if (t is FOTableWithVariableHeaders)
			{
				FOTableWithVariableHeaders tv = (FOTableWithVariableHeaders)t;
				tv.setFooterByteOffset(context.current_itr.getOffsetOfCurrentElement());
				tv.setFooterAttributes(new GenericMap(attrs));
				context.current_itr.skipRestOfCurrentElement();
			}
			else if (t is FOTableWithFixedHeaders)
			{
				FOTableWithFixedHeaders ft = (FOTableWithFixedHeaders)t;
				string localName = context.getLocalName();
				FOTableFooter f = new FOTableFooter(rc);
				f.setProperties_ZOrder_Parent(attrs,context,true);
				f.updateAfterAttributesSet();
				context.push(f);
				f.setParent(t);
				ft.setFooter(f);
			}
		}

		public override void end(RenderingContext rc, XMLContext context)
		{
			ObjectWithAttributes nd = context.peek();
			// A row left open on top is finished and popped first. The footer is popped only if
			// present, since the variable-header path pushes nothing.
			if (nd is FOTableRow)
			{
				context.getContainingTableBody().updateRowspansAfterReadingAllCellsInRow((FOTableRow)nd);
				context.pop();
			}
			if (context.peek() is FOTableFooter)
			{
				context.pop();
			}
			
		}
	}
}
