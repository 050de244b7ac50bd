namespace ibex4.fonts {
    using ibex4.constants;
    using ibex4.properties.generated;
    using ibex4.renderer;

    /**
 * <p>Holds the parts of a parsed font attribute.
 */
    class FontParserResult {
        /// <summary>
        /// Each field keeps the raw attribute text, for example "12pt" or "bold", and is not yet
        /// resolved to a number.
        /// </summary>
        public string size;
        public string family;
        public string style;
        public string weight;
        public string variant;
        public string lineHeight;
    }
}
