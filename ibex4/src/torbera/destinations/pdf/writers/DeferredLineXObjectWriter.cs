namespace torbera.destinations.pdf.writers
{
    using xslfo.formattingobjects;
    using xslfo.logical;
    using torbera.logical;
    using xslfo.renderer;
    using torbera.destinations.pdf;
    using torbera.destinations.pdf.primitives;
    using xslfo.collections;
    using xslfo.interfaces;
    using xslfo.stackers;
    using xslfo.utils;
    using torbera.constants;

    /// <summary>
    /// Lays out a line whose content was only known after the page was formatted, and writes it as
    /// a form XObject under the object number reserved for it.
    /// </summary>
    internal class DeferredLineXObjectWriter
    {
        public void write( RenderingContext rc, int highestLogicalPageNumber, PDFDeferredLine xo)
        {
            // A null deferred line or a deferred line with no FOLine writes nothing and leaves the
            // current page unchanged.
            if(xo == null)
            {
                return;
            }

            FOLine deferredLine = xo.getLine();
            if(deferredLine == null)
            {
                return;
            }

            int logicalPageNumber = xo.getLogicalPageNumber();

            // the deferred line must be wrapped in an FOBlock and line set to lay out correctly
            LogicalPage tmpPage = new LogicalPage( rc, logicalPageNumber, xo.getPhysicalPageNumber());
            // The current page is replaced before layout, so words that resolve against the
            // current page see this temporary page.
            rc.setCurrentPage( tmpPage);

            // Layout must run before writePhysical, because writing relies on the word positions
            // the stackers set.
            FOBlock block = layout( rc, tmpPage, highestLogicalPageNumber, xo, deferredLine);
            writePhysical( rc, tmpPage, logicalPageNumber, block, deferredLine, xo);
        

        }

        // layout
        //      -> FOCompositeBlock
        //          ->LineSet
        //              ->FOLine

        private FOBlock layout( RenderingContext rc, LogicalPage page, int highestLogicalPageNumber, PDFDeferredLine xo, FOLine deferredLine)
        {
            int savedWidthMps = xo.getSavedWidthMps();
            GenericList words = deferredLine.getWords();
            // We use an alignment spacer in leaders and tabs to force some rendering, but eventually we remove it.
            if (words != null && words.Count > 0 && words[0] is FOWordAlignmentSpacer)
            {
                words.RemoveAt(0);
            }

            //
            // Dynamic content has to be resolved at this point...
            //
            GenericList orgWords = deferredLine.getWords();

            // Dynamic words and page numbers are resolved before widths are measured, so each
            // width matches the final text.
            foreach(FOWord word in orgWords)
            {
                if (word is IUpdateWhenDeferredLineWritten)
                {
                    IUpdateWhenDeferredLineWritten updateMe = (IUpdateWhenDeferredLineWritten) word;
                    updateMe.setHasDynamicContent( true);
                    updateMe.updateDynamicContent( rc);
                }
                else if (word is FOWordPageNumber)
                {
                    FOWordPageNumber number = word as FOWordPageNumber;
                    number.resolve( xo.getLogicalPageNumber());
                }
                // Every word is measured, including ordinary ones, so the recalculated line width
                // below is up to date.
                word.calculateWidth( rc, null);
            }

            deferredLine. area_inlineProgressionDimension = deferredLine.recalculateWidth();

            // Alignment uses the width saved when the line was first laid out, not the width just
            // recalculated.
            deferredLine.align( rc, savedWidthMps);

            ObjectWithAttributes containingBlock = deferredLine.getParent();

            // If the line sits in a LineSet, the containing block is the LineSet's parent.
            if (containingBlock is LineSet) containingBlock = containingBlock.getParent();

            FOBlock parentingBlock = (FOBlock) containingBlock;

            LineSet lineSet = new LineSet( rc, parentingBlock);
            
            ObjectWithAttributes deferredLineParent = deferredLine.getParent();

            lineSet.addFormattedLine( deferredLine);

            FOBlock block = new FOCompositeBlock( rc, lineSet);
            // The composite block takes the line's original parent, read before addFormattedLine,
            // which may re-parent the line.
            block.setParent( deferredLineParent);
            // The original x offset is kept as the deferment adjustment, and the line is moved to
            // x 0, so positions are relative to the XObject.
            deferredLine.setDeferrmentAdjustment( deferredLine.area_content_x);
            deferredLine.area_content_x = 0;

            // the line stacker controls the positions of the child FOWords
            LineStacker stacker = LineStackerFactory.make( rc, lineSet, deferredLine.traits_orientation);
            // Words are positioned twice. The first pass runs with the area origin unchanged and
            // the recalculated width; the second runs from origin 0 and, for vertical lines, with
            // the saved width.
            stacker.positionWords( deferredLine);
            deferredLine.area_y = 0;
            deferredLine.area_x = 0;
            if ( OrientationHelper.isHorizontal( deferredLine) == false)
            {
                deferredLine.area_inlineProgressionDimension = savedWidthMps;
            }
            stacker.positionWords( deferredLine);
            return block;
        }

        // =======================writer interface=======================

        public void writePhysical( RenderingContext rc, LogicalPage page, int logicalPageNumber, FOBlock block, FOLine deferredLine, PDFDeferredLine xo)
        {
            // The XObject carries the logical page number and the object number reserved for the
            // deferred line.
            PDFDeferredLineXObject xobject = new PDFDeferredLineXObject( xo.getLogicalPageNumber(), xo.getObjectNumber(), deferredLine);
            PDFPage tmpPage = new PDFPage( page, rc);

            // This next bit of code is designed to make sure that the
            // reserved PDF object number is given to the resulting
            // page object.
            Catalog catalog = rc.getCatalog();
            // The page object takes the number the catalog reserved for this logical page, so
            // earlier references to it still resolve.
            int physicalPageNumber = catalog.getPDFObjectNumberForLogicalPage( logicalPageNumber);
            tmpPage.setNumber( physicalPageNumber);

            // Write the block onto this page
            block.write( tmpPage);

            // Now write the XObject's stream from the page's complete
            // stream buffer (including the fonts required by the entire
            // page despite the fact that this deferred line uses some of
            // those fonts).
            xobject.initContent();
            // Fonts the page needs but has not yet written are collected here, then written by
            // writeUnwrittenFontsToObjectList.
            UsedFontCollection fontsUsedByPage = new UsedFontCollection();

            ResourcesDictionary dict = tmpPage.getResourcesDictionary();
            ProcSet procset = dict.getProcSet();

            tmpPage.populateResourcesDictionary( rc, procset, fontsUsedByPage);
            PDFDocumentBase document = rc.getDocument();
            eDocumentColorSpace dColorSpace = document.getDocumentColorSpace();
            // The page content is written into the XObject's stream instead of a page stream.
            tmpPage.writePageContentOntoStream( rc, xobject, procset, dColorSpace, true);
            tmpPage.writeUnwrittenFontsToObjectList( rc, fontsUsedByPage);

            // Copy the content of the resource dictionary onto this
            // new xobject rather than preserving the dictionary in its own PDF object.
            if( !procset.isEmpty()) dict.addEntry( Names.PROCSET, procset);
            if( !dict.isEmpty()) xobject.addEntry( Names.RESOURCES, dict);

            // The XObject is queued with the catalog's unwritten objects; it is not written here.
            catalog.getUnwrittenObjects().Add( new RenderedObject(rc, xobject));
        }
    }
}
