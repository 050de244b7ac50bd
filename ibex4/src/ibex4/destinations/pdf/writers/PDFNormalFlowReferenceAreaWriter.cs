/*
 * Writes a normal-flow reference area to a PDF page: first its children, then the floats that
 * descend from it. When the rendering context reports change bars in the document, it then draws
 * those beside the area. Each bar's vertical range is reset to the whole page, and
 * SetYValuesOnChangeBarsVisitor walks the area to set top_y and bottom_y. Every bar left with a
 * non-empty range becomes a filled rectangle, placed by its placement property and written through
 * PDFBorderWriter.writeBackground.
 */
using System;
using System.Xml.XPath;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.regions;
using ibex4.visitors;
using ibex4.exceptions;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.color;
namespace ibex4.destinations.pdf.writers
{
	//--------------------------------------------------------------------
	// Class PDFNormalFlowReferenceAreaWriter
	// Writes out the NormalFlowReferenceArea
	//--------------------------------------------------------------------
	class PDFNormalFlowReferenceAreaWriter : IDCollector, IPDFWriter
	{
		/// <summary>
		/// Keys passed to bar.get to read each change-bar property.
		/// </summary>
		private const short CHANGE_BAR_COLOR = 313;
		private const short CHANGE_BAR_OFFSET = 314;
		private const short CHANGE_BAR_PLACEMENT = 315;
		private const short CHANGE_BAR_STYLE = 316;
		private const short CHANGE_BAR_INLINE_PROGRESSION_DIMENSION = 317;

		//--------------------------------------------------------------------

		public void write(
						AreaStack stack,
						PDFPage page,
						object obj)
		{
			NormalFlowReferenceArea normalFlowReferenceArea = (NormalFlowReferenceArea)obj;
			PDFWriterFactory.write(stack, page, normalFlowReferenceArea.getChildren());
			PDFWriterFactory.write(stack, page, normalFlowReferenceArea.getFloatsDescendantFromThisRefArea());

			RenderingContext rc = page.getRC();
			if(rc != null && rc.getChangeBarsUsedInThisDocument())
			{
				this.renderChangeBars(stack, page, normalFlowReferenceArea);
			}
		}

		//--------------------------------------------------------------------

		private void renderChangeBars(AreaStack stack,
										PDFPage page,
										NormalFlowReferenceArea nfra)
		{
			RenderingContext rc = page.getRC();
			GenericList changeBars = rc.getAllChangeBars();

			if(GenericList.empty(changeBars))
			{
				return;
			}
			LogicalPage thePage = page.getLogical();
			if(thePage == null)
			{
				return;
			}

			//set all the changeBars top-of-page =0 bottom-of_page = bpd of page
			foreach(FOChangeBarBegin cBar in changeBars)
			{
				// Each bar starts with top_y 0 and bottom_y equal to the page's block_p_d, which
				// is an empty range because top is below bottom. Only bars the visitor then moves
				// get drawn. With no PageReferenceArea, a bar keeps whatever values it already
				// had.
				PageReferenceArea pra = thePage.getPageReferenceArea();

				if(pra != null)
				{
					cBar.top_y = 0;
					cBar.bottom_y = pra.block_p_d;
				}
			}

			SetYValuesOnChangeBarsVisitor visitor =
				new SetYValuesOnChangeBarsVisitor(rc, changeBars);
			nfra.accept(visitor);

			foreach(FOChangeBarBegin cBar in changeBars)
			{
				// A bar left at the reset values (0 and the page height) fails this test and is
				// skipped.
				if(cBar.top_y > cBar.bottom_y)//if it is negative don't draw it
				{
					renderChangeBar(stack, page, nfra, cBar);
				}
			}
		}//renderChangeBars

		//--------------------------------------------------------------------

		private void renderChangeBar(AreaStack stack,
										PDFPage page,
										NormalFlowReferenceArea nfra,
										FOChangeBarBegin bar)
		{
			bar.y = bar.top_y;
			// Height is measured downward from top_y. For example, top_y 700 and bottom_y 200 give
			// y 700 and block_p_d 500.
			bar.block_p_d = bar.y - bar.bottom_y;
			string colorStr = bar.get(CHANGE_BAR_COLOR).getSpecifiedWithUnits();
			bar.background_color = ColorFactory.make(colorStr);
			int offset = bar.get(CHANGE_BAR_OFFSET).getMps(bar);
			int inlineProgression = bar.get(CHANGE_BAR_INLINE_PROGRESSION_DIMENSION).getMps(bar);
			// A zero thickness draws nothing, even though y, height and background_color were
			// already set above.
			if(inlineProgression == 0)
			{
				return;
			}
			bar.inline_progression_dimension = bar.content_inline_progression_dimension = inlineProgression;
			string barPlacement = bar.get(CHANGE_BAR_PLACEMENT).getSpecifiedWithUnits();
			// Each placement centres the bar at an edge of the area, moved outward by offset. With
			// nfra.x 1000, offset 200 and thickness 100, start gives 1000 − 200 − 50 = 750. With
			// an area width of 5000, end gives 1000 + 5000 + 200 − 50 = 6150. Left and inside use
			// the start formula, while right, outside and alternate use the end one. Any other
			// value leaves bar.x unchanged.
			if("start".Equals(barPlacement))
			{
				bar.x = nfra.x - offset - (inlineProgression / 2) ;
			}
			else
			if("end".Equals(barPlacement))
			{
				bar.x = nfra.x + nfra.inline_progression_dimension + offset - (inlineProgression / 2);
			}

			if("left".Equals(barPlacement))
			{
				bar.x = nfra.x - offset  - (inlineProgression / 2);
			}
			else
			if("right".Equals(barPlacement))
			{
				bar.x = nfra.x + nfra.inline_progression_dimension + offset  - (inlineProgression / 2);
			}
			if("inside".Equals(barPlacement))
			{
				bar.x = nfra.x - offset - (inlineProgression / 2);
			}
			else
			if("outside".Equals(barPlacement))
			{
				bar.x = nfra.x + nfra.inline_progression_dimension + offset- (inlineProgression / 2);
			}
			if("alternate".Equals(barPlacement))
			{
				bar.x = nfra.x + nfra.inline_progression_dimension + offset- (inlineProgression / 2);
			}
			string boxStyle = bar.get(CHANGE_BAR_STYLE).getSpecifiedWithUnits();

			PDFBorderWriter.writeBackground(stack, page, bar);

		}
	}
}
