/*
 * Handles a bidi-override element. Start creates an FOBidiOverride, pushes it as the current
 * wrapper, appends its opening bidi control character and marks bidi processing as required. End
 * appends the closing character while that wrapper is still on top, then pops it.
 */
using ibex4.renderer;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.xml.tags
{
	/// <summary>Summary description for BidiOverrideTag.</summary>
	internal class BidiOverrideTag : TagWithBidiFunctions
	{
		public override void start( RenderingContext rc, XMLContext context, GenericMap attrs )
		{
			FOInline child = new FOBidiOverride( rc );

			child.setProperties_ZOrder_Parent( attrs, context, true); // Done!

			context.pushWrapper(child);

			insertBidiStartCharacters( rc, context, child );

			rc.setBidiProcessingOrShapingRequired( true );
		}

		public override void end( RenderingContext rc, XMLContext context )
		{
			FOInline child = ( FOInline ) context.peekWrapper();
			insertBidiEndCharacters( rc, context, child );
			context.popWrapper();
		}
	}
}
