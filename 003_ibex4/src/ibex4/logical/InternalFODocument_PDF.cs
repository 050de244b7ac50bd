namespace ibex4.logical
{
    using ibex4.interfaces;

    /// <summary>
    /// The FO document representation for PDF output.
    /// </summary>
    internal class InternalFODocument_PDF : InternalFODocument, IFODocument {

        /// <summary>
        /// Constructor.
        /// </summary>
        public InternalFODocument_PDF() : base(new ibex4.fonts.XSLFOFontFactory(), new ibex4.destinations.DestinationManager_PDF()) {
        }
    }
}
