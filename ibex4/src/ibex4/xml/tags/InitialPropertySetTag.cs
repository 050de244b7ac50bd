/*
 * Creates an FOInitialPropertySet, sets its properties from the element attributes and pushes it
 * onto the context; the end handler simply defers to the base Tag.
 */
using ibex4.renderer;
using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.xml.tags
{
	/// <summary>Summary description for InitialPropertySetTag.</summary>
	internal class InitialPropertySetTag : Tag
	{
		public override void start( RenderingContext rc, XMLContext context, GenericMap attrs )
		{
			FOInitialPropertySet child = new FOInitialPropertySet( rc );

			child.setProperties_ZOrder_Parent( attrs, context, true);  // Done!

			context.push( child );
		}

		public override void end( RenderingContext rc, XMLContext context )
		{
			base.end (rc, context);
		}
	}
}
