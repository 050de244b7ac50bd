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
using torbera.logging;

namespace xslfo.xml.tags
{	
	/// <summary>
	/// Reads fo:table-row. On row end it may hand a partial top-level table to the document early,
	/// so that rows can be rendered before the table closes.
	/// </summary>
	internal class TableRowTag:Tag
	{
		private static Type[] validParents = {typeof(FOTableBody),typeof(FOTableHeader),typeof(FOTableFooter)};
		private static Type[] tableParent = {typeof(FOTable)};
		private static string[] badAttributes = 
		{
			"padding",
			"padding-after",
			"padding-before",	
			"padding-bottom",
			"padding-end",
			"padding-left",
			"padding-right",
			"padding-start",
			"padding-top"
		};


		public override void start(XMLContext context, GenericMap attrs)
		{
			FOTableBody fotb = (FOTableBody)context.saxloaderimpl.getGoingBackUpStack(validParents);
			if (fotb == null)
			{
				throw new TORBERAException(context.getXMLLocation() + " Found a fo:table-row not contained in an fo:table");
			}
			
			// remove any attributes not allowed on an fo:row, for instance 
			// when constructed from a fo:table-column
			for (int i = 0; i < badAttributes.Length; i++)
			{
				if (attrs.ContainsKey(badAttributes[i]))
				{
					attrs.Remove(badAttributes[i]);
					Logger.getLogger().warning(context.getXMLLocation() + " fo:row should not have attribute '" + badAttributes[i] + "', see spec page 134");
				}
			}
			FOTableRow ftr = new FOTableRow(context.rc);
			ftr.setProperties_ZOrder_Parent(attrs,context);
			fotb.add(ftr);
			context.push(ftr);
		}

		public override void end(XMLContext context)
		{
			Object o = context.peek();
			if (o is FOTableRow)
			{
				FOTableRow ftr = (FOTableRow)o;
				ftr._finishedReading = true;
				ftr.invalidateTraits();
				Object p = ftr.getParent();
				if (p is FOTableBody)
				{
					FOTableBody fotb = (FOTableBody)p;
					fotb.updateRowspansAfterReadingAllCellsInRow();
				}
				context.pop();
				// if we are in a region then we need to check
				// whether we can return any rows to the caller
				bool canReturnTable = true;
				FOTable containingTable = null;
				FOTableBody containingBody = null;
				int rows = 0;
				// The walk stops at the first table. Early rendering needs partial render to be
				// permitted, at least the set number of rows to be read, and a top-level table.
				for (ObjectWithAttributes owa = ftr.getParent();
					owa != null && canReturnTable != false;
					owa = owa.getParent())
				{
					if (owa is FOTableBody)
					{
						containingBody = (FOTableBody)owa;
						if (!containingBody.permitRenderOfPartialTable())
						{
							// we are not allowed to render a partial table
							// so we get the end of the table and container
							// rows and render this once ok, i.e. we do nothing here
							canReturnTable = false;
							break;
						}
						rows = containingBody.getRowCount();
						int maxRows = containingBody.getMaxRowsBeforeRendering();
						if (rows < maxRows)
						{
							// we only want to be able to break
							// a table after a certain number of rows
							// to minimise the number of pages rendered
							canReturnTable = false;
							break;
						}
					}
					else if (owa is FOTable)
					{
						containingTable = (FOTable)owa;
						if (!containingTable.isTopLevel())
						{
							// we must only render top level
							// (inside a region) tables in response
							// to fo:table-row ends, otherwise we
							// will remove tables before the awaited
							// closing tag is reached
							canReturnTable = false;
							break;
						}
						canReturnTable = true; // obviously
						break;
					}
				}
				if (canReturnTable && containingTable != null && 
					!containingTable.isInsideStaticContent(context))
				{
					containingTable.setIsIncomplete(true);


					// If adding the table consumed no rows, the threshold is raised, so the next
					// attempt waits for more rows.
					int test1 = containingBody.getRowCount();
					context.document.add(context,containingTable);
					int test2 = containingBody.getRowCount();
					if (test1 == test2)
					{
						containingBody.increaseRowsBeforeRendering();
					}
				}
			}
		}
	}
}
