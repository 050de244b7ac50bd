/*
 * Turns a table column element into one or more column objects added to the enclosing table. It
 * fails when there is no enclosing table and warns when the element sits directly under a table
 * body.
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
using torbera.logging;

namespace xslfo.xml.tags
{	
	internal class TableColumnTag:Tag
	{
		
		public override void start(XMLContext context, GenericMap attrs)
		{
			FOTable fot = (FOTable)context.saxloaderimpl.getGoingBackUpStack(typeof(FOTable));
			if (fot == null)
			{
				throw new TORBERAException(context.getXMLLocation() + " Found a fo:table-column not contained in a fo:table");
			}
			// Checks only the topmost element on the context stack.
			ObjectWithAttributes owa = context.peek();
			if (owa!=null && owa is FOTableBody)
			{
				Logger.getLogger().warning(context.getXMLLocation() + " fo:table-column elements should be under the fo:table not the fo:table-body");
			}				
			ObjectWithAttributes owaTemp = new ObjectWithAttributes(context.rc);
			owaTemp.createProperties(context,attrs);
            // The repeat count comes from property 206; a value below 1, such as 0, is logged and
            // replaced by 1.
            int numberCols = owaTemp.get(206).getInteger();
            if (numberCols < 1)
			{
				Logger.getLogger().warning(
					"The attribute " 
                    + 206 
					+ " cannot be less than 1, using 1");
				numberCols = 1;
			}
			FOTableColumn col = null;
			bool keepColumnNumber = false;
			int columnNumber = 0;
            // When property 202 is given, the columns are numbered consecutively from it: a start
            // of 3 with a count of 2 yields 3 and 4.
            if (owaTemp.hasProperty(202))
			{
				keepColumnNumber = true;
                columnNumber = owaTemp.get(202).getInteger();
			}
			for (int i = 0; i < numberCols; i++)
			{
				col = new FOTableColumn(context.rc);
				col.setProperties_ZOrder_Parent(attrs,context);
				if (keepColumnNumber)
				{
                    ColumnNumberProperty cnp = (ColumnNumberProperty)col.get(202);
					cnp.setSpecified(context.rc,Convert.ToString(columnNumber++));
				}
				fot.addColumn(col);
			}
			// Only the last column created is pushed onto the context.
			context.push(col);
		}
	}
}
