/*
 * Lays out a leader as an inline word on a line. It reads its pattern and rule-style properties to
 * pick a cached drawing style, and sizes its width from a leader-length property. A PDF leader
 * writer draws it. Callers may cap the width through reduceWidthTo or setCalculatedMaxWidth, after
 * which calculateWidth only replaces the width when the leader length is smaller than that cap.
 * expandFirstCharBy swaps one alignment offset for another, so repeated calls never stack.
 */
using System;
using ibex4.constants;
using ibex4.logical;
using ibex4.destinations.pdf.writers;

namespace ibex4.formattingobjects.inline
{
    internal class FOLeader:PCDATA, ibex4.interfaces.AnObjectWhichShouldBeEmpty,ibex4.interfaces.IPDFWritable
    {
        public int index;

        public int _amountOfDeferrementAdjustmentX = 0;

        public bool _containingReferenceAreaStartEdgeIsSet = false;

        /// <summary>
        /// Zero means no cap is recorded, and calculateWidth then takes the leader length as is.
        /// </summary>
        int _calculatedMaxWidth=0;

        /// <summary>
        /// Holds the amount most recently added to the allocation width by expandFirstCharBy, so
        /// the next call can take it back out first.
        /// </summary>
        public int leading_alignment_offset=0;

        eLeaderStyle _style=eLeaderStyle.unknown;

        public FOLeader(ibex4.renderer.RenderingContext rc):base(rc)
        {
        }

        /// <summary>
        /// Only the flag is recorded; the edge argument is not stored.
        /// </summary>
        public void setContainingRefAreaStartEdge(int edge)
        {
            _containingReferenceAreaStartEdgeIsSet=true;
        }

        public void setDeferrmentAdjustment(int adjustment)
        {
            _amountOfDeferrementAdjustmentX = adjustment;
        }

        public eLeaderStyle getStyle()
        {
            // The style is resolved once and cached; unknown marks it as not yet computed.
            if (_style == eLeaderStyle.unknown)
            {
                string leader_pattern = @get((short)143).getString(this);
                string rule_style = @get((short)146).getString(this);

                // Solid is the fallback for any pattern other than rule, dots or space, for
                // example use-content.
                _style = eLeaderStyle.solid;

                if ("rule".Equals(leader_pattern))
                {
                    if ("dotted".Equals(rule_style))
                    {
                        _style = eLeaderStyle.dots;
                    }
                    else if ("dashed".Equals(rule_style))
                    {
                        _style = eLeaderStyle.dashes;
                    }
                    else if ("double".Equals(rule_style))
                    {
                        _style = eLeaderStyle.double_line;
                    }
                    else
                    {
                        _style = eLeaderStyle.solid;
                    }
                }
                else if ("dots".Equals(leader_pattern))
                {
                    _style = eLeaderStyle.dots;
                }
                else if ("space".Equals(leader_pattern))
                {
                    _style = eLeaderStyle.space;
                }
            }
            return _style;
        }

        public override height_source getHeightSource()
        {
            string leader_pattern = @get((short)143).getString(this);

            if ("use-content".Equals(leader_pattern))
            {
                return height_source.font_size;
            }
            return height_source.font_size;
        }

        public override bool getIsWhitespace()
        {
            return false;
        }

        public override void calculateWidth(ibex4.renderer.RenderingContext rc,InlineLevelNode previousOnLine)
        {
            ibex4.properties.generated.LeaderLengthProperty prop_leader_length = (ibex4.properties.generated.LeaderLengthProperty)
                (object)@get((short)145);
            int iMps = prop_leader_length.@get(285).getMps(this);

            // With no cap (0) the width becomes iMps. With a cap of 5000 and iMps 8000 the width
            // is left unchanged. With a cap of 5000 and iMps 3000 it becomes 3000.
            if (_calculatedMaxWidth == 0 || _calculatedMaxWidth > iMps)
            {
                allocation_inline_progression_dimension = iMps;
            }
        }

        public override int recalculateWidth()
        {
            return allocation_inline_progression_dimension;
        }

        public override int expandFirstCharBy(int increase)
        {
            // Undoing the previous offset first keeps calls idempotent. Width 1000 with increase
            // 200 gives 1200, then increase 300 gives 1200-200+300=1300 rather than 1500.
            allocation_inline_progression_dimension -= leading_alignment_offset;

            leading_alignment_offset = increase;

            allocation_inline_progression_dimension += increase;
            return increase;
        }

        public XY getStart()
        {
            XY x = new XY();
            // The start point is the allocation's left edge, with y set to the negated
            // offset_to_bottom_of_text.
            x.ay = -offset_to_bottom_of_text;

            x.ax = allocation_offset_left_edge;
            return x;
        }

        public override int recalculateBlockProgressionDimension()
        {
            // The block-progression size comes from a property lookup, not from any content.
            allocation_block_progression_dimension = @get((short)105).@get(285).getMps(this);
            return allocation_block_progression_dimension;
        }

        public void reduceWidthTo(int mps, bool force)
        {
            // Setting both widths and recording the value as the cap means a later calculateWidth
            // cannot widen the leader past it.
            content_inline_progression_dimension = allocation_inline_progression_dimension = mps;
            _calculatedMaxWidth = mps;
        }

        public void setCalculatedMaxWidth(int mps)
        {
            _calculatedMaxWidth = mps;
        }

        public int getCalculatedMaxWidth()
        {
            return _calculatedMaxWidth;
        }

        public override ibex4.interfaces.IPDFWriter getWriter()
        {
            // Each call returns a new writer instance.
            return new PDFFOLeaderWordWriter();
        }

        public override bool getNaturalLanguageBreaksKeepWithNext()
        {
            return false;
        }
        
        public override bool getNaturalLanguageBreaksKeepWithPrev()
        {
            return false;
        }
    }
}
