/*
 * Records where an index range ends. The shared writer collects the node's id attributes, then
 * hands the node to the rendering context with the current logical and physical page numbers.
 * These pair with the entries added by the begin writer.
 */
namespace ibex4.destinations.pdf.writers
{
	using ibex4.collections;
	using ibex4.formattingobjects;
	using ibex4.interfaces;
	using ibex4.renderer;

	class IndexRangeEndWriter:IDCollector, IPDFWriter
	{
		private static IndexRangeEndWriter _instance = new IndexRangeEndWriter();

		protected IndexRangeEndWriter()
		{
		}

		public static IndexRangeEndWriter instance()
		{
			return _instance;
		}

		public virtual void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, ibex4.constants.epass_type pass_type)
		{
			RenderingContext rc = adapter.getRC();
			BlockOrInlineLevelNode writee = (BlockOrInlineLevelNode) obj;
			if (writee == null)
				return ;
			collectIdAttributes(adapter, tstack, writee, add_objects);
			// This call has no property check, so every non-null node that reaches this writer
			// adds a range end.
			rc.addIndexRangeEnd(writee, rc.getPageNumberLogical(), rc.getPageNumberPhysical());
			
			return ;
		
		}
	}
}
