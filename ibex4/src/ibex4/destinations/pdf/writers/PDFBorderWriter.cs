/*
 * Turns an object's borders and background into drawable pieces and writes them to a PDF page.
 * Both static methods accept any object and quietly skip anything that is not an
 * AnObjectWithBorders. Each asks the object to fill holders taken from the page's
 * RenderingContext, copies the owner's z_index onto every generated piece that carries attributes,
 * and passes the pieces on for writing. writeBackground writes images before segments, while
 * writeBorders handles only the outline.
 */
using System;
using System.Drawing.Imaging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.fonts;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.utils;
using ibex4.interfaces;
using ibex4.exceptions;
using ibex4.collections;
namespace ibex4.destinations.pdf.writers
{
	//--------------------------------------------------------------------
	// Class PDFBorderWriter
	// Writes out the borders and rectangle around an FO region
	//--------------------------------------------------------------------
	class PDFBorderWriter
	{
		//--------------------------------------------------------------------
		// Don't instantiate me
		//--------------------------------------------------------------------

		private PDFBorderWriter() {}	


		public static void writeBorders(AreaStack stack, PDFPage page,
									Object obj)
		{
			if(obj == null || !(obj is AnObjectWithBorders))
			{
				return;
			}

			AnObjectWithBorders anObjectWithBorders = (AnObjectWithBorders)obj;

			RenderingContext rc = page.getRC();
			SegmentListHolder borderSegmentsHolder = rc.getBlockToHoldBordersCleared();
			anObjectWithBorders.getBordersOnly(rc, borderSegmentsHolder);
			if(SegmentListHolder.empty(borderSegmentsHolder))
			{
				return;
			}
			// The segments take the owner's z_index so the outline is layered with the object it
			// surrounds. Segments without attributes keep their own value.
			if(obj is ObjectWithAttributes)
			{
				ObjectWithAttributes anObjectWithAttribute = (ObjectWithAttributes)obj;
				foreach(object o in borderSegmentsHolder.getSegments())
				{
					if(o is ObjectWithAttributes)
					{
						ObjectWithAttributes aSegmentWithAttrs = (ObjectWithAttributes)o;
						aSegmentWithAttrs.z_index = anObjectWithAttribute.z_index;
					}
				}
			}

			borderSegmentsHolder.write(stack, page);
		}

		//--------------------------------------------------------------------

		public static void writeBackground(AreaStack stack,
			PDFPage page,
			Object obj)
		{
			if(obj == null || !(obj is AnObjectWithBorders))
			{
				return;
			}

			AnObjectWithBorders anObjectWithBorders = (AnObjectWithBorders)obj;

			RenderingContext rc = page.getRC();
			// Images and segments are gathered into separate containers, and each is tested on its
			// own below. An object can therefore yield images, segments, both or nothing.
			GenericList imageList = rc.getImageListCleared();

			SegmentListHolder borderSegmentsHolder = rc.getBlockToHoldBordersCleared();


			anObjectWithBorders.getBackgroundOnly(rc, borderSegmentsHolder, imageList);

			if(imageList.Count > 0)
			{
				if(obj is ObjectWithAttributes)
				{
					ObjectWithAttributes anObjectWithAttribute = (ObjectWithAttributes)obj;
					foreach(object o in imageList)
					{
						if(o is ObjectWithAttributes)
						{
							ObjectWithAttributes anObjectWithAttrs = (ObjectWithAttributes)o;
							anObjectWithAttrs.z_index = anObjectWithAttribute.z_index;
						}
					}
				}
				// Background images are written before the background segments, so the segments
				// come after them in the page output.
				PDFWriterFactory.write(stack, page, imageList);
			}

			if(!SegmentListHolder.empty(borderSegmentsHolder))
			{
				if(obj is ObjectWithAttributes)
				{
					ObjectWithAttributes anObjectWithAttribute = (ObjectWithAttributes)obj;
					foreach(object o in borderSegmentsHolder.getSegments())
					{
						if(o is ObjectWithAttributes)
						{
							ObjectWithAttributes aSegmentWithAttributes = (ObjectWithAttributes)o;
							aSegmentWithAttributes.z_index = anObjectWithAttribute.z_index;
						}
					}
				}
				borderSegmentsHolder.write(stack, page);
			}
		}
	}
}
