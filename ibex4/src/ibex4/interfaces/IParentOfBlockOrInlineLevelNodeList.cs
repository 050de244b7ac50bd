using ibex4.formattingobjects;

namespace ibex4.interfaces {
    /* implementing objects:
     * FOPageSequence, FOPageSequenceWrapper, FOFootnote, FOBlock, FOBlockContainer, FOFlow, FOMarginalia, ...
     */
    interface IParentOfBlockOrInlineLevelNodeList {
        /// <summary>
        /// Returns a copy of the child list, so the caller can iterate it while insert_after
        /// changes the real list.
        /// </summary>
        GListBase<BlockOrInlineLevelNode> getCopyOfChildList();
        void insert_after(ibex4.formattingobjects.BlockOrInlineLevelNode existing, ibex4.formattingobjects.BlockOrInlineLevelNode newone);
    }
}
