using ibex4.renderer;

namespace ibex4.formattingobjects {
	/// <summary>
	/// XSL description differs from a <fo:block> element only in that it generates a reference area.
	/// A later revision of XSL might have a property that tells the difference.
	/// <p>
	/// At present this class behaves the same as a parent.
	/// </p>
	/// </summary>
	internal class FOWrapper_BlockLevel : FOBlock, interfaces.ITreatAsWrapper {
		/// <summary>
		/// Constructor.
		/// </summary>
		public FOWrapper_BlockLevel(RenderingContext rc) : base(rc) { }

		///<summary>Creates an object of the same class as this object.</summary>
		///<returns>An object of the same class as this object.</returns>
		public override FOBlock createObjectOfSameClass(RenderingContext rc) {
			// Returns a wrapper rather than a plain block, so copies made through the base class
			// keep the wrapper type and its ITreatAsWrapper marking.
			return new FOWrapper_BlockLevel(rc);
		}
	}
}
