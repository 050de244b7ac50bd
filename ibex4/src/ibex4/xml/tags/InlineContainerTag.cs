using ibex4.renderer;
using ibex4.collections;
using ibex4.logical;
using ibex4.xml;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.constants;
using ibex4.properties.generated;
using ibex4.properties;


namespace ibex4.xml.tags
{
	/// <summary>
	/// 'inline-container' is 'a container for content that has its own area model, thus allowing any
	/// formatting object that contains conditional areas (such as a footnote-body) to be embedded
	/// within a line region.'
	/// </summary>
	internal class InlineContainerTag : Tag 
	{

		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs) 
		{
			FOInlineContainer ic = new FOInlineContainer(rc);
			
			ObjectWithAttributes localContext = context.peek();
			// Attributes are applied to both the container and its block-level aspect.
			ic.setProperties_ZOrder_Parent(attrs, context, true);
            ic.getBlockLevelAspect().setProperties_ZOrder_Parent(attrs, context, true);

            // Space and padding properties and borders are removed from the inline side only.
            ic.setPropertyToNull(82)
				.setPropertyToNull(83)
				.setPropertyToNull(80)
				.setPropertyToNull(81)
				.setPropertyToNull(62)
				.setPropertyToNull(63)
				.setPropertyToNull(60)
				.setPropertyToNull(61)
				// copy of container is in peer block-level area as well;
				.clearBorders();

			appendInlineToCurrentTextDestination(context, ic);

			// Pushes the container and then its block aspect; end() pops both, so the two must
			// stay paired.
			context.push(ic);
            context.push(ic.getBlockLevelAspect());
        }

		public override void end(RenderingContext rc, XMLContext context) 
		{        
			context.pop();
			context.pop();
		}

	}
}
