/*
 * Builds the table object for a table element and wires it into the tree. makeBlock picks one of
 * four table classes from two choices. It uses variable headers when a look-ahead scan from the
 * current position finds a retrieve-table-marker, and collapsed borders unless border-collapse is
 * "separate". end resets rowspans and, for a table with no body rows, turns its header and footer
 * into bodies before the base end runs.
 */
using System;
using ibex4.collections;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.renderer;
using ibex4.reading.ps;
using ibex4.formattingobjects.tableandcaption;
using ibex4.logical;

namespace ibex4.xml.tags
{
	internal class TableTag : AbstractBlockTag
	{
		protected override BlockLevelNode makeBlock(RenderingContext rc, XMLContext context, GenericMap attrs)
		{

			bool hasRetrieveTableMarker = false;
			// The scan runs only when reading from a FlowIterator; otherwise fixed headers are
			// used.
			if (context.current_itr != null && context.current_itr is FlowIterator)
			{
				ScanaheadReader ps = new ScanaheadReader(rc, context.current_itr);
				ps.advance(rc, Int32.MaxValue);
				hasRetrieveTableMarker = ps.getFoundARetrieveTableMarker();
				ps.close();
			}
			
			bool collapseBorder = true;
			if (context != null && attrs != null)
			{
				// Only this element's own attribute is read. For example,
				// border-collapse="separate" with a retrieve-table-marker ahead gives
				// FOTableWithVariableHeaders_Separate_Borders.
				string border_collapse = attrs.getString("border-collapse");
				if ("separate".Equals(border_collapse))
				{
					collapseBorder = false;
				}
			}
			
			if (hasRetrieveTableMarker)
			{
				if (collapseBorder)
				{
					return new FOTableWithVariableHeaders_Collapsed_Borders(rc);
				}
				else
				{
					return new FOTableWithVariableHeaders_Separate_Borders(rc);
				}				
			}	
			if (collapseBorder)
			{
				return new FOTableWithFixedHeaders_Collapsed_Borders(rc);
			}
			else
			{
				return new FOTableWithFixedHeaders_Separate_Borders(rc);
			}			
		}

		public override void attachChildObjectToParent(XMLContext context, BlockLevelNode block)
		{
			ObjectWithAttributes parent = block.getParent();

			// Inside a table-and-caption, the table is set on that parent instead of being
			// attached the usual way.
			if (parent != null && parent is FOTableAndCaption)
			{
				FOTableAndCaption tc = (FOTableAndCaption)parent;
				tc.setTable((FOTable)block);
			}
			else 
			{
				base.attachChildObjectToParent(context,block);
			}			
		}

		public override void end(RenderingContext rc, XMLContext context)
		{
			object block = context.peek();
			if (block is FOTable)
			{
				FOTable t = (FOTable)block;
				t.resetRowspansAtEndOfTable();
				if (t.getRowCountInAllBodies() == 0)
				{
					FOTableHeader header = t.getHeader();
					FOTableFooter footer = t.getFooter();
					if (header != null || footer != null)
					{
						// The header is added before the footer, and fixed-header tables then drop
						// them as header and footer, leaving them only as bodies.
						if (header != null)
						{
							t.addBody(header);
							if (t is FOTableWithFixedHeaders)
							{
								FOTableWithFixedHeaders t1 = (FOTableWithFixedHeaders)t;
								t1.setHeader(null);
							}
						}
						if (footer != null)
						{
							t.addBody(footer);
							if (t is FOTableWithFixedHeaders)
							{
								FOTableWithFixedHeaders t1 = (FOTableWithFixedHeaders)t;
								t1.setFooter(null);
							}												
						}
						
					}
				}
			}
			
			base.end(rc,context);
		}
	}
}
