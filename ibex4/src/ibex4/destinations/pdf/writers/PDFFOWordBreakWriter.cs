/*
 * Decides whether a word-break object produces any output before handing it to the ordinary word
 * writer. Objects of any other type are ignored.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>Summary description for PDFFOWordBreakWriter.</summary>
	internal class PDFFOWordBreakWriter : PDFFOWordWriter
	{
		public override void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
		{
			PCDATA_WordBreakBase fo_wb = obj as PCDATA_WordBreakBase;
			if (fo_wb == null)
			{
				return;
			}
			int len = fo_wb.getLetterCount();
			bool write_it = false;
			// Only a letter count of one or more can enable writing here.
			if (len != 0 && len >= 1)
			{
				// More than one letter always writes; a single letter writes only if the object
				// says a text object is needed.
				if (fo_wb.getLetterCount() > 1)
				{
					write_it = true;
				}
				else if (fo_wb.getShouldCreateTextObject(adapter.getRC()))
				{
					write_it = true;
				}
			}
			// A visible background forces writing even with no letters, so the background can
			// still be drawn.
			if (fo_wb.background_color != null && !fo_wb.background_color.getIsTransparent())
			{
				write_it = true;
			}
			if (write_it)
			{
				base.write(adapter, stack, tstack, obj, add_objects, pass_type);
			}
		}
		public PDFFOWordBreakWriter()
		{
		}
	}
}
