/*
 * Word break of zero width that never creates a text object and yields no text.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects.inline 
{
	/// <summary>
	/// Summary description for PCDATA_ZeroWidthElement.
	/// </summary>
	class PCDATA_ZeroWidthElement : PCDATA_WordBreak
	{
		public PCDATA_ZeroWidthElement(RenderingContext rc)
			: base(rc)
		{
		}

		/// <summary>
		/// The base width is not computed; the width is always zero, whatever space_count holds.
		/// </summary>
		public override int recalculateWidth()
		{
			allocation_inline_progression_dimension = 0;
			return allocation_inline_progression_dimension;
		}

		public override bool getShouldCreateTextObject(RenderingContext rc)
		{
			return false;
		}

		public override string extractTextFromChildElements()
		{
			return "";
		}

	}
}
