using ibex4.constants;

namespace ibex4.utils
{
    /// <summary>
    /// Summary description for Visibility.
    /// </summary>
    class Visibility
    {
        public bool visible;
        /// <summary>
        /// Tells an explicit visible setting apart from the default.
        /// </summary>
        public bool setExplicitly = false;
    }
}
