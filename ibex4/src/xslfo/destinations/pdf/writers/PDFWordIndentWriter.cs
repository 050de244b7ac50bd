/*
 * Word-indent writer whose write override has an empty body, so any object routed to it adds
 * nothing to the page.
 */
using System;
using xslfo.abstractrenderer;
using xslfo.datatypes;
using xslfo.formattingobjects;
using xslfo.renderer;
using torbera.destinations.pdf;

namespace xslfo.destinations.pdf.writers
{
    internal class PDFWordIndentWriter : PDFFOWordWriter
    {
        public override void write(torbera.destinations.pdf.PDFPage page, Object obj)
        {
        }
    }
}
