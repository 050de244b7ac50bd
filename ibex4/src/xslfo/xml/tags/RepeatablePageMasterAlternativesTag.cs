/*
 * Handles the start of fo:repeatable-page-master-alternatives. The top of the context stack must
 * be a PageSequenceMaster, or it throws with the XML location. Otherwise it builds the object from
 * the attributes, adds it to that master's subsequences, and pushes it as the parent for nested
 * elements.
 */
using xslfo.logical;
using xslfo.masters;
using torbera.exceptions;
using xslfo.utils;
using xslfo.collections;


namespace xslfo.xml.tags
{

	using XMLContext = xslfo.utils.XMLContext;

	class RepeatablePageMasterAlternativesTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs)
		{
			object current = context.peek();
			if (!(current is PageSequenceMaster))
			{
				throw new TORBERAException(context.getXMLLocation() + " Found fo:repeatable-page-master-alternatives not contained in a fo:page-sequence-master");
			}
			PageSequenceMaster parent = (PageSequenceMaster)current;
			RepeatablePageMasterAlternatives rpma = new RepeatablePageMasterAlternatives(context.rc);
			rpma.createProperties(context, attrs);
			parent.addSubsequence(rpma);
			context.push(rpma);
		}
	}

}
