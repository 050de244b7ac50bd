namespace ibex4.regions
{
    using ibex4.constants;
    using ibex4.logical;
    using ibex4.renderer;

    /// <summary>
    /// Holds the footnote separator. Because isLimited returns true, this region is kept when
    /// another region for the same area is activated.
    /// </summary>
    internal class FootnoteSeparatorRegion:FORegion
    {

        /// <summary>
        /// Creates a footnote separator region with a given name
        /// </summary>
        public FootnoteSeparatorRegion(RenderingContext rc, LogicalPage page, string name, eRegionType type)
            : base(rc, name, type, 1)
        {
        }

        /// <summary>
        /// Returns whether this FORegion is limited to a certain height/width and should
        /// not be removed whenever a region that corresponds to the same area is activated. This
        /// usually applies to the footnote separator and before float separator
        /// </summary>
        /// <returns>a <code>boolean</code> value</returns>
        public bool isLimited()
        {
            return true;
        }
    }

}
