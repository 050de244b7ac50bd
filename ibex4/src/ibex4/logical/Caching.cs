namespace ibex4.logical
{
    using ibex4.properties;

    /// <summary>
    /// Base class for caching values.
    /// </summary>
    abstract class Caching
    {
        /// <summary>Defines that no value is cached for a given position or index. </summary>
        public const int NOT_CACHED = -1;

        /// <summary>
        /// Protected so only subclasses can be created; the class holds nothing but the NOT_CACHED
        /// marker.
        /// </summary>
        protected Caching() {/* Empty */}
    }
}
