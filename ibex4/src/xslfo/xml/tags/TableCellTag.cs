/*
 * Handles the start and end of a table cell element while the document is read, keeping the
 * context stack in step with the row structure. start finds the enclosing body, finds or creates
 * the current row, may switch to a new row, and then pushes the cell. end pops the cell; for a
 * cell marked as ending its row, it also pops the row and updates rowspans in the row's body.
 */
using System;
using xslfo.collections;
using xslfo.constants;
using xslfo.destinations.pdf.writers;
using xslfo.exceptions;
using xslfo.formattingobjects;
using xslfo.formattingobjects.lists;
using xslfo.fonts;
using xslfo.fonts.charsets;
using xslfo.fonts.encodings;
using xslfo.fonts.metrics;
using xslfo.fonts.truetype;
using xslfo.fonts.truetype.tables;
using xslfo.instructions;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logging;
using xslfo.logical;
using xslfo.properties.enums;
using xslfo.properties.generated;
using xslfo.properties.support;
using xslfo.properties.types;
using xslfo.renderer;
using xslfo.utils;
using xslfo.xml;
using xslfo.xml.tags;
using torbera.exceptions;

namespace xslfo.xml.tags
{	
	internal class TableCellTag:Tag
	{
		private static Type[] validParents = 
		{
			typeof(FOTableBody),
			typeof(FOTableHeader),
			typeof(FOTableFooter)
		};

		private static Type[] rowTypes = 
		{
			typeof(FOTableRow)
		};

		private static Type[] tableTypes = 
		{
			typeof(FOTable),
			typeof(FOTableBody),
			typeof(FOTableHeader),
			typeof(FOTableFooter),
		};


		private FOTableRow startNewRow(XMLContext context, FOTableBody body)
		{
			FOTableRow newRow = new FOTableRow(context.rc);
			newRow.setParent(context.peek());
			body.add(newRow);
			return newRow;
		}


		public override void start(XMLContext context, GenericMap attrs)
		{
		    bool justCreatedRow = false;
		    FOTableBody fotb = (FOTableBody)context.saxloaderimpl.getGoingBackUpStack(validParents);
		    if (fotb == null)
		    {
			    throw new TORBERAException(context.getXMLLocation() + " Found a fo:table-cell not contained in a fo:table-body or fo:table-header or fo:table-footer");
		    }
		    // If no row is found on the stack, the cell opens an implicit row. That row is pushed
		    // onto the context and flagged, so the new-row check below does not start a second
		    // one.
		    FOTableRow ftr = (FOTableRow)context.saxloaderimpl.getGoingBackUpStack(rowTypes,tableTypes);
		    if (ftr == null)
		    {
			    justCreatedRow = true;
			    ftr = startNewRow(context,fotb);
			    context.push(ftr);
		    }
		    FOTableCell ftc = new FOTableCell(context.rc);
		    ftc.setProperties_ZOrder_Parent(attrs,context);
			ObjectWithAttributes owa = new ObjectWithAttributes(context.rc);
		    owa.createProperties(context,attrs);
            // When property 208 is true and the row already existed, the current row's rowspans
            // are finished and a new row replaces it on the stack. Otherwise, if property 205 is
            // true, the cell is marked to close its row when it ends. If both are set on an
            // existing row, only the first applies.
            if (owa.get(208).getBool() && !justCreatedRow) 
		    {
				// start a new row
				fotb.updateRowspansAfterReadingAllCellsInRow();
				ftr = startNewRow(context,fotb);
				context.pop();
				context.push(ftr);
            }
		    else if (owa.get(205).getBool())
		    {
				ftc.setCellEndedRow(true);
		    }
		    ftc.setParent(context.peek());
		    ftr.addSettingColumnNumber(ftc);
		    context.push(ftc);
		}


		public override void end(XMLContext context)
		{
			FOTableCell fotc = (FOTableCell)context.peek();
			context.pop();
			// Pops the row as well and finalises rowspans through the row's parent body.
			if (fotc.endedRow())
			{
				Object o = context.peek(); // the FOTableRow object
				context.pop();
				if (o is FOTableRow)
				{
					FOTableRow ftr = (FOTableRow)o;
					Object p = ftr.getParent(); // the FOTableBody object
					if (p is FOTableBody)
					{
						FOTableBody fotb = (FOTableBody)p;
						fotb.updateRowspansAfterReadingAllCellsInRow();
					}
				}
			}
		}
	}
}
