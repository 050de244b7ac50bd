/*
 * Tag handlers for the three kinds of table section. Each one creates its FO block and looks for
 * the nearest FOTable going back up the loader's stack, then attaches the block as the body,
 * header or footer; if no table encloses it, a TORBERAException is thrown. The shared preEnd
 * closes a row left open on the context: when the top object is an FOTableRow, its parent body
 * recalculates row spans and the row is popped.
 */
namespace xslfo.xml.tags
{
    using xslfo.formattingobjects;
    using xslfo.logical;
    using xslfo.utils;
    using torbera.exceptions;

    /// <summary> abstract base class for tags which hold table content</summary>
    internal abstract class TableContentTag : AbstractBlockTag
    {
        protected override void preEnd(XMLContext context, FOBlock block)
        {
            ObjectWithAttributes o = context.peek();
            if (o is FOTableRow)
            {
                ((FOTableBody)((FOTableRow)o).getParent()).updateRowspansAfterReadingAllCellsInRow();
                // The row is popped before the section itself ends, so a row left open does not
                // stay on top of the context afterwards.
                context.pop();
            }
        }
    }
    internal class TableBodyTag : TableContentTag
    {
        protected override FOBlock makeBlock(XMLContext context)
        {
            return new FOTableBody(context.rc);
        }
        public override bool attachChildObjectToParent(XMLContext context, FOBlock block)
        {
            FOTable table = (FOTable) context.saxloaderimpl.getGoingBackUpStack(typeof (FOTable));
            if (table == null)
            {
                throw new TORBERAException(block.getXMLLocation() + " Found a fo:table-body not contained in a fo:table");
            }
            // Bodies are passed to addBody, while the header and footer below use setters.
            // Returning true reports the block as attached.
            table.addBody((FOTableBody) block);
            return true;
        }
    }
    internal class TableHeaderTag : TableContentTag
    {
        protected override FOBlock makeBlock(XMLContext context)
        {
            return new FOTableHeader(context.rc);
        }
        public override bool attachChildObjectToParent(XMLContext context, FOBlock block)
        {
            FOTable table = (FOTable) context.saxloaderimpl.getGoingBackUpStack(typeof (FOTable));
            if (table == null)
            {
                throw new TORBERAException(block.getXMLLocation() + " Found a fo:table-header not contained in a fo:table");
            }
            table.setHeader((FOTableHeader) block);
            return true;
        }
    }
    internal class TableFooterTag : TableContentTag
    {
        protected override FOBlock makeBlock(XMLContext context)
        {
            return new FOTableFooter(context.rc);
        }
        public override bool attachChildObjectToParent(XMLContext context, FOBlock block)
        {
            FOTable table = (FOTable) context.saxloaderimpl.getGoingBackUpStack(typeof (FOTable));
            if (table == null)
            {
                throw new TORBERAException(block.getXMLLocation() + " Found a fo:table-footer not contained in a fo:table");
            }
            table.setFooter((FOTableFooter) block);
            return true;
        }
    }
}
