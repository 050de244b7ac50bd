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

        /// <summary>
        /// Passes the font identifier on to the rendering context, once there is one.
        /// </summary>
        public void setNonRegistryFontIdentifier(string font_family, bool bold, bool italic, bool truetype, string identifier) {
            if (_rc != null) {
                _rc.setNonRegistryFontIdentifier(font_family, bold, italic, truetype, identifier);
            }
        }
    }
}
