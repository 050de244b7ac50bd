/*
 * Handles the start of a custom-counter-max element: it creates a
 * FOCustomPageNumberCitation_InsertMaxValue node, applies the element's attributes to it, warns
 * when counter-name is absent, appends the node to the current text destination and pushes it on
 * the context.
 */
using ibex4.constants;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.renderer;
using ibex4.xml;
using ibex4.xml.tags;

namespace ibex4.xml.tags.ibex {
   //**********************************************************************
	//**
	//** Title:        IbexCustomCounterMaxTag
	//**
	//**********************************************************************
   internal class IbexCustomCounterMaxTag : Tag {
      public override void start(RenderingContext rc, XMLContext context, GenericMap attrs) {
         InlineLevelNode node = new FOCustomPageNumberCitation_InsertMaxValue(rc);
         node.setProperties_ZOrder_Parent(attrs, context, true);
         // The check runs after setProperties_ZOrder_Parent, since only then does the node hold
         // the attributes; a missing name only logs, and the node is still appended.
         if(!node.getHasProperty(Ids.COUNTER_NAME)){
            Logger.getLogger().warning("ibex:custom-counter-max element is missing the counter-name attribute");
         }
         appendInlineToCurrentTextDestination(context, node);
         // Pushing makes the node the top of the context, so content inside the element is handled
         // with this node as its parent.
         context.push(node);
      }
   }
}
