/*
 * Drives layout of one page's regions. layoutBodyRegion picks a multi-column or single-column
 * layout manager for the body, lays out the pending blocks, and then handles footnotes if the
 * region has any. Footnote layout tries four strategies in a fixed order until one reports
 * success. Only on success does it trim the footnotes to those on the page and position them and
 * the separator. layoutStaticRegions lays out every non-empty region except the body, with no XML
 * context or pending blocks.
 */
using System;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.interfaces;
using xslfo.regions;
using xslfo.utils;
using xslfo.constants;
using xslfo.collections;
using torbera;
using torbera.logging;
using xslfo.renderer;
using xslfo.layout.footnotes;

namespace xslfo.layout {

    internal class PageLayoutManager {
        private static GenericList _footnoteLayoutImplementations = new GenericList();
        static PageLayoutManager() {
            _footnoteLayoutImplementations.push_back(new FNL_AlreadyRoomOnPage());
            _footnoteLayoutImplementations.push_back(new FNL_MoveLastBlock());
            _footnoteLayoutImplementations.push_back(new FNL_SplitOneLargeBlock());
            _footnoteLayoutImplementations.push_back(new FNL_SplitLastBlock());
        }

        public void layoutBodyRegion(XMLContext context, LogicalPage page,
                                     GenericList pendingBlocks,
                                     GenericList pendingFootnotes) {

            RenderingContext rc = page.getRC();
            FORegion region = page.getBodyRegion();
            if (region == null) {
                return;
            }

            // The body is skipped only when both it and its footnote region are empty, or when it
            // is empty and has no footnote region. A body with only footnote content is still laid
            // out.
            bool empty = region.isEmpty();
            if (empty) {
                FootnoteRegion fr = region.getFootnoteRegion();
                if (fr != null) {
                    empty = fr.isEmpty();
                }
            }

            if (empty) {
                return;
            }


            ILayoutManager manager = null;
            // A MultiColumnRegion with a single column uses the single-column manager.
            if (region is MultiColumnRegion
              && region.getColumnCount() > 1) {
                manager = new MultiColumnRegionLayoutManager(region, rc);
            } else {
                manager = new SingleColumnRegionLayoutManager(region, rc);
            }
            manager.layout(context, pendingBlocks);
            region.performPostLayoutExpansionAndAlignment();


            if (region.hasFootnotes()) {

                // Footnotes are laid out after the body so that strategies can move or split the
                // blocks the manager has just placed.
                layoutFootnotes(page, region, manager, pendingBlocks, pendingFootnotes);
                //make sure all footnotes are left pending so that they
                //are finished on the next page
                foreach (FOFootnote foot in pendingFootnotes) {
                    foot.setPendingFromPreviousPageFlag(true);
                }
            }
        }

        private void layoutFootnotes(LogicalPage page,
                                     FORegion region,
                                     ILayoutManager manager,
                                     GenericList pendingBlocks,
                                     GenericList pendingFootnotes) {

            FootnoteLayoutContext flc = new FootnoteLayoutContext();
            flc.pendingFootnotes = pendingFootnotes;
            flc.pendingBlocks = pendingBlocks;
            flc.manager = manager;
            flc.region = region;
            flc.rc = page.getRC();
            // The footnotes must be laid out before their total height is read; a height of 0
            // skips all further footnote work.
            region.layoutFootnotes();
            flc.heightOfFootnotes = region.getHeightOfFootnotes();

            if (flc.heightOfFootnotes > 0) {

                IAssembler assembler = flc.rc.getAssembler();
                PageSequence seq = assembler.getCurrentPageSequence();

                if (seq != null) {

                    FOStaticContent footnoteSepCont =
                        seq.getStaticContent(RegionNames.XSL_FOOTNOTE_SEPARATOR);
                    FORegion footnoteSepReg =
                        region.getFootnoteSeparatorRegion();

                    // A separator is laid out only when the page sequence defines
                    // xsl-footnote-separator static content and the region has a separator region;
                    // otherwise heightOfSeparator is not set here.
                    if (footnoteSepCont != null && footnoteSepReg != null) {
                        footnoteSepCont.replayOntoRegion(footnoteSepReg, assembler.getXMLContext());
                        region.layoutSeparator();
                        flc.heightOfSeparator = region.getHeightOfFootnoteSeparator();
                        Logger.getLogger().debug("heightOfSeparator = " + flc.heightOfSeparator);
                    }

                    bool funcSucceeded = false;

                    GenericList implementations = new GenericList();
                    implementations.push_back(new FNL_AlreadyRoomOnPage());
                    implementations.push_back(new FNL_MoveLastBlock());
                    implementations.push_back(new FNL_SplitOneLargeBlock());
                    implementations.push_back(new FNL_SplitLastBlock());

                    // Strategies are tried in order: room already on the page, move the last
                    // block, split one large block, split the last block. The first that returns
                    // true ends the search.
                    foreach (FootnoteLayoutImplementation fli in implementations) {
                        funcSucceeded = fli.layout(flc);
                        if (funcSucceeded) {
                            break;
                        }
                    }

                    // On failure, the limiting and positioning steps are skipped; the caller still
                    // marks every pending footnote as carried over from this page.
                    if (!funcSucceeded) {
                        Logger.getLogger().info("unable to layout footnotes");
                        return;
                    }

                    region.limitFootnotesToWhatIsOnPage();
                    region.positionFootnotes();
                    region.positionFootnoteSeparatorRegion();
                }
            }
        }

        public void layoutStaticRegions(LogicalPage page) {

            FORegion bodyRegion = page.getBodyRegion();
            RenderingContext rc = page.getRC();
            // omitt if this is also the bodyRegion

            GenericList allRegions = page.getUsedRegions();
            foreach (FORegion region in allRegions) {
                if (!region.isEmpty()) {
                    // The body region is compared by reference and skipped, because
                    // layoutBodyRegion handles it.
                    if (bodyRegion == null || !Object.ReferenceEquals(region, bodyRegion)) {
                        ILayoutManager manager = null;
                        // Unlike the body, any MultiColumnRegion gets the multi-column manager
                        // here, whatever its column count.
                        if (region is MultiColumnRegion) {
                            manager = new MultiColumnRegionLayoutManager(region, rc);
                        } else {
                            manager = new SingleColumnRegionLayoutManager(region, rc);
                        }
                        manager.layout(null, null);
                        region.performPostLayoutExpansionAndAlignment();
                    }
                }
            }
        }
    }
}
