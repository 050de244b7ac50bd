using torbera.fonts;
using torbera.interfaces;
using xslfo.renderer;

namespace torbera.destinations.pdf.fonts {
	/// <summary>
	/// Type1Font represents a Type 1 font.
	/// This class is abstract; subclasses such as StandardFont below
	/// supply the name of the base font.
	/// </summary>
	internal abstract class Type1Font : Font, IWriteable {
		/// <summary>
		/// Type 1 font base; subclasses supply the base font name.
		/// </summary>
		public Type1Font(LogicalFont logical)
			: base(logical) {
		}

		public override object Clone() {
			return base.Clone();
		}

		public abstract override string getBaseFont();
	}

	/// <summary>
	/// StandardFont represents a member of the set of standard PDF fonts,
	/// such as Helvetica and Courier and their variants 'Bold', 'BoldOblique', etc.
	/// </summary>
	internal class StandardFont : Type1Font {
		/// <summary>
		/// Captured once at construction, so later changes to the logical font are not seen.
		/// </summary>
		private string baseFont_ = null;

		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="logical">The logical font whose base font name is used.</param>
		public StandardFont(LogicalFont logical)
			: base(logical) {
			this.baseFont_ = logical.getBaseFont();
		}

		/// <summary>
		/// Returns the base font for this font dictionary.</summary>
		/// <returns>The name of this standard font as a String.</returns>
		public override string getBaseFont() {
			return this.baseFont_;
		}
	}
}
