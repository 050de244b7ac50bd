/*
 * Handles the root element. On start it checks the declared namespace, warning on a mismatch, then
 * creates the document's properties from the root's attributes and pushes the document onto the
 * context. On end it closes any open page sequence before the base end handling runs.
 */
namespace xslfo.xml.tags
{
	using System;
	using xslfo.logical;
	using xslfo.utils;
	using xslfo.collections;
	using xslfo.formattingobjects;
	using xslfo.interfaces;
	using torbera.logging;
	using xslfo.utils.helpers;
	using xslfo.exceptions;
	using torbera.interfaces;
	using torbera.exceptions;
	using torbera.logical;
	using xslfo.color;
	using xslfo.masters;

	class RootTag : Tag
	{
		public static String FO_NAMESPACE = "http://www.w3.org/1999/XSL/Format";
		
		
		public override void start(XMLContext context,GenericMap attrs)
		{
			// xmlns:fo takes precedence; the default xmlns is read only when no fo prefix
			// declaration is present.
			String fo_ns = attrs.getString("xmlns:fo");
			if (fo_ns == null) 
			{
				fo_ns = attrs.getString("xmlns");
			}
			
			if (FO_NAMESPACE.Equals(fo_ns) == false) 
			{
				// a missing or different namespace is not an error;
				// the warning states that the output might not appear as expected.
				Logger.getLogger().warning(context.getXMLLocation() +
					" fo:root element must have xmlns:fo=\"" + FO_NAMESPACE + "\" or xmlns=\"" + FO_NAMESPACE + "\"");
			}
			
			InternalFODocument doc = context.document;
			doc.createProperties(context,attrs);
			context.push(doc);
		}

		public override void end(XMLContext context)
		{
			endPreviousPageSequence(context,null);
			base.end(context);
		}
	}
}
