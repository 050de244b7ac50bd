using xslfo.collections;
using xslfo.utils;
using torbera.logging;

namespace xslfo.xml.tags
{
    /// <summary>
    /// A Tag is an abstract representation of a FO tag, which determines what happens start, during 
    /// and when ending - You can think of a tag class as an IDE does, when it shows you a tree of all
    /// the tags in the file.
    /// </summary>
    abstract class Tag
    {
        private const short PAGE_MASTER = 183;

        /// <summary>
        /// Called by the parser when it encounters the opening tag of an element and has collected the attributes
        /// </summary>
        /// <param name="context">The context in which the tag is being started</param>
        /// <param name="attrs">The attributes collected</param>
        public abstract void start(XMLContext context, GenericMap attrs);

        /// <summary>
        /// Called by the parser when it encounters the closing tag for an element
        /// </summary>
        /// <param name="context">The context in which the tag is being ended</param>
        public virtual void end(XMLContext context)
        {
            context.pop();
        }

        /// <summary>
        /// if the last fo:page-sequence has not been output to the document, make it be output.
        /// 
        /// This method is called after we have started an fo:flow (on the page-sequence), as a result later 
        /// this page sequence post-processing can occur - circumstances when it can occur include: starting a new page-sequence, 
        /// and ending a document.
        ///
        /// We also need to ensure 'static-content' is output, which will be happen whether or not there is an fo:flow
        /// </summary>
        protected void endPreviousPageSequence(XMLContext context, GenericMap attrsOfNextPageSequence)
        {
            // Only a page sequence on top of the context stack is closed; anything else on top
            // means no sequence is open and the call does nothing.
            xslfo.logical.ObjectWithAttributes withAttributes = context.peek();
            if (withAttributes is xslfo.logical.PageSequence)
            {
                xslfo.logical.PageSequence ps = (xslfo.logical.PageSequence)withAttributes;
                if (ps.getFlowElementCount() != 1)
                {
                    Logger.getLogger().warning("found a fo:page-sequence which does not contain an fo:flow, the XSL-FO standard requires a flow.");
                }
                // Static content still has to reach a page when the sequence produced no flow
                // output, otherwise headers and footers of that sequence would be lost.
                if (ps.hasStaticContent() && !ps.getAnyFlowsOutput())
                {
                    context.document.outputStaticsOnPageWithNoFlows(context);
                }
                xslfo.properties.Property masterRefProperty = ps.get(PAGE_MASTER);
                string initialPageNumberSetting = null;
                if (attrsOfNextPageSequence != null)
                {
                    initialPageNumberSetting = attrsOfNextPageSequence.getString("initial-page-number");
                }
                // A null attribute map means no page sequence follows, so the initial page number
                // of the next sequence is passed as "auto".
                if (attrsOfNextPageSequence == null)
                {
                    initialPageNumberSetting = "auto";
                }
                // The sequence is handed to the assembler before it is popped, because the master
                // reference is read from it here.
                context.assembler.endOfPageSequence(context, masterRefProperty.getString(ps), initialPageNumberSetting);
                context.saxloaderimpl.setCurrentPageSequenceInAssember(null);
                // This pop removes the page sequence itself, so the element below becomes the top
                // of the stack.
                context.pop();
            }
        }
    }
}
