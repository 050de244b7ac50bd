using ibex4;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline {
	/// <summary>
	/// This class is used by the Renderer to place the marker used for a footnote.
	/// It is a different class because the renderer treats is different from word breaks
	/// </summary>
	//------------------------------------------------------------------------------------
	internal class InlineStartMarkerFootnoteAnchor : InlineStartMarker {
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		///<param name="rc">A NOT NULL ibex4.renderer.RenderingContext</param>
		///<param name="owner">A NOT NULL inline element that owns this object.</param>
		//--------------------------------------------------------------------------------
		public InlineStartMarkerFootnoteAnchor(RenderingContext rc, FOInline owner) : base(rc, owner) {
		}

		//--------------------------------------------------------------------------------	
		/// <summary>Gets the number of the footnote that owns this marker.</summary>
		/// <returns>the footnote number, or 0 if the owner is not a footnote anchor.</returns>
		//--------------------------------------------------------------------------------
		public int getFootnoteNumber() {
			// Any owner other than a footnote anchor yields 0, so callers must treat 0 as no
			// footnote rather than as a real number.
			if(!(_owner is FOInlineFootnoteAnchor)) {
				return 0;
			}
			// The type test above ensures this cast cannot fail.
			FOInlineFootnoteAnchor footnote = (FOInlineFootnoteAnchor)_owner;

			return footnote.getFootnoteNumber();
		}
	}
}
