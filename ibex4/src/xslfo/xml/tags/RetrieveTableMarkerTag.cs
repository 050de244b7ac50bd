/*
 * Handles the start of fo:retrieve-table-marker. It parses the attributes into a temporary object
 * to read the retrieve properties, replacing an unrecognised position value with
 * first-including-carryover. The element's immediate parent must be a table header or footer. It
 * then creates a row-equivalent marker block, gives it the header or footer's row count at this
 * point, registers it there and pushes it onto the context stack.
 */
using sax.org.xml.sax;
using xslfo.constants;
using xslfo.formattingobjects;
using torbera.exceptions;
using xslfo.logical;
using torbera.logging;
using xslfo.utils;
using System;
using xslfo.collections;


namespace xslfo.xml.tags
{
	using AttributeParser = xslfo.utils.AttributeParser;

	class RetrieveTableMarkerTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs)
		{
			ObjectWithAttributes fo = new ObjectWithAttributes(context.rc);
			fo.createProperties(context, attrs);

			String xsl_frozen_file = fo.get(ePropertyEnum.retrieve_class_namePROPERTY).getString(fo);
			String xsl_frozen_row = fo.get(ePropertyEnum.retrieve_boundaryPROPERTY).getString(fo);
			String xsl_frozen_position = fo.get(ePropertyEnum.retrieve_position_within_tablePROPERTY).getString(fo);

			
			LogicalPage logpage = context.rc.getCurrentPage();

			if(logpage!=null)
			{
				int resolvebug = logpage.getLogicalPageNumber();
			}

			// A null position skips this check; any value other than the four listed is logged as
			// a warning and replaced.
			if (xsl_frozen_position != null && !xsl_frozen_position.Equals("first-including-carryover") && !xsl_frozen_position.Equals("last-ending-within-table") && !xsl_frozen_position.Equals("last-starting-within-table") && !xsl_frozen_position.Equals("first-starting-within-table"))
			{
				Logger.getLogger().warning("The value '" + xsl_frozen_position + "' is not a valid value for the attribute 'retrieve-position-within-table");
				xsl_frozen_position = "first-including-carryover";
			}

			ObjectWithAttributes parent = (ObjectWithAttributes)context.peek();

			// get the containing table-header/footer

			FOTableHeaderOrFooter thh = null;
			// Both a missing parent and a parent outside any table header or footer throw the same
			// exception.
			if (parent == null)
			{
				throw new TORBERAException("Found a fo:retrieve-table-marker which is not contained in a fo:table-header or fo:table-footer");
			}
			else
			{
				thh = parent.getContainingTableHeaderOrFooter();

				if (thh == null)
				{
					throw new TORBERAException("Found a fo:retrieve-table-marker which is not contained in a fo:table-header or fo:table-footer");
				}
			}

			eTableMarker position = eTableMarker.none;
			// A containing header or footer is not enough: a marker nested inside, for example, a
			// block within fo:table-header also throws.
			if (parent is FOTableHeaderOrFooter)
			{
				position = eTableMarker.row_equivalent;
			}
			else
			{
				throw new TORBERAException("fo:retrieve-table-marker elements currently only supported as immediate child of fo:table-footer or fo:table-header");
			}

			FORetrieveTableMarkerBlock rtm = new FORetrieveTableMarkerBlock(context.rc, position);
			rtm.setProperties_ZOrder_Parent(attrs, context);
			// ORDERING VITAL
			rtm.updateAfterAttributesSet();

			if (position == eTableMarker.row_equivalent)
			{
				// there can be multiple row groups in a header or footer
				// usual logic does not apply, we need to count the offset
				FOTableHeaderOrFooter hf = (FOTableHeaderOrFooter) thh;

				// SET THE PRECEEDING ROW COUNT
				int thisrowcount = hf.getRowCount();

				// The count is read while the start tag is parsed, so a header with two earlier
				// rows gives 2.
				rtm.setPreceedingRowCount(thisrowcount);
			}
			thh.addRetrieveTableMarker(rtm);

			context.push(rtm);
		}

        /// <summary>
        /// Adds no handling of its own beyond the base end.
        /// </summary>
        public override void end(XMLContext context)
        {
            base.end(context);
        }
    }

}
