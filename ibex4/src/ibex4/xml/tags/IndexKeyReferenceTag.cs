/*
 * Starts an index key reference: it builds an FOIndexKeyReference, sets its properties and appends
 * it to the enclosing citation list if there is one.
 */
using ibex4.logging;
using ibex4.xml;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags
{
	class IndexKeyReferenceTag : Tag
	{
		override public void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			FOIndexKeyReference keyRefArea = new FOIndexKeyReference(rc);
			keyRefArea.setProperties_ZOrder_Parent(attrs, context, true);
			FOIndexPageCitationList pageList = context.getContainingIndexPageCitationList();
			if (null == pageList)
			{
				Logger.getLogger().info("found a index-key-reference not inside a index-page-citation-list");
			}
			else
			{
				pageList.push_back((BlockLevelNode)keyRefArea);
			}
			// The object is pushed even when it has no list, so nested prefix and suffix tags
			// still find it.
			context.push(keyRefArea);
		}
	}
}
