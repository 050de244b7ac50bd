/*
 * Creates an index range end object, inline or block-level to match whether its parent can hold
 * character data, and pushes it.
 */
using ibex4.logging;
using ibex4.xml;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.formattingobjects.inline;

namespace ibex4.xml.tags
{
	class IndexRangeEndTag : TagForElementsWhichCanBeBlockOrInline
	{
		override public void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			// Needs a non-empty stack, because peek returns null on an empty one and the next call
			// would then fail.
			ObjectWithAttributes parent_fo = context.peek();
			ObjectWithAttributes FOIndexRangeEnd =null;

			if (parent_fo.getCanContainCharacterData()) 
            {
				// The inline branch builds an inline range-end object, and the block branch builds
				// a block range-end object.
				FOIndexRangeEnd = new FOIndexRangeEnd_InlineLevel(rc);
				FOIndexRangeEnd.setProperties_ZOrder_Parent(attrs, context, true);
				ITextDestination target_area = (ITextDestination)parent_fo;
				// Unlike the range-begin tag, the inline object is added through an
				// InlineLevelNode cast.
				target_area.push_back((InlineLevelNode)FOIndexRangeEnd);
			}
			else
			{
				FOIndexRangeEnd = new FOIndexRangeEnd_BlockLevel(rc);
				FOIndexRangeEnd.setProperties_ZOrder_Parent(attrs, context, true);
				// The block object is attached through an FOBlock cast, so it must derive from
				// FOBlock or this throws.
				this.attachChildObjectToParent(context,(FOBlock) FOIndexRangeEnd);
			}
			context.push(FOIndexRangeEnd);
		}

		override public void end(RenderingContext rc, XMLContext context)
		{
			base.end(rc, context);
		}
	}
}
