/*
 * Handles the start of a fo:conditional-page-master-reference: it requires a master-reference
 * attribute and a RepeatablePageMasterAlternatives on top of the context stack, then builds the
 * reference, records its z-order from the current depth, adds it to that parent and pushes it.
 */
using System;

using xslfo.utils;
using xslfo.collections;
using xslfo.masters;
using xslfo.logical;
using torbera.exceptions;

namespace xslfo.xml.tags
{
	// The only containing tag of a fo:conditional-page-master-reference is
	// a fo:repeatable-page-master-alternatives tag
	class ConditionalPageMasterReferenceTag : Tag
	{
		public override void start (XMLContext context, GenericMap attrs)
		{
			String masterRef       = attrs.getString("master-reference");
			
			// Checked first, so a missing attribute throws before anything is created or pushed.
			if (masterRef == null)
				throw new Exception(
					"fo:conditional-page-master-reference is missing master-reference");
			
			ObjectWithAttributes parentTag = (ObjectWithAttributes) context.peek();
			
			if ( ! (parentTag is RepeatablePageMasterAlternatives))
				throw new TORBERAException(
					context.getXMLLocation()
					+ " Found fo:conditional-page-master-reference not contained in a fo:repeatable-page-master-alternatives"
					);
                    
			RepeatablePageMasterAlternatives alts = (RepeatablePageMasterAlternatives) parentTag;
			
			ConditionalPageMasterReference r = new ConditionalPageMasterReference(context.rc);
      
			r.createProperties(context, attrs);
      
			// The stack depth at this point becomes the area z-order.
			r.area_zOrder = context.getDepth();
      
			alts.add(r);
      
			context.push(r);
			
		}
	
		
	}
}
