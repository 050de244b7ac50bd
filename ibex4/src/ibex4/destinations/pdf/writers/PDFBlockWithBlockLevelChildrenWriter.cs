/*
 * Writes a block whose children are block-level, using the same nesting of allocation and content
 * transforms as the block container writer. It adds no clipping. Background and borders are drawn
 * only when the block makes areas of its own, and floats are written only when the block is a
 * reference area. One shared instance serves every call.
 */
namespace ibex4.destinations.pdf.writers
{
	using ibex4.collections;
	using ibex4.formattingobjects;
	using ibex4.interfaces;

	class PDFBlockWithBlockLevelChildrenWriter:IDCollector, IPDFWriter
	{
		/// <summary>
		/// A single shared instance comes from getInstance(), and the protected constructor still
		/// allows subclasses.
		/// </summary>
		private static PDFBlockWithBlockLevelChildrenWriter _instance = new PDFBlockWithBlockLevelChildrenWriter();

		protected PDFBlockWithBlockLevelChildrenWriter()
		{
		}

		public static PDFBlockWithBlockLevelChildrenWriter getInstance()
		{
			return _instance;
		}

		public virtual void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, ibex4.constants.epass_type pass_type)
		{
			if (!(obj is BlockWithBlockLevelChildren))
				return ;
			
			BlockWithBlockLevelChildren writee = (BlockWithBlockLevelChildren) obj;
			
			//the id collection is done first,
			//because the placement of background affects it
			collectIdsAndIndexKeys(adapter, stack, tstack, writee, add_objects);
			
			//the transformations are then done second
			Transform t = TransformationHelper.makeAllocationTransform(tstack, writee);
			tstack.push(t);
			
			// A block that only wraps its children gets no background here, so its children's own
			// backgrounds are not covered twice.
			if (writee.getGeneratesAnyAreasOtherThanChildren())
			{
				adapter.writeBackground(stack, tstack, writee, true, add_objects);
			}
			
			//the content transformation is then done
			t = TransformationHelper.makeContentTransform(tstack, writee);
			tstack.push(t);
			
			WriterFactory.writeEnumerable(adapter, stack, tstack, writee, add_objects, pass_type);
			
			// Only reference areas own the floats that descend from them, so other blocks skip
			// this list.
			if (writee is AReferenceArea)
			{
				WriterFactory.writeGenericList(adapter, stack, tstack, writee.getFloatsDescendantFromThisRefArea(), add_objects, pass_type);
			}
			
			tstack.pop();
			
			// The same test as for the background is used, so the background and the borders are
			// either both drawn or both skipped.
			if (writee.getGeneratesAnyAreasOtherThanChildren())
			{
				adapter.writeBorders(stack, tstack, writee, add_objects);
			}
			
			
			
			// remove transformation(s)
			tstack.pop();
		}
	}
}
