namespace ibex4.destinations.pdf.writers
{
	using ibex4.collections;
	using ibex4.formattingobjects.inline;

	/// <summary>
	/// Adds helpers that place a word's background and borders in transforms measured from the
	/// word's start edge.
	/// </summary>
	class WordWithBorderWriter:PDFFOWordWriter
	{
		protected void  writeTransformedBackground(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects)
		
		{
			//maggiori informazioni in FOLine come costruire i link e le trasformazioni
			Transform t = TransformationHelper.makeTransform(tstack, word, word.allocation_offset_left_edge, word.offset_to_bottom_of_text - word.allocation_block_progression_dimension);
			tstack.push(t);
			writeBackgroundOnly(adapter, stack, tstack, word, add_objects);
			
			// remove transformation(s)
			tstack.pop();
			
			
		}
		
		
		protected virtual void  writeTransformedBorders(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects)
		
		{
			//maggiori informazioni in FOLine come costruire i link e le trasformazioni
			Transform t = TransformationHelper.makeTransform(tstack, word, word.allocation_offset_left_edge, 0);
			tstack.push(t);
			writeBordersOnly(adapter, stack, tstack, word, add_objects);
			
			// remove transformation(s)
			tstack.pop();
			
		}
	}

}
