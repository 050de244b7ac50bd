namespace xslfo.formattingobjects {
    using xslfo.renderer;

    /// <summary>
    /// <p><em>fo:inline-line-break</em> code to handle a
    /// soft line break</p>
    /// </summary>
    class FOInlineSoftLineBreak : FOInlineLineBreak {
        /// <summary>
        /// Adds no behaviour; only the type distinguishes a soft break from FOInlineLineBreak.
        /// </summary>
        public FOInlineSoftLineBreak(RenderingContext rc) : base(rc) {
            }
    }
}
