/*
 * Writes an external graphic: ids, then the background, then the image, then the borders. The
 * image is placed through two pushed transforms. The first goes to the content start edge and to
 * the text bottom less the after border and padding. The second applies the image offsets and a
 * downward shift when the content box is taller than the scaled image. A copy of the top transform
 * is stored on the graphic as its link placement before the hyperlink is appended. Vector and
 * bitmap images each get their own invocation object with an optional clip rectangle.
 */
namespace ibex4.destinations.pdf.writers
{
	using System;
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.color;
	using ibex4.formattingobjects.inline;
	using ibex4.imageloaders;
	using ibex4.interfaces;
	using ibex4.logical;
	using ibex4.properties;
	using ibex4.renderer;
	using ibex4.utils;
	using ibex4.utils.helpers;

	class PDFFOExternalGraphicWriter:WordWithBorderWriter
	{
		/// <summary>
		/// This override places the borders at the top of the allocation, at the text bottom less
		/// the allocation height, just as the background is placed. The base version uses a
		/// vertical offset of 0.
		/// </summary>
		protected override void  writeTransformedBorders(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects)
		
		{
			//maggiori informazioni in FOLine come costruire i link e le trasformazioni
			Transform t = TransformationHelper.makeTransform(tstack, word, word.allocation_offset_left_edge, word.offset_to_bottom_of_text - word.allocation_block_progression_dimension);
			tstack.push(t);
			writeBordersOnly(adapter, stack, tstack, word, add_objects);
			
			// remove transformation(s)
			tstack.pop();
			
		}
		
		/// <summary>
		/// Both image transforms are popped before writeTransformedBorders, because that method
		/// builds its own transform from the line-level stack.
		/// </summary>
		public override void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, epass_type pass_type)
		{
			if (obj == null)
				return ;
			
			FOExternalGraphic writee = (FOExternalGraphic) obj;
			RenderingContext rc = adapter.getRC();
			
			//inline progression is content, block progression allocation.
			
			collectIdsAndIndexKeys(adapter, stack, tstack, writee, add_objects);
			
			//the background is drawn covering exactly the allocation - no border or padding width
			writeTransformedBackground(adapter, stack, tstack, writee, add_objects);
			
			
			
			// The vertical offset subtracts the after border and padding, so the transform starts
			// inside the border box.
			Transform t = TransformationHelper.makeTransform(tstack, writee, writee.allocation_offset_left_edge + writee.content_offset_start_edge, writee.offset_to_bottom_of_text - writee.getBorderAndPaddingAfter());
			tstack.push(t);
			//this tranform has correct baseline and writable start position, 
			//we need to add x offset related to end-indents and y offset realted to alignment
			
			int y_off = writee.content_block_progression_dimension - writee.getScaledHeight();
			// y_off is the free space above the scaled image. For example, a content height of
			// 20000 and a scaled height of 15000 give 5000, which moves the image down. An image
			// taller than the box, such as 30000, clamps to 0 and gets no shift.
			y_off = System.Math.Max(0, y_off);
			
			// The image offsets come from layout and are added after the free-space shift, so the
			// image lands at its computed before and start edges within the content box.
			t = TransformationHelper.makeTransform(tstack, writee, writee.image_offset_start_edge, - y_off + writee.image_offset_before_edge);
			tstack.push(t);
			// to impede overlapping with other content areas
			Transform t_for_link = new Transform(tstack.peek());
			Transform ascender_transform = new Transform(0, writee.content_block_progression_dimension, 0);
			t_for_link.multiply(ascender_transform);
			writee.setLinkPlacementTransform(t_for_link);
			
			appendToHyperlink(adapter, writee);
			
			// A graphic without a loaded image still gets its background, link and borders, but no
			// image object.
			LogicalImage logical_image = writee.getImage();
			if (logical_image != null)
			{
				if (logical_image is VectorImage)
				{
					writeVectorImage(adapter, stack, tstack, writee, (VectorImage) logical_image, add_objects);
				}
				else
				{
					writeBitmapImage(adapter, stack, tstack, writee, logical_image, add_objects);
				}
			}
			
			// remove transformation
		    tstack.pop();
			// remove transformation(s)
			tstack.pop();
			
			writeTransformedBorders(adapter, stack, tstack, writee, add_objects);
		}
		
		/// <summary>
		/// Returns without output when the image reports a zero width or height in mps.
		/// </summary>
		private void  writeVectorImage(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, FOExternalGraphic word, VectorImage vector_image, bool add_objects)
		{
			if (vector_image.getWidthMps() == 0 || vector_image.getHeightMps() == 0)
				return ;
			
			RenderingContext rc = adapter.getRC();
			ibex4.utils.ClipRect clipping_area = null;
			// A clip rectangle the size of the content box is attached only when the string of
			// property 139 is exactly "hidden". Otherwise the clip stays null.
			if ("hidden".Equals(word.get(139).getString(word)))
			{
				clipping_area = new ibex4.utils.ClipRect();
				clipping_area.inline_progression_dimension = word.content_inline_progression_dimension;
				clipping_area.block_progression_dimension = word.content_block_progression_dimension;
			}
			
			PDFTransparencyGroupXObject pdf = AbstactImageInvocationWriter.createXObjectAndMaybeTransparencyGroup(rc, vector_image);
			ibex4.destinations.pdf.primitives.Name name = AbstactImageInvocationWriter.getImageNamePointer(vector_image, pdf);
			VectorImageInvocation pdf_invocation = new VectorImageInvocation(vector_image, name, pdf, word.z_index, false);
			// Each ratio is scaled over unscaled size and stays 0 when the unscaled size is 0,
			// which avoids a division by zero. For example, scaled 20000 over unscaled 10000 gives
			// 2.0.
			float ratio_width = 0;
			float ratio_height = 0;
			int scaled_width = word.getImageWidthScaled();
			int scaled_height = word.getImageHeightScaled();
			int unscaled_width = word.getImageWidthUnscaled();
			int unscaled_height = word.getImageHeightUnscaled();
			if (unscaled_width != 0)
				ratio_width = ((float) scaled_width) / unscaled_width;
			if (unscaled_height != 0)
				ratio_height = ((float) scaled_height) / unscaled_height;
			pdf_invocation.setRawToScaledRatioWidth(ratio_width).setRawToScaledRatioHeight(ratio_height).setScaledWidth(scaled_width).setScaledHeight(scaled_height);
			pdf_invocation.setClippingArea(clipping_area);
			
			AbstactImageInvocationWriter.addImageWithTransform(adapter, tstack, pdf_invocation, word, add_objects);
		}
		
		/// <summary>
		/// The bitmap path follows the vector path but passes only the scaled sizes, with no
		/// raw-to-scaled ratios.
		/// </summary>
		private void  writeBitmapImage(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, FOExternalGraphic word, LogicalImage logical_image, bool add_objects)
		{
			if (logical_image.getWidthMps() == 0 || logical_image.getHeightMps() == 0)
				return ;
			
			RenderingContext rc = adapter.getRC();
			ibex4.utils.ClipRect clipping_area = null;
			if ("hidden".Equals(word.get(139).getString(word)))
			{
				clipping_area = new ibex4.utils.ClipRect();
				clipping_area.inline_progression_dimension = word.content_inline_progression_dimension;
				clipping_area.block_progression_dimension = word.content_block_progression_dimension;
			}
			PDFTransparencyGroupXObject pdf = AbstactImageInvocationWriter.createXObjectAndMaybeTransparencyGroup(rc, logical_image);
			ibex4.destinations.pdf.primitives.Name name = AbstactImageInvocationWriter.getImageNamePointer(logical_image, pdf);
			BitmapInvocation pdf_invocation = new BitmapInvocation(logical_image, name, pdf, word.z_index, false);
			pdf_invocation.setScaledWidth(word.getImageWidthScaled()).setScaledHeight(word.getImageHeightScaled());
			pdf_invocation.setClippingArea(clipping_area);
			
			AbstactImageInvocationWriter.addImageWithTransform(adapter, tstack, pdf_invocation, word, add_objects);
		}

	}
}
