/*
 * Creates an index range begin object whose level follows its parent. It is inline when the top of
 * the stack can hold character data and block-level otherwise, and either one is then pushed onto
 * the context.
 */
using ibex4.creation;
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.properties;
using ibex4.reading;
using ibex4.reading.ps;
using ibex4.renderer;
using ibex4.collections;
using ibex4.interfaces;

using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects.tables;
using ibex4.logging;
using ibex4.regions;
using ibex4.exceptions;
using ibex4.destinations;

namespace ibex4.xml.tags
{
	class IndexRangeBeginTag : TagForElementsWhichCanBeBlockOrInline
	{
		override public void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			// Needs a non-empty stack, because peek returns null on an empty one and the next call
			// would then fail.
			ObjectWithAttributes parent_fo = context.peek();
			ObjectWithAttributes FOIndexRangeBegin = null;
			// The inline form is appended straight to the parent, used as a text destination; the
			// block form goes through attachChildObjectToParent.
			if (parent_fo.getCanContainCharacterData())
			{
				FOIndexRangeBegin = new FOIndexRangeBegin_InlineLevel(rc);
				FOIndexRangeBegin.setProperties_ZOrder_Parent(attrs, context, true);
				ITextDestination target_area = (ITextDestination)parent_fo;
				target_area.push_back((FOIndexRangeBegin_InlineLevel)FOIndexRangeBegin);
			}
			else
			{
				FOIndexRangeBegin = new FOIndexRangeBegin_BlockLevel(rc);
				FOIndexRangeBegin.setProperties_ZOrder_Parent(attrs, context, true);
				// The block form is attached through an FOBlock cast, so it must derive from
				// FOBlock or this throws.
				this.attachChildObjectToParent(context,(FOBlock) FOIndexRangeBegin);
			}
			context.push(FOIndexRangeBegin);
		}

		override public void end(RenderingContext rc, XMLContext context)
		{
			base.end(rc, context);
		}
	}
}
