using ibex4;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline {
	/// <summary>
	/// This class is used by the Renderer to place the marker used for a marginalia.
	/// It is a different class because the renderer treats is different from word breaks
	/// </summary>
	//------------------------------------------------------------------------------------
	internal class InlineStartMarkerMarginaliaAnchor : InlineStartMarker {
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		///<param name="rc">A NOT NULL ibex4.renderer.RenderingContext</param>
		///<param name="owner">A NOT NULL inline element that owns this object.</param>
		//--------------------------------------------------------------------------------
		public InlineStartMarkerMarginaliaAnchor(RenderingContext rc, FOInline owner) : base(rc, owner) {
		}

		//--------------------------------------------------------------------------------	
		/// <summary>Gets the number of the marginalia that owns this marker.</summary>
		/// <returns>the marginalia number, or 0 if the owner is not a marginalia anchor.</returns>
		//--------------------------------------------------------------------------------
		public int getMarginaliaNumber() {
			// Any owner other than a marginalia anchor yields 0, so callers must treat 0 as no
			// marginalia rather than as a real number.
			if(!(_owner is FOInlineMarginaliaAnchor)) {
				return 0;
			}
			// The type test above ensures this cast cannot fail.
			FOInlineMarginaliaAnchor footnote = (FOInlineMarginaliaAnchor)_owner;

			return footnote.getMarginaliaNumber();
		}
	}
}
