/*
 * Aligns a finished line of inline nodes within a given width, by trimming spaces and then either
 * setting the line's alignment offset or widening its content. The free space on a line is the
 * width minus the summed widths of its words and intrusions. Justification first lets leaders
 * absorb that space in proportion to how far each can still grow, then spreads what is left over
 * word-break nodes, or if there are none over the gaps between inlines. The trimBasedOnAlignment
 * methods only remove spaces, and they skip lines whose inline start and end markers do not
 * balance.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.layout;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.utils
{
    internal class Justifier
    {
        /// <summary>
        /// Returns space minus what the leaders took. Leaders share min(space, total growth) in
        /// proportion to their own growth; for example growths of 30 and 10 with 20 units of space
        /// give 15 and 5, and the method returns 0.
        /// </summary>
        private int expandAnyLeaders(FOLine line, int width_to_align_in, int space)
        {
            GenericList leaders = line.getLeaders();
            int total_max_width = 0;
            if (GenericList.empty(leaders))
            {
                return space;
            }
            foreach (FOLeader leader in leaders)
            {
                // if leader-length not yet evaluated, evaluate it now
                if (leader.allocation_inline_progression_dimension == 0)
                {
                    leader.recalculateWidth();
                    if (leader.getHasProperty(Ids.LEADER_LENGTH))
                    {
                        int maxwidth = leader.@get(Ids.LEADER_LENGTH).@get(Ids.MAXIMUM).getMps(leader);
                        if (maxwidth <= 0)
                        {
                            continue;
                        }
                    }
                }
                // get leader properties
                LeaderLengthProperty leaderLength = (LeaderLengthProperty)leader.@get(Ids.LEADER_LENGTH);

                // temporarily set the width of the enclosing line to consider all the space in this line
                ValueCache2 cache1 = new ValueCache2(line);
                cache1.store("content_inline_progression_dimension");
                // temporarily set the parent of the leader to be the line
                // without this the maximum is taken from the area and this can include the line-height factor
                // which is unwanted and means the justification algorithm doesn't justify based on the leader length
                ValueCache2 cache2 = new ValueCache2(leader);
                cache2.store("permit_invalid_hierarchy").store("parent");
                line.content_inline_progression_dimension = width_to_align_in;
                leader.setPermitInvalidHierarchy(true).setParent(line);
                int max_width = leaderLength.@get(Ids.MAXIMUM).getMps(leader);
                leader.setCalculatedMaxWidth(max_width);
                // Rollback restores the saved line width, parent and hierarchy flag, so the line
                // and leader keep their temporary values only while the maximum is evaluated.
                cache1.rollback();
                cache2.rollback();

                if (max_width > leader.allocation_inline_progression_dimension)
                {
                    total_max_width += (max_width - leader.allocation_inline_progression_dimension);
                }
            }
            if (total_max_width > 0)
            {
                int total_used = 0;
                foreach (FOLeader leader in leaders)
                {
                    int max_width = leader.getCalculatedMaxWidth();
                    int difference = max_width - leader.allocation_inline_progression_dimension;
                    double percentage = (double)difference / (double)(total_max_width);
                    // Truncating to int can leave a few units unassigned, and those stay in the
                    // returned space.
                    int extra = (int)(percentage * System.Math.Min(space, total_max_width));
                    leader.allocation_inline_progression_dimension += extra;
                    total_used += extra;
                }
                space -= total_used;
            }
            return space;
        }

        /// <summary>
        /// Negative when the content is wider than width_to_align_in.
        /// </summary>
        private int getSpaceOnLine(int width_to_align_in, FOLine line)
        {
            return width_to_align_in - line.getSumOfWordsAndIntrusion();
        }

        /// <summary>
        /// Trims spaces, sets the offset to the text indent, then widens the content to fill the
        /// line. It returns without expanding when the line is full or overflowing, when the
        /// leaders used all the space, or when only one child counts.
        /// </summary>
        public void expandLeaderAndSetAlignmentOffset_Justify(RenderingContext rc, int width_to_align_in, FOLine line)
        {
            line.deleteTrailingSpaces().deleteTrailingSpacesInsideLastEndOfInlineMarker().deleteLeadingSpace();
            line.setAlignmentOffset(line.getTextIndent());
            int space = getSpaceOnLine(width_to_align_in, line);
            if (space <= 0)
            {
                return;
            }
            space = expandAnyLeaders(line, width_to_align_in, space);
            if (space < 1)
            {
                return;
            }
            // Only the leading run of inline start and end markers is discounted; for example
            // [start, word, end] gives 2, so that line is still expanded.
            int children_to_expand = line.size();
            int all_children = line.size();
            if (children_to_expand > 1)
            {
                foreach (InlineLevelNode child in line)
                {
                    if ((child is InlineStartMarker) || (child is InlineEndMarker))
                    {
                        children_to_expand--;
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            if (children_to_expand <= 1)
            {
                return;
            }
            InlineLevelNode[] pcdata_expandable = new InlineLevelNode[all_children];
            InlineLevelNode[] pcdata_has_letters = new InlineLevelNode[all_children];
            int x = 0;
            int y = 0;
            int extra_letters = 0;
            foreach (InlineLevelNode child in line)
            {
                // Zero-width elements take no share of the space.
                if (child is PCDATA_ZeroWidthElement)
                {
                    continue;
                }
                // Word-break nodes such as spaces, tabs and newlines receive the extra width
                // below.
                if (child is PCDATA_WordBreakBase)
                {
                    pcdata_expandable[x++] = child;
                }
                else if (child.getHasAnyLetters())
                {
                    pcdata_has_letters[y++] = child;
                    extra_letters += child.getLetterCount() - 1;
                }
                // ignore PCDATA_NonWordBreakBase
            }
            int remaining_space = space;
            if (x > 0)
            {
                // we have spaces (e.g. ordinary space, tab or newline)
                int each = space / x;
                for (int z = 0; z < x; z++)
                {
                    remaining_space -= pcdata_expandable[z].expandFirstCharBy(each);
                }
                return;
            }
            // no spaces w/in this line, justify the spaces between the inlines
            GenericList inter_inline_spaces = new GenericList();
            bool first = true;
            foreach (InlineLevelNode child in line)
            {
                if (child is InlineMarker)
                {
                    continue;
                }
                if (first)
                {
                    first = false;
                    continue;
                }
                inter_inline_spaces.push_back(child);
            }
            if (inter_inline_spaces.size() > 0)
            {
                int each = remaining_space / inter_inline_spaces.size();
                foreach (InlineLevelNode child in inter_inline_spaces)
                {
                    child.space_before += each;
                }
                return;
            }
        }

        /// <summary>
        /// Pushes the line to the right edge by setting the offset to the free space, plus the text
        /// indent in left-to-right lines. A first child with no usable font size or handle has its
        /// font size updated first.
        /// </summary>
        public void expandLeaderAndSetAlignmentOffset_Right(RenderingContext rc, int width_to_align_in, FOLine line)
        {
            if (line == null)
            {
                return;
            }
            line.deleteTrailingSpaces().deleteTrailingSpacesInsideLastEndOfInlineMarker();
            int space = getSpaceOnLine(width_to_align_in, line);
            if (space <= 0)
            {
                return;
            }
            if (line.empty())
            {
                return;
            }
            InlineLevelNode child = (InlineLevelNode)line.getAt(0);
            if ((child.getFontSize() < 0.00001f) || child.getFontHandle() == 0)
            {
                AbstractInlinePlacer.updateFontSize(rc, child);
            }
            bool leftToRight = line.getLeftToRight();
            if (leftToRight)
            {
                line.setAlignmentOffset(space + line.getTextIndent());
            }
            else
            {
                line.setAlignmentOffset(space);
            }
        }

        /// <summary>
        /// Returns true when start and continuation markers outnumber end markers, meaning the line
        /// ends inside an open inline; for example [start, word, space] counts 1.
        /// </summary>
        private bool getTrailingSpacesAreInsideAnInline(FOLine line)
        {
            // ensure the last inline complete inside the line
            // doesn't have any trailing spaces, we can only trim
            // whitespace characters that are actually inside the
            // enclosing line.
            // a counter called inline_nesting_level
            // is increased each time an inline start marker is entered and decreased at each end marker
            if ((line == null) || (line.empty()))
            {
                return false;
            }
            int inline_nesting_level = 0;
            foreach (InlineLevelNode child in line)
            {
                if (child is InlineStartMarker || child is InlineContinuationMarker)
                {
                    inline_nesting_level++;
                }
                else if (child is InlineEndMarker)
                {
                    inline_nesting_level--;
                }
            }
            return inline_nesting_level != 0;
        }

        /// <summary>
        /// Like the left trim, removes only trailing spaces, including any inside the last
        /// end-of-inline marker.
        /// </summary>
        public void trimBasedOnAlignment_Right(RenderingContext rc, FOLine line)
        {
            if ((line == null) || line.empty())
            {
                return;
            }
            if (getTrailingSpacesAreInsideAnInline(line))
            {
                return;
            }
            line.deleteTrailingSpaces().deleteTrailingSpacesInsideLastEndOfInlineMarker();
        }

        public void trimBasedOnAlignment_Left(RenderingContext rc, FOLine line)
        {
            if ((line == null) || line.empty())
            {
                return;
            }
            if (getTrailingSpacesAreInsideAnInline(line))
            {
                return;
            }
            line.deleteTrailingSpaces().deleteTrailingSpacesInsideLastEndOfInlineMarker();
        }

        public void trimBasedOnAlignment_Center(RenderingContext rc, FOLine line)
        {
            if ((line == null) || line.empty())
            {
                return;
            }
            // As we need to center the characters need to be in the line
            // and not an enclosing inline
            if (getTrailingSpacesAreInsideAnInline(line))
            {
                return;
            }
            line.deleteLeadingSpace().deleteTrailingSpaces().deleteTrailingSpacesInsideLastEndOfInlineMarker();
        }

        /// <summary>
        /// Performs the same trimming that expandLeaderAndSetAlignmentOffset_Justify does, but
        /// leaves the offset unchanged.
        /// </summary>
        public void trimBasedOnAlignment_Justify(RenderingContext rc, FOLine line)
        {
            if ((line == null) || line.empty())
            {
                return;
            }
            if (getTrailingSpacesAreInsideAnInline(line))
            {
                return;
            }
            line.deleteTrailingSpaces().deleteTrailingSpacesInsideLastEndOfInlineMarker().deleteLeadingSpace();
        }

        /// <summary>
        /// The offset is half the free space plus the text indent; for example a width of 100 with
        /// 60 used and an indent of 5 gives 25.
        /// </summary>
        public void expandLeaderAndSetAlignmentOffset_Center(RenderingContext rc, int width_to_align_in, FOLine line)
        {
            if (line.empty())
            {
                return;
            }
            line.deleteLeadingSpace().deleteTrailingSpaces().deleteTrailingSpacesInsideLastEndOfInlineMarker();
            // Checked again because a line holding only spaces becomes empty after trimming.
            if (line.empty())
            {
                return;
            }
            int space = getSpaceOnLine(width_to_align_in, line);
            line.setAlignmentOffset(space / 2 + line.getTextIndent());
        }
    }
}
