/*
 * Builds and finishes pages for the renderer. initialiseNewPage resolves the page number and
 * simple page master for the current page sequence, creates a LogicalPage with its regions and
 * makes it current in the RenderingContext. layoutStaticContent lays out static regions, and
 * saveCurrentPage writes the page and records its logical number. getDoWeNeedToInsertBlankPage
 * combines that number with force-page-count and the next sequence's initial page number. Every
 * method works through _rc, so initialise or setRenderingContext must come first.
 */
using System;
using ibex4.collections;
using ibex4.config;
using ibex4.constants;
using ibex4.creation;
using ibex4.destinations.pdf;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.intermediateformat;
using ibex4.layout;
using ibex4.logical;
using ibex4.regions;
using ibex4.utils.helpers;
using ibex4.versioning;

namespace ibex4.renderer {
    internal class Assembler {
        /// <summary>
        /// Passed to page master selection. _forcingLastPage is true only while a blank page is
        /// being forced.
        /// </summary>
        private bool _forcingBlankPage;
        private bool _forcingLastPage;
        /// <summary>
        /// Logical number of the last page passed to saveCurrentPage, read when deciding whether a
        /// blank page is needed.
        /// </summary>
        private int _numberOfLastCompletedPage;

        /// <summary>
        /// Number the next created page will get. It is post-incremented, so after building page 5,
        /// getCurrentPageNumber returns 6.
        /// </summary>
        private int _logical_page_number = 1;
        private int _physicalPageNumber = 1;
        private string _currentRegionName;

        private RenderingContext _rc;
        public void initialise(RenderingContext rc) {
            _rc = rc;
        }

        public void initialiseNewPage() {
            this._currentRegionName = null;
            FODocument_Implementation document = (FODocument_Implementation) _rc.getDocument();
            AbstractPageMaster abstractPageMaster = null;

            abstractPageMaster = this._rc.getCurrentPageSequence().getPageMaster();

            FOPageSequence ps = this._rc.getCurrentPageSequence();
            // A sequence's initial-page-number is applied once; later pages in the same sequence
            // just keep counting.
            if (!ps.hasInitialPageNumberBeenAssigned()) {
                var initialPageNumber = ps.get(Ids.INITIAL_PAGE_NUMBER).getString(ps);
                // In this branch any value not starting with "auto" replaces the counter, and auto
                // values leave it as it is. Convert.ToInt32 throws on non-numeric text.
                if (ps.getPageSequenceCountWithinDocument() > 0) {
                    if (!initialPageNumber.StartsWith("auto")) {
                        this._logical_page_number = Convert.ToInt32(initialPageNumber, ByteHelper.NZFormat);
                    }
                    ps.setInitialPageNumberAssigned(true);
                } else if (!ps.hasInitialPageNumberBeenAssigned()) {
                    if (initialPageNumber != null && !initialPageNumber.Equals("auto")) {
                        if (initialPageNumber.Equals("auto-odd")) {
                            if (this._logical_page_number % 2 == 0) {
                                this._logical_page_number++;
                            }
                        } else if (initialPageNumber.Equals("auto-even")) {
                            if (this._logical_page_number % 2 != 0) {
                                this._logical_page_number++;
                            }
                        } else {
                            this._logical_page_number = Convert.ToInt32(initialPageNumber, ByteHelper.NZFormat);
                        }
                    }
                    ps.setInitialPageNumberAssigned(true);
                }
            }

            // The chosen master depends on the page number and both forcing flags.
            string simplePageMasterName = abstractPageMaster.getCurrentSimplePageMasterName(this._logical_page_number,
                this._forcingBlankPage, this._forcingLastPage);

            FODocument_Implementation catalog = (FODocument_Implementation) _rc.getDocument();
            StringToPageMasterMap pageMasters = this._rc.getLayoutMasterSet().getPageMasters();

            // A null name, a name missing from the layout master set and a complex master each end
            // in an IbexException carrying the master's XML location.
            if (simplePageMasterName == null) {
                throw new IbexException(abstractPageMaster.getXMLLocation() +
                                          " a page-sequence uses " + Ids.names[181] + " '" +
                                          simplePageMasterName + "' which was not found");
            }

            var fo_page_master = pageMasters[simplePageMasterName];

            if (fo_page_master == null) {
                throw new IbexException(abstractPageMaster.getXMLLocation() +
                                          " a page-sequence uses " + Ids.names[181] + " '" +
                                          simplePageMasterName + "' which was not found");
            }
            if (!(fo_page_master is FOSimplePageMaster)) {
                throw new IbexException(abstractPageMaster.getXMLLocation() +
                                          " the master-reference '" + simplePageMasterName +
                                          "' should refer to a simple page master but refers to a complex one");
            }
            // The simple page master is set on the context before the LogicalPage is built.
            _rc.setCurrentSimplePageMaster((FOSimplePageMaster) fo_page_master);
            FOSimplePageMaster simple_fo_page_master = (FOSimplePageMaster) fo_page_master;

            // The page takes the counters before they are advanced below.
            LogicalPage logicalPage = new LogicalPage(this._rc, this._logical_page_number, this._physicalPageNumber);
            _rc.setCurrentPage(logicalPage);

            if (UserAgentDefaults.SecurityEnableDigitalSigning) {
                logicalPage.enableDigitalSignature();
            }

            if (ps != null) {
                ps.incPageCountInSequence();
                var page_number_format = ps.get(Ids.FORMAT).getString(ps);
                // The number format is recorded under the sequence's object number for every page
                // created.
                this._rc.recordNumberFormatForPageSequence(ps.getObjectNumber(), page_number_format);
                ps.setCreatingPageMaster(abstractPageMaster).setParent(logicalPage);
            }

            logicalPage.appendAttributesFrom(simple_fo_page_master).setParent(document);

            // Order matters here: viewport and reference areas, then static and body regions, then
            // content rectangles and traits computed from those regions, then the offset.
            logicalPage.setupViewportReferenceAreas(ps, simple_fo_page_master).createStaticRegions(this._rc,
                simple_fo_page_master).createBodyRegions(this._rc, simple_fo_page_master).calculateRegionContentRectangles()
                .calculateRegionTraits().initialiseOffset();
            // The counters advance only after the page is fully set up. A throw above leaves both
            // unchanged.
            document.incrementCreatedPageCount();
            this._logical_page_number++;
            this._physicalPageNumber++;
        }

        /// <summary>
        /// Adds a rotated block of text to the first body region's first span and normal-flow
        /// reference area. It returns silently when the page, context, catalog, document or any of
        /// those areas is missing.
        /// </summary>
        private void nagPage(RenderingContext rc, LogicalPage logical_page) {
            if (
                logical_page == null ||
                this._rc == null ||
                this._rc.getCatalog() == null ||
                this._rc.getDocument() == null
                )
                return;
            FORegion FORegion = logical_page.getBodyRegionFirst();
            if (FORegion == null) {
                return;
            }
            AreaStack area_stack = new AreaStack(logical_page.getPageViewportArea(), logical_page.getPageReferenceArea(),
                FORegion);
            MainReferenceArea FOR_RefArea = FORegion.getMainReferenceArea();
            if (FOR_RefArea == null) {
                return;
            }
            SpanReferenceArea FOR_RefArea_SRA = FOR_RefArea.getSRA_first();
            if (FOR_RefArea_SRA == null) {
                return;
            }
            NormalFlowReferenceArea FOR_RefArea_SRA_NFRA = FOR_RefArea_SRA.getNFRA_first();
            if (FOR_RefArea_SRA_NFRA == null) {
                return;
            }
            // Numeric property ids are set directly on the container and block.
            FOBlockContainer blockContainer = new FOBlockContainer(rc);
            blockContainer.setProperty(66, "10pt");
            blockContainer.setProperty(125, "blue");
            blockContainer.setProperty(110, "center");
            blockContainer.setProperty(105, "14pt");
            blockContainer.setProperty(82, "1cm");
            blockContainer.setProperty(83, "1cm");
            blockContainer.setProperty((short) 140, "90");
            FOR_RefArea_SRA_NFRA.push_back(blockContainer);


            FOBlock block = new FOBlock(this._rc);
            blockContainer.push_back(block);
            block.setParent(blockContainer);

            // Each word becomes its own PCDATA followed by a word-break space, including after the
            // last word, so line breaking can split between words.
            string[] words =
                StringHelper.Split("created with an evaluation copy of Ibex PDF Creator from http://www.vendor.example/ibex.html",
                    new char[] {' '});

            FOInline FOInline1 = new FOInline(rc);
            block.push_back(FOInline1);
            FOInline1.setParent(block);

            block.setPermitInvalidHierarchy(true);
            block.setProperty(66, "30pt");
            block.setProperty(125, "blue");
            block.setProperty(110, "center");
            block.setProperty(105, "1.0em");
            block.setProperty(82, "1cm");
            block.setProperty(83, "1cm");
            block.setProperty(64, "times");
            block.calcTraits();

            for (var i = 0; i < words.Length; i++) {
                PCDATA pcdata = new PCDATA(rc);
                pcdata.append(words[i], rc.getBidiTypeResolver());
                block.push_back(pcdata);
                pcdata.calcTraits();

                pcdata = new PCDATA_WordBreak(rc);
                pcdata.appendCharacter(' ', rc.getBidiTypeResolver());
                block.push_back(pcdata);
                pcdata.calcTraits();
            }

            blockContainer.allocation_block_progression_dimension = 720000;
            blockContainer.allocation_inline_progression_dimension = 14400;
            blockContainer.transform_basis = transformation_basis.page_viewport_area;
            blockContainer.allocation_offset_left_edge = 0;
            blockContainer.allocation_offset_top_edge = 0;
            // With a 90-degree rotation the content dimensions are the allocation dimensions
            // swapped, and content_origin_offset_y is set to the block dimension. getMatrixFromTo
            // uses that origin offset as the translation for rotated areas.
            blockContainer.content_rotation_ccw_degrees = 90;
            blockContainer.content_block_progression_dimension =
                blockContainer.allocation_inline_progression_dimension;
            blockContainer.content_inline_progression_dimension =
                blockContainer.allocation_block_progression_dimension;
            blockContainer.content_origin_offset_x = 0;
            blockContainer.content_origin_offset_y = blockContainer.allocation_block_progression_dimension;

            block.z_index = int.MaxValue;
            block.allocation_inline_progression_dimension =
                blockContainer.content_inline_progression_dimension;
            block.content_inline_progression_dimension = blockContainer.content_inline_progression_dimension;
            block.allocation_offset_top_edge = 0;
            block.allocation_offset_left_edge = 0;
            block.content_offset_top_edge = 0;
            block.content_offset_left_edge = 0;

            // The stack mirrors the real nesting from page viewport to container, so matrix walks
            // during positioning see every enclosing offset.
            area_stack.push(FOR_RefArea).push(FOR_RefArea_SRA).push(FOR_RefArea_SRA_NFRA).push(blockContainer);
            block.position_child_blocks(rc, area_stack, int.MaxValue, false, new Spacing(false), 1);
        }

        public void setRenderingContext(RenderingContext rc) {
            this._rc = rc;
        }

        /// <summary>
        /// Returns without work when there is no context or current page. The extra block is added
        /// only when XVersion.GetEvaluation() is true.
        /// </summary>
        public Assembler layoutStaticContent() {
            if (this._rc == null) {
                return this;
            }

            var logicalPage = this._rc.getLogicalPage();
            if (logicalPage == null) {
                return this;
            }
            PageLayoutManager PageLayoutManager = new PageLayoutManager();
            PageLayoutManager.layoutStaticRegions(this._rc.getLogicalPage());
            if (XVersion.GetEvaluation()) {
                var rc = this.getRC();
                nagPage(rc, this._rc.getLogicalPage());
            }

            return this;
        }

        /// <summary>
        /// The page number is recorded even when rendering is skipped, so blank-page parity still
        /// counts that page. Needs a current logical page.
        /// </summary>
        public Assembler saveCurrentPage(bool skip_rendering) {
            RenderingContext rc = this.getRC();
            LogicalPage currentPage = rc.getLogicalPage();
            if (!skip_rendering) {
                rc.writePage(currentPage);
            }
            this._numberOfLastCompletedPage = currentPage.getPageNumberLogical();
            return this;
        }

        public RenderingContext getRC() {
            return this._rc;
        }

        /// <summary>
        /// The last-page flag is cleared whenever forcing is off: (false, true) stores (false,
        /// false).
        /// </summary>
        public Assembler setForcingBlankPage(bool forcing, bool is_last_page) {
            this._forcingBlankPage = forcing;
            this._forcingLastPage = (!forcing) ? false : is_last_page;
            return this;
        }

        /// <summary>
        /// Stage one applies force-page-count. end-on-even and end-on-odd look at the parity of the
        /// last completed page, while even and odd look at the page count in the sequence. Stage
        /// two runs unless the value is "no-force" or the next sequence has no initial page number.
        /// </summary>
        public bool getDoWeNeedToInsertBlankPage(IntermediateFormatHeader psheader) {
            string data =
                this._rc.getIntermediateFormat().getNextPageSequenceInitialPageNumber(psheader);

            int smallestPageNumberPrinted = this._numberOfLastCompletedPage;
            bool previousPageWasOdd = smallestPageNumberPrinted%2 == 1;

            smallestPageNumberPrinted = this._numberOfLastCompletedPage;
            previousPageWasOdd = this.odd(smallestPageNumberPrinted);
            bool insert_blank_page = false;
            FOPageSequence ps = this._rc.getCurrentPageSequence();
            var force_page_count = ps.get(Ids.FORCE_PAGE_COUNT).getString(ps);
            if ("end-on-even".Equals(force_page_count)) {
                if (previousPageWasOdd) {
                    insert_blank_page = true;
                }
            } else if ("end-on-odd".Equals(force_page_count)) {
                if (!previousPageWasOdd) {
                    insert_blank_page = true;
                }
            } else if ("even".Equals(force_page_count)) {
                if (ps != null) {
                    var pageCountInSequence = ps.getPageCountInSequence();
                    if (this.odd(pageCountInSequence)) {
                        insert_blank_page = true;
                    }
                }
            } else if (("odd".Equals(force_page_count)) &&
                         (ps != null)) {
                var pageCountInSequence = ps.getPageCountInSequence();
                if (!this.odd(pageCountInSequence)) {
                    insert_blank_page = true;
                }
            }

            if ((!"no-force".Equals(force_page_count)) && (data != null)) {
                // A numeric start asks for a blank page when it has the same parity as the last
                // page. If the last page was 7 and the next sequence starts at 9, a blank page
                // fills the gap. Non-numeric text leaves stage one's answer, and exceptions are
                // swallowed.
                if (!data.StartsWith("auto")) {
                    try {
                        if (IntHelper.isInt(data)) {
                            int next_start = IntHelper.intFromString(data);
                            if (odd(next_start)) {
                                if (previousPageWasOdd && !insert_blank_page) {
                                    insert_blank_page = true;
                                }
                            } else if (!previousPageWasOdd && !insert_blank_page) {
                                insert_blank_page = true;
                            }
                        }
                    } catch (Exception) {
                    }
                    return insert_blank_page;
                }

                // "auto-odd" inserts after an odd last page, and "auto-even" after an even one.
                // Any other "auto" value keeps stage one's answer.
                if ("auto-odd".Equals(data)) {
                    if (previousPageWasOdd) {
                        insert_blank_page = true;
                    }
                } else if ("auto-even".Equals(data)) {
                    if (!previousPageWasOdd) {
                        insert_blank_page = true;
                    }
                }
            }
            return insert_blank_page;
        }

        /// <summary>
        /// C# remainders keep the sign, so a negative odd value gives -1 here and counts as not
        /// odd.
        /// </summary>
        private bool odd(int value) {
            return value%2 == 1;
        }

        public void setCurrentPageSequence(FOPageSequence ps) {
            this._rc.setCurrentPageSequence(ps);
        }

        public Assembler setCurrentRegionName(string regionName) {
            this._currentRegionName = regionName;
            return this;
        }

        public Assembler setCurrentFlowRouting(FlowRouting fr) {
            this._rc.setCurrentFlowRouting(fr);
            return this;
        }

        public int getCurrentPageNumber() {
            return this._logical_page_number;
        }

        public FOPageSequence getCurrentPageSequence() {
            return this._rc.getCurrentPageSequence();
        }

        public void advancePageSequence() {
            AbstractPageMaster abstractPageMaster = null;
            abstractPageMaster = this._rc.getCurrentPageSequence().getPageMaster();
            abstractPageMaster.advancePageSequence();
        }

        public FlowRouting getCurrentFlowRouting() {
            return this._rc.getCurrentFlowRouting();
        }

        /// <summary>
        /// The context's current page is cleared before the page disposes of itself. There must be
        /// a current logical page.
        /// </summary>
        public void disposeOfCurrentPage() {
            LogicalPage lp = this._rc.getLogicalPage();
            this._rc.setCurrentPage(null);
            lp.disposeOfCurrentPage();
        }

        public bool getForcingBlankPage() {
            return this._forcingBlankPage;
        }
    }
}
