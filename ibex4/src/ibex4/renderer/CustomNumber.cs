using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.logical;
using ibex4.logging;

namespace ibex4.renderer {
    /// <summary>
    /// Represents a custom page number.
    /// </summary>
    internal class CustomNumber {

        /// <summary>
        /// The custom value.
        /// </summary>
        public int value;

        /// <summary>
        /// Flag whether value is post-incremented.
        /// </summary>
        public bool post_increment;

        /// <summary>
        /// Flag whether value is pre-incremented.
        /// </summary>
        public bool pre_increment;
        
        /// <summary>
        /// The highest value written so far.
        /// </summary>
        public int max_value_written;
    }
}
