/*
 * Handles the start of a custom-counter element the same way as the max variant, but with a
 * FOCustomPageNumberCitation_InsertCurrentValue node: attributes applied, missing counter-name
 * warned about, node appended to the current text destination and pushed.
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
	//** Title:        IbexCustomCounterTag
	//**
	//**********************************************************************
   internal class IbexCustomCounterTag : Tag {
      public override void start(RenderingContext rc, XMLContext context, GenericMap attrs) {
         InlineLevelNode node = new FOCustomPageNumberCitation_InsertCurrentValue(rc);
         node.setProperties_ZOrder_Parent(attrs, context, true);
         // Attributes are on the node only after the call above; without counter-name the warning
         // is logged and processing goes on with the node anyway.
         if(!node.getHasProperty(Ids.COUNTER_NAME)){
            Logger.getLogger().warning("ibex:custom-counter element is missing the counter-name attribute");
         }
         appendInlineToCurrentTextDestination(context, node);
         // The push comes after the append, so the node is already in the text before it becomes
         // the context top for nested content.
         context.push(node);
      }
   }
}
