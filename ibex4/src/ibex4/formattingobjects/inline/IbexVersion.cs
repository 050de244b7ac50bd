/*
 * Inline object whose text is the build-independent version string rather than a page number. It
 * reuses the page-number machinery, but its update ignores the page entirely.
 */
namespace ibex4.formattingobjects.inline {
    using ibex4.renderer;
    using ibex4.utils.helpers;

    class IbexVersion : FOPageNumber {
        internal IbexVersion(RenderingContext rc) : base(rc) {
            setHasDynamicContent(true);
        }

        public override string getDescriptionForErrorMessages() {
            return "version";
        }

        public override void updateDynamicContent(RenderingContext rc) {
            setTextFromNumber(versioning.XVersion.GetBuildIndependentVersion());
        }
    }
}
