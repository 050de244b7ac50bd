using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.masters {
    /// <summary>
    /// Represents the template for a region in a page master.
    /// </summary>
    internal class RegionTemplateInPageMaster : ObjectWithAttributes {
        /// <summary>
        /// Create a template for a region in a page master.
        /// </summary>
        /// <param name="rc">The rendering context.</param>
        /// <since>2015-05-16</since>
        public RegionTemplateInPageMaster(RenderingContext rc) : base(rc) { }

        /// <summary>
        /// Set the region extension start template.
        /// </summary>
        /// <param name="extension">The page master extension.</param>
        /// <since>2015-05-16</since>
        public void setExtensionRegionStartTemplate(RegionTemplateInPageMaster extension) {
            // Either extension template may stay null; the getters return whatever was last set.
            _extension_region_start = extension;
        }

        /// <summary>
        /// Set the region extension end template.
        /// </summary>
        /// <param name="extension">The page master extension.</param>
        /// <since>2015-05-16</since>
        public void setExtensionRegionEndTemplate(RegionTemplateInPageMaster extension) {
            // Passing null clears the end extension template.
            _extension_region_end = extension;
        }

        /// <summary>
        /// Retrieve the region extension start template.
        /// </summary>
        /// <returns>The template for the region extension start.</returns>
        /// <since>2015-05-16</since>
        public RegionTemplateInPageMaster getExtensionRegionTemplateStart() {
            // Null when no start extension template has been set.
            return _extension_region_start;
        }

        /// <summary>
        /// Retrieve the region extension end template.
        /// </summary>
        /// <returns>The template for the region extension end.</returns>
        /// <since>2015-05-16</since>
        public RegionTemplateInPageMaster getExtensionRegionTemplateEnd() {
            // Null when no end extension template has been set.
            return _extension_region_end;
        }

        /// <summary>
        /// Optional template for region extension start.
        /// </summary>
        private RegionTemplateInPageMaster _extension_region_start;

        /// <summary>
        /// Optional template for region extension end.
        /// </summary>
        private RegionTemplateInPageMaster _extension_region_end;
    }
}
