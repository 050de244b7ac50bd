/*
 * Writes a block container to the PDF. The steps are: collect ids, push the allocation transform,
 * draw the background, push the content transform, and add a clipping rectangle when property 139
 * asks for one. Then it writes the children and any floats, closes the clip, pops the content
 * transform, draws the borders and pops the allocation transform. ClippingHelper holds the clip
 * test and the push/pop pair. Its start and stop methods each run the same test, so they emit
 * matching objects as long as the property stays the same between the two calls.
 */
namespace ibex4.destinations.pdf.writers
{
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.formattingobjects;
	using ibex4.interfaces;
	
	abstract class ClippingHelper
	{
		/// <summary>
		/// Clipping is needed only when property 139 is present and its specified value is exactly
		/// "hidden" or "error-if-overflow". Any other value, or no property at all, gives false.
		/// </summary>
		public static bool getContentNeedsClipping(ibex4.logical.ObjectWithAttributes writee)
		{
			if (!writee.getHasProperty(139))
				return false;
			
			
			string s = writee.get(139).getSpecifiedWithUnits();
			if ("hidden".Equals(s))
				return true;
			if ("error-if-overflow".Equals(s))
				return true;
			
			
			return false;
		}
		
		/// <summary>
		/// The rectangle is placed at 0,0 of the transform on top of the stack, so the caller must
		/// already have pushed the content transform. Otherwise the clip would sit at the
		/// allocation origin.
		/// </summary>
		public static void startClipping(WriterAdapter adapter, TransformationStack tstack, ibex4.logical.ObjectWithAttributes writee, bool add_objects)
		{
			if (getContentNeedsClipping(writee))
			{
				Transform t = tstack.peek();
				int x = 0, y = 0;
				// The clip covers exactly the content rectangle, without padding or borders, so
				// children that spill past it are cut off.
				PDFBlockContainerClippingRectPush pdf_clipping = new PDFBlockContainerClippingRectPush(x, y, writee.content_inline_progression_dimension, writee.content_block_progression_dimension);
				adapter.addObject(t, pdf_clipping, writee.z_index, add_objects);
			}
		}
		
		/// <summary>
		/// The pop carries no transform and only closes the clip opened by startClipping, so it
		/// must come after all content written inside it.
		/// </summary>
		public static void  stopClipping(WriterAdapter adapter, TransformationStack tstack, ibex4.logical.ObjectWithAttributes writee, bool add_objects)
		{
			if (getContentNeedsClipping(writee))
			{
				PDFClippingRectPop pop = new PDFClippingRectPop();
				adapter.addObject(pop, writee.z_index, add_objects);
			}
		}
	}
	
	class PDFBlockContainerWriter:IDCollector, IPDFWriter
	{
		/// <summary>
		/// Objects other than FOBlockContainer are ignored. Each push below is paired with a pop in
		/// reverse order, so the transformation stack is left as it was found.
		/// </summary>
		public  void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, epass_type pass_type)
		{
			if (!(obj is FOBlockContainer))
				return ;
			
			FOBlockContainer writee = (FOBlockContainer) obj;
			
			//the id collection is done first,
			//because the placement of background affects it
			collectIdsAndIndexKeys(adapter, stack, tstack, writee, add_objects);
			
			//the transformations are then done second
			Transform t = TransformationHelper.makeAllocationTransform(tstack, writee);
			tstack.push(t);
			
			adapter.writeBackground(stack, tstack, writee, true, add_objects);
			
			//the content transformation is then done
			t = TransformationHelper.makeContentTransform(tstack, writee);
			tstack.push(t);
			
			// The clip opens after the content transform is pushed and before any child is
			// written, so children and floats are both clipped.
			ClippingHelper.startClipping(adapter, tstack, writee, add_objects);
			
			WriterFactory.writeEnumerable(adapter, stack, tstack, writee, add_objects, pass_type);
			
			// Floats anchored in this reference area are written after the normal children, inside
			// the same content transform and clip.
			GenericList floats = writee.getFloatsDescendantFromThisRefArea();
			if (!GenericList.empty(floats))
			{
				WriterFactory.writeGenericList(adapter, stack, tstack, floats, add_objects, pass_type);
			}
			
			ClippingHelper.stopClipping(adapter, tstack, writee, add_objects);
			
			// The content transform is removed first, so the borders that follow are drawn in
			// allocation coordinates, around the padding rather than inside it.
			tstack.pop();
			
			adapter.writeBorders(stack, tstack, writee, add_objects);
			
			// remove transformation(s)
			tstack.pop();
		}
	}
}
