using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
namespace ibex4.destinations.pdf.writers
{
	internal class PDFDeferredLineWriter
	{
		public void write(WriterAdapter adapter, TransformationStack tstack, PDFDeferredLine obj, bool add_objects) 
		{
			// The line must be non-null, since its z-index is read below.
			FOLine fo_line = obj.getLine();
			// actually defering the content, the content is written later

			// unlike PDFDeferredPositionBlockWriter class, the coordinates
			// of the line are formed in the Line layout object
			// so we don't need to compensate here
			ForwardReferenceObject fro = new ForwardReferenceObject(obj.getName());
			fro.setAttributeSource(fo_line);
			fro.setX(0);
			fro.setY(0);
			// The placeholder takes the line's z-index so it stacks where the line's content
			// would.
			adapter.addObject(tstack.peek(), fro, fo_line.z_index, add_objects);
			PrimitiveDictionary resource_dictionary = adapter.getXObjectDictionary();
			// Without an XObject dictionary the name is not registered, but the line is still
			// queued below.
			if (resource_dictionary != null)
			{
				resource_dictionary.addEntry(new Name(obj.getName()), new IndirectReferenceStub(obj.getObjectNumber()));
			}

			// the line is deferred/deferral is used for performance
			// reasons only - the content stream doesn't
			// allow deffered writing
			adapter.addDeferredLine(obj);
		}
	}
}
