/*
 * Writes a line of inline content through one shared instance. The line's children are walked
 * under its allocation transform. If the line holds deferring words and the context is not
 * rendering deferred lines, that walk adds no objects. A PDFDeferredLine is then built and written
 * instead, after which the line's inline nodes and the line itself are detached from their
 * parents.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
namespace ibex4.destinations.pdf.writers
{
	internal class PDFLineWriter : IDCollector ,IPDFWriter
	{
		public static PDFLineWriter instance()
		{
			return _instance;
		}
		
		private PDFLineWriter()
		{
            
		}
		
		private bool getDeferThisLine(RenderingContext rc, FOLine line)
		{
			// The line is deferred only when both hold: it contains deferring words and
			// getRenderDeferredLines is false.
			if (!rc.getRenderDeferredLines() && line.getContainsDeferringWords())
				return true;
			
			return false;
		}
		
		private void  writeDeferredLineInvocation(WriterAdapter adapter, TransformationStack tstack, FOLine line, bool add_objects)
		{
			RenderingContext rc = adapter.getRC();

            // The width comes from the parent's inline dimension and falls back to
            // recalculateWidth when there is no parent or that dimension is 0.
            int para_width = 0;

            ObjectWithAttributes parent = line.getParent();

            if (parent != null)
                para_width = parent.allocation_inline_progression_dimension;

            if (para_width == 0)
                para_width = line.recalculateWidth();

            // This runs after the allocation transform was popped, so the deferred line records
            // the transform that enclosed the line, along with the logical page number.
            PDFDeferredLine defr_line = new PDFDeferredLine(line, tstack.peek(), rc.getPageNumberLogical(), para_width);
			
			line.setContainingReferenceAreaOffsetForLeaders(line.getContainingReferenceArea());
			
			defr_line.setIsLastLineInPara(line.getIsLastLineInPara());

			defr_line.setObjectNumber(adapter.getRC().getNext());
			
			PDFDeferredLineWriter writer = new PDFDeferredLineWriter();
			
			writer.write(adapter, tstack, defr_line, add_objects);
			
			foreach (InlineLevelNode i in line)
			{
				// Each inline node inside a basic link gets a size-12 run on the fallback font,
				// with its uid from property 216 and its start edge. Zero sizes are filled in,
				// with width 100000 and height taken from the parent, before writeHyperLink is
				// called.
				if (i.getInsideABasicLink())
				{
					Run run = new Run(12f, rc.getFallbackFontHandle(), 0L);
					
					run.uid = i.get(216).getString(i);
					
					run.setTransformToStartOfRun(tstack.peek());
					
					if (i.allocation_inline_progression_dimension == 0)
						i.allocation_inline_progression_dimension = 100000;
					
					if (i.allocation_block_progression_dimension == 0 && i.getParent() != null)
						i.allocation_block_progression_dimension = i.getParent().allocation_block_progression_dimension;
						
					run.setAllocationStartEdge(i.allocation_offset_left_edge);
					
					if (i is PCDATA)
					{
						PCDATA pcdata = (PCDATA) i;
						
						pcdata.addTextObjectIfKeeping(run);
					}
					
					PDFFOWordWriter.writeHyperLink(adapter, i);
				}
				
				if (i is AnObjectNeedingNumberFormats)
					i.appendPageSequenceAttributes(adapter.getRC());
			}

			// Detaching comes after the links and page-number attributes are handled, so those
			// steps can still reach the parents.
			foreach (InlineLevelNode i in line)
			{
				i.disconnectFromParent();
			}
			
			line.disconnectFromParent();
			line.setParent(null);
		}
		
		public void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, constants.epass_type pass_type)
		{
			if (!(obj is FOLine))
				return ;
			
			RenderingContext rc = adapter.getRC();
			FOLine writee = (FOLine) obj;
			
			writee.promoteEdges();
			
			bool defer_this_line = getDeferThisLine(rc, writee);
			
			tstack.push(TransformationHelper.makeAllocationTransform(tstack, writee));
			if (defer_this_line)
			{
				// Children are walked with add_objects false; the caller's flag goes to the
				// deferred invocation instead.
				WriterFactory.writeEnumerable(adapter, stack, tstack, writee, false, pass_type);
			}
			else
			{
				WriterFactory.writeEnumerable(adapter, stack, tstack, writee, add_objects, pass_type);
			}
			tstack.pop();
			
			if (defer_this_line)
			{
                writeDeferredLineInvocation(adapter, tstack, writee, add_objects);
			}
		}

		/// <summary>
		/// Created once when the type loads; the private constructor makes instance() the only way
		/// to obtain it.
		/// </summary>
		private static PDFLineWriter _instance = new PDFLineWriter();
	}
}
