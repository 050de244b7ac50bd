/*
 * Handles a table-header according to the table type. With variable headers, the table stores only
 * the header's byte offset and a copy of its attributes, and the element's content is skipped.
 * With fixed headers, an FOTableHeader is built, given the table as parent, set on it and pushed
 * on the context stack.
 */
using ibex4.collections;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags
{
	internal class TableHeaderTag : Tag
	{
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			FOTable t =  context.getContainingTable();
			if (t == null)
			{
				throw new ibex4.exceptions.IbexException("line "+context.current_itr.getLineNumber()+" Found a table-header not contained in a table");
			}
			if (t is FOTableWithVariableHeaders)
			{
				FOTableWithVariableHeaders tv = (FOTableWithVariableHeaders)t;

				tv.setHeaderByteOffset(context.current_itr.getOffsetOfCurrentElement());
				tv.setHeaderAttributes(new GenericMap(attrs));
				context.current_itr.skipRestOfCurrentElement();
			}
			else if (t is FOTableWithFixedHeaders)
			{
				FOTableWithFixedHeaders ft = (FOTableWithFixedHeaders)t;
				string localName = context.getLocalName();
				FOTableHeader h = new FOTableHeader(rc);
				h.setProperties_ZOrder_Parent(attrs,context,true);
				h.updateAfterAttributesSet();
				context.push(h);
				h.setParent(t);
				ft.setHeader(h);
			}
		}

		public override void end(RenderingContext rc, XMLContext context)
		{
			ObjectWithAttributes nd = context.peek();
			// Any row still open on top is finished and popped before the header; nothing is
			// popped for the variable-header path.
			if (nd is FOTableRow)
			{
				context.getContainingTableBody().updateRowspansAfterReadingAllCellsInRow((FOTableRow)nd);
				context.pop();
			}
			if (context.peek() is FOTableHeader)
			{
				context.pop();
			}
			
		}
	}
}
