/*
 * Reads the value attribute of the base URL element and passes it to the document through
 * setPDFBaseURL; nothing happens when there is no document or when the value is null or empty, and
 * end does nothing.
 */
using System;
using ibex4.collections;
using ibex4.renderer;
using ibex4.xml;
using ibex4.xml.tags;

namespace ibex4.xml.tags.ibex {

   //**********************************************************************
	//**
	//** Title:        IbexDocumentBaseURLTag
	//** Description:  Sets the base URL for .pdfPages and other resources.
	//**
	//**********************************************************************
   internal class IbexDocumentBaseURLTag : Tag {

      public override void start(RenderingContext rc, XMLContext context, GenericMap attrs) {
         if (context.document != null) {
            String base_url = attrs.getString("value");
            // An empty value is skipped, so value="" leaves the document's base URL unchanged
            // rather than clearing it.
            if(base_url!=null && base_url.Length>0) {
               context.document.setPDFBaseURL(base_url);
            }
         }
      }

      public override void end(RenderingContext rc, XMLContext context) {
      }
   }
}
