/*
 * Draws a formatted word onto a PDF page. write collects ids, draws any border and background,
 * builds a positioned TextObject, then joins the word to a link annotation if it sits inside a
 * basic link. Background boxes are adjusted on the result of Clone, so the word's own coordinates
 * stay unchanged. Subclasses override write to record other data instead.
 */
using xslfo.logical;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.constants;
using xslfo.properties;
using xslfo.renderer;
using xslfo.utils;
using torbera.utils;
using torbera.interfaces;
using torbera.destinations.pdf;
using torbera.destinations.pdf.fonts;

namespace xslfo.destinations.pdf.writers
{
	internal class PDFFOWordWriter : IDCollector, IPDFWriter
	{
		/// <summary>
		/// Property 161 chooses a cross-reference over a plain hyperlink; both branches key the
		/// annotation by the string of property 261.
		/// </summary>
		public static void writeHyperLink(PDFPage page, FOWord word)
		{
			if(word == null) return;

			// Set before the annotation is built, so appendToHyperlink skips this word on later
			// calls.
			word.setHyperlinkWritten(true);

			torbera.destinations.pdf.Annotation annotation = null;

			if(word.hasProperty(161))
			{
				string name = word.get(261).getString(word);

				annotation = page.getLogical().getOrCreateCrossReference(name);
			}
			else
			{
				string href = word.get(261).getString(word);

				annotation = page.getLogical().getOrCreateHyperlink(href);
			}

			annotation.setAttributeSource(word);
			word.appendTextObjectsToAnnotation(annotation);
		}

		protected void writeBorders(PDFPage page, FOWord word)
		{
			if(word is FOWordGraphic)
			{
				PDFBorderWriter.write(page, word, false);
			}

			if(word.traits.backgroundColor == null ||
				word.traits.backgroundColor.isTransparent()) return;

			FOWord w = (FOWord) word.Clone();

			// A zero block-progression height would give an empty background box, so the parent's
			// height is used when there is a parent.
			if(w.area_blockProgressionDimension == 0)
			{
				ObjectWithAttributes parent = word.getParent();

				if(parent != null)
				{
					w.area_blockProgressionDimension = parent.area_blockProgressionDimension;
				}
			}

			// Example: area_y 100, half-leading 2 and baseline shift -1 give 101.
			w.area_y += word.textarea_halfleading;
			w.area_y += word.textarea_baselineShift;

			PDFBorderWriter.write(page, w, true);
		}


		public virtual void write(PDFPage page, object obj)
		{
			if(obj == null) return;

			FOWord word = (FOWord) obj;

			collectIds(page, word);

			writeBorders(page, word);


			// Empty text objects are kept off the page, but addTextObjectIfKeeping still receives
			// them.
			if(word.shouldCreateTextObject())
			{
				TextObject to = createTextObject(page.getRC(), word);

				if(!to.isEmpty())
				{
					page.addObject(to);
				}
				
				word.addTextObjectIfKeeping(to);
			}
			
			appendToHyperlink(page, word);
		}

		protected void appendToHyperlink(PDFPage page, FOWord word)
		{
			if(word.isInsideABasicLink() && !word.hyperlinkAlreadyWritten())
			{
				writeHyperLink(page, word);
			}
		}

		public TextObject createTextObject(RenderingContext rc, FOWord word)
		{
			int tp = word.getTextPriority();
			TextObject to = new TextObject(word.getCachedFontSize(), word.getFont(), tp);
			
			ILogicalFont logicalFont = word.getFont();
			
			// A missing font is fetched from the font factory and stored on the word, so later
			// calls reuse it.
			if(logicalFont == null)
			{
				logicalFont = rc.getFontFactory().getFont(word);
				word.setFont(logicalFont);
			}
			
			// rc must be a PDFRenderingContext, or this cast throws InvalidCastException.
			PDFRenderingContext pdfRC = (PDFRenderingContext) rc;
			
			IFont font = pdfRC.getFontObject(logicalFont);
			
			if(font != null && font is IUnicodeFont)
			{
				to.setUnicodeFont((IUnicodeFont) font);
			}
			
			// If the controlling baseline is X, the baseline becomes the x coordinate; otherwise
			// it becomes the y coordinate.
			if(word.textarea_controllingBaselineIsX)
			{
				to.setXY(word.area_baseline,
					word.area_y);
			}
			else
			{
				to.setXY(word.area_x,
					word.area_baseline);
			}

			to.setFields(rc,
				word.area_inlineProgressionDimension,
				word._justified,
				word.getLetters(),
				word.traits_orientation,
				word);

			return to;
		}

		protected void writeBordersBasedOnWordXY(PDFPage page, FOWord word)
		{
			if(word is FOWordGraphic)
			{
				FOWordGraphic graphic = (FOWordGraphic) word.Clone();

				// Only ninety and one_eighty move the clone. For example, at ninety with baseline
				// 100 and height 12, area_x becomes 88.
				switch(word.traits_orientation)
				{
					case eReferenceOrientation.ninety:

						graphic.area_x = graphic.area_baseline - graphic.area_blockProgressionDimension;
						graphic.area_y += graphic.area_inlineProgressionDimension;

						break;
					case eReferenceOrientation.two_seventy:

						break;
					case eReferenceOrientation.one_eighty:

						graphic.area_x -= graphic.area_inlineProgressionDimension;
						graphic.area_y += graphic.area_blockProgressionDimension;
						break;
					case eReferenceOrientation.zero:
						break;
				}

				PDFBorderWriter.write(page, graphic, false);
			}

			if(word.traits.backgroundColor == null ||
				word.traits.backgroundColor.isTransparent()) return;

			FOWord w = (FOWord) word.Clone();

			if(w.area_blockProgressionDimension == 0)
			{
				ObjectWithAttributes parent = word.getParent();

				if(parent != null)
				{
					w.area_blockProgressionDimension = parent.area_blockProgressionDimension;
				}
			}

			w.area_y += word.textarea_halfleading;
			w.area_y += word.textarea_baselineShift;

			PDFBorderWriter.write(page, w, true);
		}
	}
}
