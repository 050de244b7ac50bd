/*
 * Places runs of character data on a line and splits a word that does not fit. splitWord picks a
 * split strategy: soft hyphens first, then ASCII or Unicode hyphens, then a split with no hyphens.
 * It gives the part returned by the shrink call fresh inline start and end markers, pushes the
 * word itself onto the current line, and lays the line out again so the block's cumulative height
 * stays in step. The file also holds the fo:character placer and its behaviour, which decides
 * whether a character blocks creation of a new line, plus word-break and bidi placers that only
 * bind a shared behaviour.
 */
using System;
using ibex4.constants;
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.utils;
using ibex4.logging;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
    class PCDATAPlacer : TextTransformElementPlacer
    {
        /// <summary>
        /// Property index used to read the word's hyphenate setting.
        /// </summary>
        private const short PROPERTY_HYPHENATE = 75;

        public PCDATAPlacer() : base(Behaviours.pcdata)
        {
        }

        public override bool getWordCanBeSplit()
        {
            return true;
        }

        /// <summary>
        /// Subdivide the pcdata passing back the left part
        /// </summary>
        protected override InlineLevelNode splitWord(RenderingContext rc, AreaStack stack, FOLine currentLine, InlineLevelNode abs, int room)
        {
            PCDATA word = (PCDATA)abs;
            // Only the exact specified string "true" turns on hyphen-based splitting. Any other
            // value leaves counts at ZERO, so the no-hyphen branch runs.
            string hyphenation = word.get(PROPERTY_HYPHENATE).getSpecifiedWithUnits();
            HyphenCounts counts = HyphenCounts.ZERO;

            if ("true".Equals(hyphenation))
            {
                counts = word.getHyphenCounts();
            }
            // Room is reduced by the sum of the trailing edges. For example, room 5000 with edges
            // summing to 600 leaves 4400. If room ends at zero or below, no split is tried and
            // result stays null.
            room -= word.getSumOfTrailingEdges();
            PCDATA result = null;
            if (room > 0)
            {
                // Soft hyphens take precedence. A word with 1 soft and 2 ASCII hyphens goes down
                // the soft path.
                if (counts.soft > 0)
                {
                    result = word.shrinkAndReturnOverflow_SoftHyphenate(rc, room, true, counts);
                }
                else if (counts.ascii > 0 || counts.unicode > 0)
                {
                    result = word.shrinkAndReturnOverflow_HardHyphenate(rc, room, true, counts);
                }
                else
                {
                    // With hyphenation off or no hyphens counted, the word is split with the
                    // no-hyphen variant.
                    result = word.shrinkAndReturnOverflow_NoHyphens(rc, room, true);
                }

                if (result != null)
                {
                    if (word != null)
                    {
                        // The returned part's edges are cleared and rebuilt from the original
                        // word's edges, so every edge in it gets a newly created marker.
                        result.leading_edges.clear();
                        result.trailing_edges.clear();

                        // Create the new markers with the existing markers
                        foreach (Edge edge in word.leading_edges)
                        {
                            // Each leading edge gets a new start marker carrying the inline's
                            // properties and computed background traits, so the split-off part
                            // still opens the same inlines.
                            InlineStartMarker marker = new InlineStartMarker(rc, edge.inline);
                            marker.setProperties(edge.inline.getProperties());
                            marker.calcBackgroundTraits();
                            result.addLeadingEdge(edge.inline, marker);
                        }

                        foreach (Edge edge in word.trailing_edges)
                        {
                            // End markers take the inline's properties and copy the original
                            // edge's activated flag. No background traits are computed for them.
                            InlineEndMarker marker = new InlineEndMarker(rc, edge.inline);
                            marker.setProperties(edge.inline.getProperties());
                            Edge new_edge = result.addTrailingEdge(edge.inline, marker);
                            new_edge.activated = edge.activated;
                        }
                    }
                }
            }

            // The leftovers are placed in the line
            currentLine.push_back(word);
            FOBlock block = stack.getBlockNotWrapper();

            // place the line & check for overflow:
            int old_line_height = currentLine.allocation_block_progression_dimension;
            // The line's old height is taken out before spaceoutAndCheckOverflow and the new
            // height added after, so the block total changes only by the difference. For example,
            // a total of 30000 with a 12000 line that becomes 14000 ends at 32000.
            block.cumulative_block_progression_dimension -= old_line_height;
            currentLine.spaceoutAndCheckOverflow(rc, false);
            block.cumulative_block_progression_dimension += currentLine.allocation_block_progression_dimension;
            block.setActiveLine(null);

            // Null when room was not positive or the shrink call returned nothing. In that case
            // the caller gets no split-off part.
            return result;
        }
    }

    /// <summary>
    /// Reuses the PCDATA splitting logic. It replaces the behaviour field with
    /// Behaviours.focharacter after PCDATAPlacer's constructor has run with Behaviours.pcdata.
    /// </summary>
    class FOCharacterPlacer : PCDATAPlacer
    {
        public FOCharacterPlacer()
        {
            behaviour = Behaviours.focharacter;
        }
    }

    class FOCharacterPlacerBehaviour : PlacerBehaviour
    {
        /// <summary>
        /// Property index used to read the character's white-space-treatment setting.
        /// </summary>
        private const short PROPERTY_WHITE_SPACE_TREATMENT = 117;

        /// <summary>
        /// Nodes that are not FOCharacter never block. For a character, the block's treatment
        /// decides. Under the two ignore modes, the character's own setting is read: auto blocks
        /// only a lone space, suppress always blocks, and retain or any other value does not.
        /// Preserve never blocks.
        /// </summary>
        public override bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block, InlineLevelNode word)
        {
            if (!(word is FOCharacter))
            {
                return false;
            }
            FOCharacter ch = (FOCharacter)word;
            switch (block.getWhitespaceTreatment())
            {
                case eWhitespaceTreatment.ignore_if_after_linefeed:
                case eWhitespaceTreatment.ignore_if_surrounding_linefeed:
                    string space = word.get(PROPERTY_WHITE_SPACE_TREATMENT).getSpecifiedWithUnits();
                    if ("auto".Equals(space))
                    {
                        // A character made of several letters, or of a single letter other than
                        // code point 32, does not block under auto.
                        if (ch.getLetterCount() == 1)
                        {
                            Letter letter = ch.getLetters().first();
                            if (32 == letter.code_point)
                            {
                                return true;
                            }
                        }

                        return false;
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


                case eWhitespaceTreatment.preserve:
                    return false;
            }
            // Treatments not listed in the switch fall through here and block the creation of a
            // new line.
            return true;
        }
    }

    /// <summary>
    /// Placer for word breaks that only passes the shared Behaviours.wordbreak to its base.
    /// </summary>
    class PCDATAWordBreakPlacer : AbstractInlinePlacer
    {
        public PCDATAWordBreakPlacer() : base(Behaviours.wordbreak)
        {
        }
    }

    /// <summary>
    /// Placer for bidi control codes that only passes the shared Behaviours.bidi_control_code to
    /// its base.
    /// </summary>
    class BidiControlCodePlacer : AbstractInlinePlacer
    {
        public BidiControlCodePlacer() : base(Behaviours.bidi_control_code)
        {
        }
    }
}
