/*
 * Produces no drawing for a wrapper placeholder inline. write only passes objects that carry
 * attributes to the inherited id and index-key collection, and ignores any other object.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>Summary description for PDFWrapperPlaceholderInlineWriter.</summary>
	internal class PDFWrapperPlaceholderInlineWriter : IDCollector,IPDFWriter
	{
		public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
		{
			if (obj is ObjectWithAttributes)
			{
				collectIdsAndIndexKeys(adapter, stack, tstack, (ObjectWithAttributes) obj, add_objects);
			}
		}
	}
}
