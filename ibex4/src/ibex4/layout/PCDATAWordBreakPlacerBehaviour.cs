/*
 * Decides how word-break nodes behave on a line. It asks for space suppression when the line's
 * last node ends beyond this node's inline size. It drops the node under white-space collapse when
 * the line is empty or its last real content is whitespace. From the block's treatment and the
 * node's own setting, it decides whether the break may start a new line.
 */
using System;

using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
    class PCDATAWordBreakPlacerBehaviour : PlacerBehaviour
    {
        /// <summary>
        /// Property index used to read the node's white-space-treatment setting.
        /// </summary>
        private const short PROPERTY_WHITE_SPACE_TREATMENT = 117;

        public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine, InlineLevelNode word)
        {
            if (currentLine == null || currentLine.empty())
            {
                return false;
            }
            InlineLevelNode lastWord = currentLine.last();
            // Compares the last node's inline_raw_space_end with this node's allocation inline
            // size. For example, 500 against 300 returns true, while 300 against 300 returns
            // false.
            if (lastWord != null && lastWord.inline_raw_space_end > word.allocation_inline_progression_dimension)
            {
                // if the last word on the line is withing the right page margin, then suppress spaces
                return true;
            }
            return false;
        }

        public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word)
        {
            if (currentLine == null)
            {
                return false;
            }
            // Bidi control codes are never collapsed, even right after whitespace.
            if (word is PCDATA_BidiControlCode)
            {
                return false;
            }
            FOBlock block = (FOBlock)currentLine.getParent();
            constants.eWhitespaceCollapse delegateCollapse = block.getWhitespaceCollapse();
            if (constants.eWhitespaceCollapse.collapse != delegateCollapse)
            {
                return false;
            }
            // At the start of a line, a collapsible break is dropped unless the block preserves
            // white space.
            if (currentLine.empty())
            {
                if (block.getWhitespaceTreatment() == constants.eWhitespaceTreatment.preserve)
                {
                    return false;
                }
                return true;
            }

            // see if the last word (skipping inline start/end markers), is whitespace
            InlineLevelNode node = null;
            // Walks back from the end and skips inline start and end markers. The first other node
            // decides: whitespace collapses this break, and anything else keeps it. A line of only
            // markers reaches the final return and keeps it.
            for (int n = currentLine.size() - 1; n >= 0; n--)
            {
                node = (InlineLevelNode)currentLine.getAt(n);
                if (node is InlineStartMarker || node is InlineEndMarker)
                {
                    continue;
                }
                if (node.getIsWhitespace())
                {
                    return true;
                }
                return false;

            }
            return false;
        }

        /// <summary>
        /// Unlike the fo:character rule, auto blocks here for any word-break node, not just a lone
        /// space. Suppress also blocks, retain and unknown values do not, preserve never blocks,
        /// and unlisted treatments block.
        /// </summary>
        public override bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block, InlineLevelNode word)
        {
            switch (block.getWhitespaceTreatment())
            {
                case constants.eWhitespaceTreatment.ignore_if_after_linefeed:
                case constants.eWhitespaceTreatment.ignore_if_surrounding_linefeed:
                    string space = word.get(PROPERTY_WHITE_SPACE_TREATMENT).getSpecifiedWithUnits();
                    if ("auto".Equals(space))
                    {
                        return true;
                    }
                    else if ("suppress".Equals(space))
                    {
                        return true;
                    }
                    else if ("retain".Equals(space))
                    {
                        return false;
                    }
                    return false;
                case constants.eWhitespaceTreatment.preserve:
                    return false;
            }
            return true;
        }

    }
}
