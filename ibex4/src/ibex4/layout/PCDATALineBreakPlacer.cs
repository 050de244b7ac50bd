/*
 * Handles explicit line breaks in character data. The placer passes Behaviours.linebreak to its
 * base. The behaviour class here reports that such a break ends the line and never asks for space
 * suppression near the right margin. It is dropped by white-space collapse only when the block
 * collapses and the line is still empty or starts with whitespace.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
    class PCDATALineBreakPlacer : AbstractInlinePlacer
    {
        public PCDATALineBreakPlacer() : base(Behaviours.linebreak)
        {
        }
    }

    class PCDATALineBreakPlacerBehaviour : PlacerBehaviour
    {
        public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine, InlineLevelNode word)
        {
            return false;
        }
        public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word)
        {
            if (currentLine == null)
            {
                return false;
            }
            // The line's parent is cast to FOBlock, so this path needs a line that belongs to a
            // block.
            FOBlock block = (FOBlock)currentLine.getParent();
            constants.eWhitespaceCollapse @delegate = block.getWhitespaceCollapse();
            if (constants.eWhitespaceCollapse.collapse != @delegate)
            {
                return false;
            }
            if (currentLine.empty())
            {
                return true;
            }
            // Only the first node decides. A break after a line that opens with whitespace
            // collapses, whatever follows that whitespace.
            InlineLevelNode node = currentLine.first();
            if (node.getIsWhitespace())
            {
                return true;
            }
            return false;
        }
        public override bool getTerminatesLine()
        {
            return true;
        }
    }
}
