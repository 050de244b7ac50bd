/*
 * Builds a page-number prefix object, records its byte offset and properties, attaches it to the
 * enclosing key reference if there is one, and pushes it.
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
	class IndexPageNumberPrefixTag : Tag
	{
		override public void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			FOIndexPageNumberPrefix prefix = new FOIndexPageNumberPrefix(rc);
			prefix.setByteOffset(context.current_itr.getOffsetOfCurrentElement()).setProperties_ZOrder_Parent(attrs, context, true);
			FOIndexKeyReference keyRef = context.getContainingIndexKeyReference();
			// A missing key reference is only logged at info level and does not stop the push.
			if (null == keyRef)
			{
				Logger.getLogger().info("found a index-page-number-prefix not inside a index-key-reference");
			}
			else
			{
				keyRef.setPrefix(prefix);
			}
			context.push(prefix);
		}
	}
}
