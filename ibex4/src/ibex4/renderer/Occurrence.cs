using ibex4.constants;
using ibex4.formattingobjects;

namespace ibex4.renderer {

    /// <summary>
    /// Represents a reference to a (FO) marker.
    /// </summary>
    internal class Occurrence {

        /// <summary>
        /// The styling class name for the marker.
        /// </summary>
        public string class_name;

        /// <summary>
        /// The part of the page for the marker.
        /// </summary>
        public ePart part;

        /// <summary>
        /// The page number on which the marker occurred.
        /// </summary>
        public int page_number;

        /// <summary>
        /// The marker.
        /// </summary>
        public FOMarker marker;
    }
}
