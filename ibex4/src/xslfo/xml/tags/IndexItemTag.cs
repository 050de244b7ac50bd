/*
 * Handles index-item elements. At start it builds an FOIndexItem from the attributes and pushes
 * it. At end it looks up the page entries recorded for its ref-index-key, joins them into text,
 * and feeds that text through a temporary inline carrying the item's attributes before the base
 * end handling runs.
 */
using xslfo.utils;
using xslfo.collections;
using xslfo.constants;
using xslfo.logical.properties;
using xslfo.utils.helpers;
using xslfo.formattingobjects;
using torbera.logging;
using xslfo.indexing;
using xslfo.logical;
using xslfo.renderer;
using xslfo.xml;
using xslfo.xml.tags;
using System.Text;

namespace xslfo.xml.tags
{
	internal class IndexItemTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs)
		{
			FOIndexItem item = new FOIndexItem(context.rc);
			item.setProperties_ZOrder_Parent(attrs, context);
			string refKey = item.get(Property.REF_INDEX_KEY).getString(item);

			// A missing key only logs a warning; the item is still pushed, and end then emits no
			// text for it.
			if (StringHelper.nullOrEmpty(refKey))
			{
				Logger.getLogger().warning("an fo:index-item element has no 'ref-index-key' attribute");
			}

			context.push(item);
		}

		public override void end(XMLContext context) 
		{
			// overridden to emit document index text
			string pageNumberSeparator = ",";
			string compressedPageSeparator = "-";
			ObjectWithAttributes peeked = context.peek();
			if (peeked != null && peeked is FOIndexItem) 
			{
				FOIndexItem item = (FOIndexItem)peeked;
				string refkey = item.get(Property.REF_INDEX_KEY).getString(item);

				if (!StringHelper.nullOrEmpty(refkey))
				{
					GenericList entries = context.rc.entriesForIndexKeyNoCreate(refkey);
					entries = IndexHelper.collapse(entries);
					if (entries != null)
					{
						StringBuilder sb = new StringBuilder();

						foreach(IndexEntry entry in entries)
						{
							// Entries are joined by a comma and a space; if two entries write "3"
							// and "5-7", the text becomes "3, 5-7".
							if (sb.Length > 0)
							{
								sb.Append(pageNumberSeparator).Append(" ");
							}
							entry.getText(sb, compressedPageSeparator);
						}

						{
							// The inline copies the item's attributes and is pushed so the
							// characters arrive with it on top; it is popped before base.end runs.
							FOInline inLine = new FOInline(context.rc);
							inLine.appendAttributes(item);
							context.push(inLine);
							context.getXMLDest().characters(context, sb.ToString());
							context.pop(); // inLine
						}
					}
				}
			}

			base.end(context); 
		}
	}
}
