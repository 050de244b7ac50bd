/*
 * Handles the change-bar begin and end elements, which add no node to the tree. The begin tag
 * builds a ChangeBar from the element's attributes and registers it with the rendering context.
 * The end tag wraps its attributes in a plain attribute holder and hands that to the context.
 */
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class ChangeBarBeginTag : Tag
	{
		public override void start(RenderingContext rc, XMLContext context,
			GenericMap attrs)
		{
			ObjectWithAttributes fob = new ObjectWithAttributes(rc);
			fob.setProperties_ZOrder_Parent(attrs, context, false);
			ibex4.renderer.ChangeBar changeBar = new ibex4.renderer.ChangeBar(rc);
			changeBar.setProperties_ZOrder_Parent(attrs, context, false);
			rc.addChangeBar(changeBar);        
		}

		public override void end(RenderingContext rc, XMLContext context) { }
	}

	internal class ChangeBarEndTag : Tag
	{
		public override void start(RenderingContext rc, XMLContext context,
			GenericMap attrs)
		{
			ObjectWithAttributes fob = new ObjectWithAttributes(rc);
			fob.setProperties_ZOrder_Parent(attrs, context, false);
			// The context decides which registered change bar ends, using only the end element's
			// attributes.
			rc.removePrevailingChangeBar(fob);
		}

		public override void end(RenderingContext rc, XMLContext context) { }
	}
}
