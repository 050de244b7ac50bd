namespace ibex4.formattingobjects.inline {
    using ibex4.bidi;
    using ibex4.constants;
    using ibex4.interfaces;
    using ibex4.logical;
    using ibex4.properties;
    using ibex4.properties.generated;
    using ibex4.renderer;
    using ibex4.utils.helpers;

    /**
 * This class is used for the storage and manipulation of
 * an fo:page-number element in the formatting process, corresponding to
 * XSL formatting object "page-number".
 */
    class FOPageNumber : FOBaseForNumbering {
        /// <summary>
        /// This repeats what the base constructor already does; a page number is always filled in
        /// later.
        /// </summary>
        internal FOPageNumber(RenderingContext rc) : base(rc) {
            setHasDynamicContent(true);
        }

        public override string getDescriptionForErrorMessages() {
            return "page-number";
        }
    }
}
