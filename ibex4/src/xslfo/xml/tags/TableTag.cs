/*
 * Creates FOTable blocks and attaches each one. When the table's parent is an FOTableAndCaption,
 * the table is handed to that parent through setTable; otherwise the base block handler attaches
 * it.
 */
namespace xslfo.xml.tags
{
    using xslfo.formattingobjects;
    using xslfo.logical;
    using xslfo.utils;

    /// <summary>
    /// <p>This is the SAX handler for starting and ending XSL-FO
    /// XML tags representing block level formatting objects.</p>
    /// </summary>
    internal class TableTag : AbstractBlockTag
    {
        protected override FOBlock makeBlock(XMLContext context)
        {
            return new FOTable(context.rc);
        }
        public override bool attachChildObjectToParent(XMLContext context, FOBlock block)
        {
            ObjectWithAttributes parentWithAttributes = block.getParent();
            if (parentWithAttributes != null)
            {
                if (parentWithAttributes is FOTableAndCaption)
                {
                    FOTableAndCaption table = (FOTableAndCaption) parentWithAttributes;
                    table.setTable((FOTable) block);
                    // Returning true skips the base attachment, so in this case the table is
                    // attached only through its FOTableAndCaption parent.
                    return true;
                }
            }
            return base.attachChildObjectToParent(context, block);
        }
    }
}
