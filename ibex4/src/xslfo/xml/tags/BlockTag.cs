namespace xslfo.xml.tags
{
    using xslfo.formattingobjects;
    using xslfo.logical;
    using xslfo.utils;
    /// <summary>
    /// <p>This is the SAX handler for starting and ending XSL-FO
    /// XML tags representing block level formatting objects.</p>
    /// </summary>
    internal class BlockTag : AbstractBlockTag
    {
        protected override FOBlock makeBlock(XMLContext context)
        {
            return new FOCompositeBlock(context.rc);
        }
        /// <summary>
        /// Lines still buffered in a composite block are flushed before the element closes. Other
        /// FOBlock kinds need nothing here.
        /// </summary>
        protected override void preEnd(XMLContext context, FOBlock block)
        {
            if (block is FOCompositeBlock)
            {
                FOCompositeBlock fb = (FOCompositeBlock) block;
                fb.flushUnformattedLines();
            }
        }
    }
}
