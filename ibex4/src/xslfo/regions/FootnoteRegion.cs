namespace xslfo.regions
{
    using xslfo.constants;
    using xslfo.collections;
    using xslfo.logical;
    using xslfo.formattingobjects;
    using xslfo.renderer;

    /// <summary>
    /// Holds the footnote bodies placed on a page.
    /// </summary>
    internal class FootnoteRegion:FORegion
    {
        
        /// <summary>
        /// Creates a footnote region with a given name
        /// </summary>
        public FootnoteRegion(RenderingContext rc, LogicalPage page, string name, eRegionType type)
            : base(rc, page, name, type)
        {
        }

        public override void removeFootnote(FOFootnote fn)
        {
            this.remove(fn);
        }

        public void add(FOFootnote fn)
        {
            addBlockNoDuplicates(fn);
        }

        /**
     * does not delete not-yet-moved foootnotes, i.e.,
     * footnotes wched span over more than one page - these need to remain here until they are
     * completed or the block layout manager signals, that they are finished...
     * @param footnoteIdsOnPage ids of footnote references on current page
     */
        public void retainOnlyFootnotesForTheseAnchorIds(GenericList footnoteIdsOnPage)
        {
            GenericList
            footnotes = getTopLevelBlocks();

            if (footnoteIdsOnPage != null) footnoteIdsOnPage.size();
            if (footnotes != null && footnotes.size() > 0)
            {
                // i advances only when an item is kept. After RemoveAt the next item moves into
                // slot i, so advancing there would skip it.
                for (int i = 0; i < footnotes.size(); )
                {
                    ObjectWithAttributes o = (ObjectWithAttributes)footnotes.getAt(i);
                    if (o is FOFootnote)
                    {
                        FOFootnote fn = (FOFootnote)o;
                        // A footnote carried over from the previous page is kept even if its
                        // anchor is not on this page. Any other footnote is kept only if its
                        // number is among footnoteIdsOnPage. Blocks that are not footnotes are
                        // always kept.
                        if (fn.getPendingFromPreviousPage() == true
                        || (footnoteIdsOnPage != null && footnoteIdsOnPage.Contains(fn.getFootnoteNumber())))
                            i++;
                        else
                            footnotes.RemoveAt(i);
                    }
                    else
                        i++;
                }
            }
        }
    }

}
