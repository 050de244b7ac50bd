/*
 * Renders a line whose content was settled after layout, such as resolved page numbers, into its
 * own PDF form object. That object reuses the object number the deferred line already holds. write
 * creates a LogicalPage for the line's recorded page numbers and makes it the current page on the
 * rendering context. layout then rebuilds and re-measures the line inside a temporary block.
 * writePhysical draws that block through a PDF writer adapter into a PDFDeferredLineXObject and
 * queues the result on the catalog's unwritten objects rather than emitting it here.
 */
using ibex4.renderer;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.constants;
using ibex4.interfaces;

namespace ibex4.destinations.pdf.writers {
	internal  class DeferredLineXObjectWriter
	{
		public void write(RenderingContext rc, AreaStack stack, TransformationStack tstack, PDFDeferredLine deferred_line_x_object, bool add_objects)
		{
			if(deferred_line_x_object == null || stack == null) { return;}

			FOLine line = deferred_line_x_object.getLine();
			if(line == null) { return;}

			int logical_page_number = deferred_line_x_object.getLogicalPageNumber();

			LogicalPage page = new LogicalPage(rc, logical_page_number, deferred_line_x_object.getPhysicalPageNumber());   
			// This replaces the current page on the shared context, so any later work that uses
			// the context sees this page.
			rc.setCurrentPage(page);

			BlockLevelNode block   = layout(rc, page, deferred_line_x_object, line);
			writePhysical(rc, stack, tstack, page, logical_page_number, block, line, deferred_line_x_object, add_objects);

		}

		private BlockLevelNode layout(RenderingContext rc, LogicalPage page, PDFDeferredLine deferred_line_x_object, FOLine deferred_line)
		{
			int available_inline_progression_dimension = deferred_line_x_object.getSavedInlineProgressionDimension();

			FOBlock available_parent = new FOBlock(rc);
			// Reparents the line under a new, empty block so that the line is laid out on its own.
			deferred_line.setParent(available_parent);

			foreach(InlineLevelNode node in deferred_line)
			{		
				node.setParent(deferred_line);

				// Dynamic content is refreshed, and page numbers are resolved against the deferred
				// line's own logical page, before measuring. Their text, and therefore their
				// width, may change.
				if(node is IUpdateWhenDeferredLineWritten)
				{
					IUpdateWhenDeferredLineWritten doItNow = ((IUpdateWhenDeferredLineWritten)node);
					doItNow.setHasDynamicContent(true);
					doItNow.updateDynamicContent(rc);
				}
				else if(node is FOPageNumber)
				{
					FOPageNumber resolveNow = ((FOPageNumber)node);
					resolveNow.resolve(rc, deferred_line_x_object.getLogicalPageNumber());
				}

				if(node is PCDATA)
				{
					PCDATA data = ((PCDATA)node);
					data.applyTextTransform();
				}
				// Each node is re-measured once its text is final, and the line width is
				// recomputed from the nodes afterwards.
				node.calculateWidth(rc, null);
			}

			deferred_line.allocation_inline_progression_dimension = deferred_line.recalculateWidth();

			available_parent.push_back_formatted_element(deferred_line);

			// The deferment adjustment is taken from the current left edge before words are
			// positioned. Leaders then expand to the inline width saved on the deferred line.
			deferred_line.setDeferrmentAdjustment(deferred_line.content_offset_left_edge);
			bool last_line_in_para = deferred_line_x_object.getIsLastLineInPara();
			deferred_line.expandLeadersThenAlignThenPositionWords(rc,available_inline_progression_dimension, last_line_in_para);

			return available_parent;
		}

		public void writePhysical(RenderingContext rc, AreaStack stack, TransformationStack tstack,
			LogicalPage page, int logicalPageNumber, BlockLevelNode block, FOLine deferredLine, PDFDeferredLine xo, bool add_objects)
		{ 
			// Reuses the object number of the deferred line, so this content appears under that
			// number.
			PDFDeferredLineXObject mine = new PDFDeferredLineXObject(xo.getLogicalPageNumber(), xo.getObjectNumber(), deferredLine);

			PDFPage page2  = new PDFPage(page, rc);                             
			WriterAdapter wa = new WriterAdapter_PDF(rc, page2);
			Catalog c      = rc.getCatalog();
			// The temporary page takes the PDF object number already allotted to the logical page.
			int pdf_obj_no = c.getPDFObjectNumberForLogicalPage(logicalPageNumber);
			page2.setNumber(pdf_obj_no);  

			destinations.pdf.writers.WriterFactory.write(wa, stack, tstack, block, add_objects, epass_type.normal);

			// Content is initialised only after the block has been written to the page. Resources
			// are populated before the page content is written onto this object.
			mine.initContent();

			UsedFontCollection used_fonts = new UsedFontCollection();

			destinations.pdf.primitives.ResourcesDictionary resources = page2.getResourcesDictionary();
			ProcSet proc_set                                       = resources.getProcSet();
			
			// write the contents of the page onto the stream
			page2.populateResourcesDictionary(rc, proc_set, used_fonts);

			DocumentBase document = rc.getDocument();
			eDocumentColorSpace document_cs = document.getDocumentColorSpace();
			
			page2.writePageContentOntoStream(rc, mine, proc_set, document_cs, true);

			// write unwritten fonts to unwritten object list
			page2.writeUnwrittenFontsToObjectList(rc, used_fonts);

			// add any external graphics states to unwritten items
			page2.addExtendedGraphicsStateToUnwritten(rc, c.getUnwrittenObjects());

			// ProcSet and Resources entries are added only when they are non-empty, so an XObject
			// without resources carries no empty dictionary.
			if(!proc_set.isEmpty())
			{
				resources.addEntry(Names.PROCSET, proc_set);
			}
			
			if(!resources.getIsEmpty())
			{
				mine.addEntry(Names.RESOURCES, resources);
			}

			RenderedObject rendered = new RenderedObject(rc, mine);
			c.getUnwrittenObjects().push_back(rendered);
			
		}		
	}
}
