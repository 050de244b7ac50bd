/*
 * Static helpers for placing images. One adds an image invocation to the adapter at its z-index.
 * Another maps a logical image either to its own XObject or to a transparency group in the
 * rendering context. A third picks the resource name from whichever of the two was mapped.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.logical;
using ibex4.renderer;
namespace ibex4.destinations.pdf.writers
{
	internal abstract class AbstactImageInvocationWriter
	{
		
		public static void  addImageWithTransform(WriterAdapter adapter, TransformationStack tstack, AbstractImageInvocation invocation, ObjectWithAttributes transformee, bool add_objects)
		{
			// A background image gets an extra transform from the transformee's left and top
			// allocation offsets, so addObject sees it on top of the stack; it is popped
			// afterwards to leave the stack as it was.
			if (invocation.getIsBackgroundImage())
			{
				Transform t = TransformationHelper.makeTransform(tstack, transformee, transformee.allocation_offset_left_edge, transformee.allocation_offset_top_edge);
				
				tstack.push(t);
			}
			
			adapter.addObject(tstack.peek(), invocation, invocation.getZIndex(), add_objects);
			
			if (invocation.getIsBackgroundImage())
			{
				tstack.pop();
			}
		}
		
		public static PDFTransparencyGroupXObject createXObjectAndMaybeTransparencyGroup(RenderingContext rc, LogicalImage image)
		{
			PDFTransparencyGroupXObject group = null;
			RenderingContext rendering_context = rc;
			
			rendering_context.createImageXObjectIfNeeded(image);
			
			// Returns null when no group is used, which getImageNamePointer reads as a request for
			// the image's own XObject name.
			if (image.getUseTransparencyGroup())
			{
				group = rendering_context.getTransparencyGroupForImage(image);
				
				rendering_context.setImageToXObjectMapping(image, group);
			}
			else
			{
				rendering_context.setImageToXObjectMapping(image, image.getXObject());
			}
			
			return group;
		}
		
		public static Name getImageNamePointer(LogicalImage image, PDFTransparencyGroupXObject group)
		{
			Name image_name_pointer = null;
			
			if (group == null)
			{
				// The result stays null when the image or its XObject is missing.
				if (image != null)
				{
					XObject xobject = image.getXObject();
					if (xobject != null)
					{
						image_name_pointer = xobject.getName();
					}
				}
			}
			else
			{
				image_name_pointer = group.getName();
			}
			
			return image_name_pointer;
		}
	}
}
