/*
 * Base writer for inline words and the helpers its subclasses share. write collects ids, draws the
 * background only on right-to-left lines, and splits PCDATA into runs, adding the non-empty ones
 * to the output when add_objects is set. It then appends hyperlink annotations and draws the
 * borders. createRuns breaks a word into runs at each font change and gives each run a transform
 * offset by the width of the letters before it. writeHyperLink sets a flag on the word, and
 * appendToHyperlink checks that flag, so a word creates its link annotation at most once.
 */
namespace ibex4.destinations.pdf.writers
{
	using System;
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.color;
	using ibex4.formattingobjects;
	using ibex4.formattingobjects.inline;
	using ibex4.interfaces;
	using ibex4.logical;
	using ibex4.properties;
	using ibex4.renderer;
	using ibex4.utils;
	using ibex4.utils.helpers;
	
	class PDFFOWordWriter:IDCollector, IPDFWriter
	{
		/// <summary>
		/// Returns at once for a null word. The annotation is looked up or created on the current
		/// logical page, keyed by the word's hyperlink number as a string.
		/// </summary>
		public static void  writeHyperLink(WriterAdapter adapter, InlineLevelNode word)
		{
			if (word == null)
				return ;
			
			RenderingContext rc = adapter.getRC();
			LogicalPage page = rc.getLogicalPage();
			// The word is marked as written before the annotation is built, so later
			// appendToHyperlink calls for this word skip it.
			word.setHyperlinkWritten(true);
			Annotation retval = null;
			String dest = word.getHyperlinkInternalDestination();
			String id = IntHelper.stringFromLong(word.getHyperlinkNumber());
			// A word with an internal destination gets a cross-reference annotation. Any other
			// word gets a hyperlink annotation under the same id.
			if (dest != null)
			{
				retval = page.getOrCreateCrossReference(rc, id);
			}
			else
			{
				retval = page.getOrCreateHyperlink(id);
			}
			retval.cachePropertiesOfSourceObject(adapter.getRC(), word);
			
			// Only WordBase words add placement records, which give the annotation the areas the
			// word covers.
			if (word is WordBase)
			{
				WordBase w = (WordBase) word;
				w.generatePlacementRecords(rc, retval);
			}
			
			return ;
		}
		
		protected void  writeBordersOnly(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects)
		{
			adapter.writeBorders(stack, tstack, word, add_objects);
		}
		
		/// <summary>
		/// Nothing is drawn when there is no background colour or the colour is transparent.
		/// </summary>
		protected void  writeBackgroundOnly(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects)
		{
			if (word.background_color == null || word.background_color.getIsTransparent())
				return ;

			// The background is shifted along the inline axis by the word's left edge offset and
			// not moved vertically.
			Transform t = TransformationHelper.makeTransform(tstack, word, word.allocation_offset_left_edge, 0);
			tstack.push(t);
			adapter.writeBackground(stack, tstack, word, true, add_objects);
			tstack.pop();
		}
		
		
		/// <summary>
		/// Leader and graphic subclasses override this method. This version casts to WordBase, so
		/// it expects word nodes.
		/// </summary>
		public virtual void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, System.Object obj, bool add_objects, ibex4.constants.epass_type pass_type)
		{
			if (obj == null)
				return ;
			
			WordBase writee = (WordBase) obj;
			long creating_line_object_number = 0;
			FOLine line = writee.getContainingLine();
			if (line != null)
			{
				creating_line_object_number = line.getObjectNumber();
			}
			
			collectIdsAndIndexKeys(adapter, stack, tstack, writee, add_objects);
			
			// The background is drawn here only on right-to-left lines. Other words get their
			// background from other code.
			if (line != null && line.getRTL())
			{
				writeBackgroundOnly(adapter, stack, tstack, writee, add_objects);
			}
			
			// Text objects are made only for PCDATA that the rendering context says needs one.
			if (writee.getShouldCreateTextObject(adapter.getRC()) && writee is PCDATA)
			{
				PCDATA pcdata = (PCDATA) writee;
				GenericList list = createRuns(adapter, tstack, pcdata, creating_line_object_number);
				if (!GenericList.empty(list))
				{
					foreach (Run r in list)
					{
						// Empty runs are not added to the output, and runs are added only when
						// add_objects is set, at the word's z-index under each run's own start
						// transform.
						if (!r.isEmpty())
						{
							if (add_objects)
							{
								adapter.addObject(r.getTransformToStartOfRun(), r, writee.z_index, add_objects);
							}
						}
						// Every run is handed to the PCDATA, including empty ones and runs built
						// while add_objects is false.
						pcdata.addTextObjectIfKeeping(r);
					}
				}
			}

			
			appendToHyperlink(adapter, writee);
			
			
			writeBordersOnly(adapter, stack, tstack, writee, add_objects);
			
		}
		
		/// <summary>
		/// Links are written only for words inside a basic link that have not yet been marked as
		/// written.
		/// </summary>
		protected void  appendToHyperlink(WriterAdapter adapter, WordBase word)
		{
			
			if (word.getInsideABasicLink() && !word.getHyperlinkAlreadyWritten())
			{
				writeHyperLink(adapter, word);
			}
		}
		
		
		/// <summary>
		/// Returns null for a word with no letters. Otherwise it returns a list of runs in letter
		/// order, each holding a block of consecutive letters in one font.
		/// </summary>
		public GenericList createRuns(WriterAdapter adapter, TransformationStack tstack, PCDATA word, long creating_line_object_number)
		{
			if (word.empty())
				return null;
			
			RenderingContext rc = adapter.getRC();
			GenericList retval = new GenericList();
			Run current_run = null;
			bool first_font = true;
			long run_x_position = 0;
			
			bool is_justified = word.getJustified();
			
			String decoration_underline = word.get(118).getString(word);
			String decoration_overline = word.get(119).getString(word);
			String decoration_linethrough = word.get(120).getString(word);
			
			String color_string = word.get(125).getSpecifiedWithUnits();
			FOColour word_run_color = ColorFactory.make(color_string);
			
			float word_size = word.getFontSize();
			
			foreach (Letter letter in word)
			{
				if (letter.suppressed)
					continue;

				// The first_font check makes sure current_run exists before getHasThisFont is
				// called. After that, a new run starts only when a letter's font differs from the
				// current run's font.
				bool create_new_font = first_font || !current_run.getHasThisFont(letter.font_handle);
				if (create_new_font)
				{
					first_font = false;
					
					current_run = new Run(word_size, letter.font_handle, creating_line_object_number);
					current_run.justified = is_justified;
					
					
					current_run.decoration_underline = decoration_underline;
					current_run.decoration_overline = decoration_overline;
					current_run.decoration_linethrough = decoration_linethrough;
					
					current_run.offset_to_bottom_of_text = word.offset_to_bottom_of_text;
					current_run.allocation_offset_start_edge = word.allocation_offset_left_edge;
					current_run.allocation_block_progression_dimension = word.allocation_block_progression_dimension;
					current_run.allocation_inline_progression_dimension = word.allocation_inline_progression_dimension;
					current_run.baseline_shift = word.baseline_shift;
					current_run.color = word_run_color;
					current_run.setOffsets(word.allocation_offset_left_edge, word.offset_to_bottom_of_text, word.ascender);
					
					Transform current = tstack.peek();
					Transform relative = new Transform(current.m11, current.m12, current.m21, current.m22, current.dx, current.dy);
					
					// The run starts at the width of the letters placed so far, combined with the
					// transform on top of the stack. For example, letters of widths 500 and 600 in
					// font f1, then 400 in f2, give a first run at 0 and a second at 1100.
					Transform indexed = new Transform(1, 0, 0, 1, (int) run_x_position, 0);
					indexed.multiply(current.m11, current.m12, current.m21, current.m22, current.dx, current.dy);
					
					current_run.setTransformToStartOfRun(indexed);
					
					retval.push_back(current_run);
				}
				
				current_run.push_back(letter);
				
				// Suppressed letters are skipped before this line, so they add no width and do not
				// move later runs.
				run_x_position += letter.getWidth();
			}
			return retval;
		}
	}
}
