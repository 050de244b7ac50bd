/*
 * Handles the start of fo:repeatable-page-master-reference. It requires a master-reference
 * attribute and a PageSequenceMaster on top of the context stack. It then builds the object from
 * the attributes, adds it to the master's subsequences and pushes it.
 */
using xslfo.logical;
using xslfo.masters;
using torbera.exceptions;
using xslfo.utils;
using Exception = System.Exception;
using Object = System.Object;
using xslfo.collections;


namespace xslfo.xml.tags
{

	using XMLContext = xslfo.utils.XMLContext;

	class RepeatablePageMasterReferenceTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs)
		{
			string ref_ = attrs.getString("master-reference");

			// A missing master-reference throws a plain Exception before the parent is examined.
			if (ref_ == null)
			{
				throw new Exception("fo:repeatable-page-master-reference is missing master-reference");
			}
			// The cast runs before the type test, so a stack top that is not an
			// ObjectWithAttributes throws InvalidCastException instead of the located
			// TORBERAException.
			ObjectWithAttributes current = (ObjectWithAttributes) context.peek();
			if (!(current is PageSequenceMaster))
			{
				throw new TORBERAException(context.getXMLLocation() + " Found fo:repeatable-page-master-reference not contained in a fo:page-sequence-master");
			}
			PageSequenceMaster parent = (PageSequenceMaster)current;
			RepeatablePageMasterReference rpmr = new RepeatablePageMasterReference(context.rc);
			rpmr.createProperties(context, attrs);
			parent.addSubsequence(rpmr);
			context.push(rpmr);
		}
	}

}
