/*
 * Inline footnote anchor carrying the footnote number given at construction, and rendered even
 * when it has no content.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects.inline 
{
	/// <summary>
	/// Summary description for FOInlineFootnoteAnchor.
	/// </summary>
	class FOInlineFootnoteAnchor : FOInline
	{
		private int _footnote_number;

		public FOInlineFootnoteAnchor(RenderingContext rc, int number)
			: base(rc)
		{
			this._footnote_number = number;
		}

		/// <summary>
		/// Rendering an empty anchor keeps its position in the output.
		/// </summary>
		public override bool getRenderEvenIfEmpty()
		{
			return true;
		}


		public int getFootnoteNumber()
		{
			return this._footnote_number;
		}
	}
}
