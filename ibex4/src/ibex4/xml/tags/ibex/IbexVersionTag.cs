/*
 * Handles the version element by creating an IbexVersion inline node, applying the element's
 * attributes, appending it to the current text destination and pushing it on the context, the same
 * sequence as the custom counter tags but with no required-attribute check.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.xml;
using ibex4.xml.tags;

namespace ibex4.xml.tags.ibex {
   //**********************************************************************
	//**
	//** Title:        IbexVersionTag
	//**
	//**********************************************************************
   internal  class IbexVersionTag : Tag {
   	
   	public override void start(RenderingContext rc, XMLContext context, GenericMap attrs) {
   		InlineLevelNode node = new IbexVersion(rc);
   		node.setProperties_ZOrder_Parent(attrs, context, true);
   		appendInlineToCurrentTextDestination(context, node);
   		context.push(node);
   	}
   }
}
