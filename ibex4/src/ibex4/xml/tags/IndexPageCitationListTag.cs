/*
 * Creates an FOIndexPageCitationList through BlockTag when the element opens. At the end tag it
 * takes the collected children, empties the list, pops it and hands both to IndexHelper.generate.
 */
using System.Collections.Generic;

using ibex4.logging;
using ibex4.xml;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.indexing;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags
{
	class IndexPageCitationListTag : BlockTag
	{
		protected override BlockLevelNode makeBlock(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			return new FOIndexPageCitationList(rc);
		}

		// We need to do this in the end tag, as the index-page-citation-list-separator
		// and the index-page-citation-range-separator can occur in the index-number
		override public void end(RenderingContext rc, XMLContext context)
		{
			// Does nothing when the top of the stack is not a citation list, so the stack is left
			// as it is.
			ObjectWithAttributes thing = context.peek();
			if (false == thing is FOIndexPageCitationList)
			{
				return;
			}

			FOIndexPageCitationList citationList = (FOIndexPageCitationList)thing;
			// The copy is taken before clear, so IndexHelper still sees the original children.
			IReadOnlyList copy = citationList.getCopyOfChildList();
			citationList.clear();
			context.pop();
			ObjectWithAttributes parent = citationList.getParent();
			// Unless the parent is a flow, the list is taken back out of a non-empty block or
			// inline parent, but only when it is that parent's last child.
			if (!(parent is FOFlow) && parent is BlockOrInlineLevelNode)
			{
				BlockOrInlineLevelNode parentB = (BlockOrInlineLevelNode)citationList.getParent();
				if (parentB != null && !parentB.empty())
				{
					if (parentB is IHasChildren)
					{
						IHasChildren parentH = (IHasChildren)parentB;
						if (object.ReferenceEquals(parentH.getLastChild(), citationList))
						{
							parentH.remove_last();
						}
					}
				}
			}

			IndexHelper helper = new IndexHelper();
			helper.generate(rc, context, citationList, copy);
		}
	}
}
