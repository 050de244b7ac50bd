using ibex4.renderer;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.interfaces;

namespace ibex4.xml.tags
{
	/// <summary>Summary description for InlineTag.</summary>
	internal class InlineTag:TagWithBidiFunctions
	{
		/// <summary>
		/// Inside a footnote, the inline becomes a numbered anchor; otherwise it is a plain inline.
		/// </summary>
		public override void start( RenderingContext rc, XMLContext context, GenericMap attrs )
		{
			FOInline child = null;
			ObjectWithAttributes obj = context.peek();
			if (obj is FOFootnote)
			{
				FOFootnote fobnote = (FOFootnote)obj;
				child = new FOInlineFootnoteAnchor(rc, fobnote.getFootnoteNumber());
				// FootnoteTag drops a footnote whose anchor was never read.
				fobnote.setAnchorExists(true);
			}
			else
			{
				child = new FOInline( rc );
			}
			child.setProperties_ZOrder_Parent( attrs, context, true); // Done!
			context.pushWrapper(child);
			// Bidi start characters are added after the wrapper is pushed, so the new node gets
			// this inline as its parent.
			insertBidiStartCharacters( rc, context, child );

			if ( child is FOInlineFootnoteAnchor )
			{
				FootnoteAnchor anchor = new FootnoteAnchor( rc , child );
				anchor.setProperties_ZOrder_Parent( attrs, context, true ); 
				Tag.appendInlineToCurrentTextDestination( context, anchor );
			}
			else
			{
				ITextDestination td = context.peekTextDestination();
				// If a footnote or marginalia has no text destination yet, the one above it is
				// used, so the text does not end up on the wrong line.
				if ( td == null )
				{
					ObjectWithAttributes parent = context.peek();
					if ( parent is FOFootnote || parent is FOMarginalia )
					{
						// remaining text stuck on end of first line if a footnote doesn't have a firstthing the td is null - wrong text desitnation at the end of the footnote...
						td = context.getTextDestinationAbove( parent );
					}
				}
				
				if ( td != null)
				{
					// A line trigger is added only if the text destination does not already end
					// with inline elements that will make an inline.
					if (!td.getEndsWithInlineElementsWhichWillMakeAnInline())
					{
						LineCreationTrigger lct = new LineCreationTrigger( rc );
						td.push_back( lct );
					}
				}
			}
		}

		/// <summary>
		/// The bidi end character must come before the wrapper is popped; the last child is tied to
		/// this inline for keeps.
		/// </summary>
		public override void end( RenderingContext rc, XMLContext context )
		{
			FOInline child = ( FOInline ) context.peekWrapper();
			insertBidiEndCharacters( rc, context, child );
			ITextDestination td = context.getTextDestination();
			if ( td != null )
			{
				ObjectWithAttributes o = td.getLastChild();
				if ( o != null )
				{
					o.setKeepOnLastChildOfInline( child );
				}
			}
			context.popWrapper();
		}
	}
}
