using System;
using ibex4.renderer;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.properties;
using ibex4.visitors;
using ibex4.constants;
using ibex4.properties.generated;

namespace ibex4.layout
{
	/// <summary>
	/// On float placement of a span of anchors, there are three dimensions of control: where
	/// the anchors are in the area, and where floats are in the area, and where the area is. The
	/// area might need its iPD extending, or the float might not fit in at a given point.
	/// 
	/// If the area needs its iPD extending, the anchor has to be set to a new position on the line,
	/// so it can keep track of its float.
	/// </summary>
	internal class InlineFloatAnchorPlacer : AbstractInlinePlacer
		{

            public InlineFloatAnchorPlacer() : base(Behaviours.floatanchor)
            {
            }

			/// <summary>
			/// Place floating formatting objects referenced in the text in their own float areas.
			/// Note that we don't necessarily have sufficient information to position
			/// the float flow areas, which is in-line areas with a block parent. An in-line area with
			/// an appropriate width assigned <em>after layout</em> has taken place is used. The layout
			/// engine reports any width at the time of placement.
			///
			/// A specified float indent doesn't actually alter this double-nested-structure (does it?), as we need
			/// this width to calculate the indent-width --we can only auto or specify float treatment, so this lookup
			/// is fine. The flow itself though is encroached upon, not shifted.
			///
			/// The flow can be fixed, relative or absolutized (set to a specific absolute position). This set of
			/// requirements means that I have created magic structure less field oriented and more containment
			/// oriented. Seems to work okay.
			/// </summary>
			/// <param name="rc">the current rendering context</param>
			/// <param name="stack">area stack</param>
			/// <param name="block">block to place</param>
			/// <param name="flot">the float to be placed</param>
            private void placeFloat(RenderingContext rc, AreaStack stack, ObjectWithAttributes ref_area, FOBlock block, FOFloatBase flot, int inferred_float_width, int current_column_number_zerobased)
            {
				FloatHelper fh = rc.getFloatHelper();
                fh.placeFloat(rc, stack, ref_area, block, flot, inferred_float_width, current_column_number_zerobased);
			}

            /// <summary>
            /// Every path places the anchor exactly once, so it always ends marked as placed; the
            /// paths differ in whether the float or the anchor goes first.
            /// </summary>
            public override InlineLevelNode placeNormally(RenderingContext rc, AreaStack stack, Spacing spacing, 
                BlockOrInlineLevelNode prevAreaForSpacing, BlockOrInlineLevelNode node, int current_column_number_zerobased)
            {
                InlineLevelNode ret = null;

                FOFloatAnchor_InlineLevel fiof = (FOFloatAnchor_InlineLevel)node;
                FOBlock block = stack.getBlockNotWrapper();
                // the reference area is the parent ref area, it's just that the flow is affected by floats.
                ObjectWithAttributes ref_area = stack.getReferenceArea();
                FOFloatBase flot = null;

                FOLine line = block.getActiveLine();
                flot = fiof.getFloat();
				Boolean is_right = flot.getIsEffectivelyRight(rc);
				Boolean is_left = flot.getIsEffectivelyLeft(rc);
                // Computed before any placement, so every branch reserves the same width.
                int inferred_float_width = WidthHelper.inferFloatWidth(rc, ref_area, flot);

                // This value can be explicitly reset by the enclosing Area via placementControlledMarker
                fiof.setIsPlaced(false);
                
                if (line == null)
                {
                    // With no active line yet, a side float is placed first and the anchor then
                    // starts the line.
                    if (is_left || is_right) {
                        placeFloat(rc, stack, ref_area, block, flot, inferred_float_width, current_column_number_zerobased);
                    }
                    ret = placeAnchor(rc, stack, spacing, block, fiof, current_column_number_zerobased);
                }
                else
                {
                    int current_line_length = line.getSumOfWords();
                    int avail = base.getLineWidthAvailable(line);
                    // Fits when words plus float stay within the line; e.g. available 100000,
                    // words 60000 and float 30000 leave 10000.
                    if (avail - current_line_length - inferred_float_width >= 0)
                    {
                        // line is shorter than available space in region, so the float may encroach on us
                        if (is_left && line.start_encroachment > 0)
                        {
                            // we've already encroached on the start of this line
                            ret = placeAnchor(rc, stack, spacing, block, fiof, current_column_number_zerobased);
                            placeFloat(rc, stack, ref_area, block, flot, inferred_float_width, current_column_number_zerobased);
                            // A further left float widens the start encroachment by its actual
                            // allocation width, not the inferred one.
                            line.start_encroachment += flot.allocation_inline_progression_dimension;
                        }
                        else if (is_right && line.end_encroachment > 0)
                        {
                            // we've already encroached on the end of this line
                            ret = placeAnchor(rc, stack, spacing, block, fiof, current_column_number_zerobased);
                            // A further right float widens the end encroachment by its actual
                            // allocation width, not the inferred one.
                            placeFloat(rc, stack, ref_area, block, flot, inferred_float_width, current_column_number_zerobased);
                            line.end_encroachment += flot.allocation_inline_progression_dimension;
                        }
                        else
                        {
                            // we've not yet encroached on the start of this line so the line should
                            // start after the float. ie.
                            // |----------------------------------|
                            // | FlOAT |
                            // | text text text text text text text text text..|
                            placeFloat(rc, stack, ref_area, block, flot, inferred_float_width, current_column_number_zerobased);
                            // The float is placed before the anchor so the line starts past it; a
                            // float that is neither left nor right sets no encroachment.
                            if (is_left)
                            {
                                line.start_encroachment = inferred_float_width;
                            }
                            else if (is_right)
                            {
                                line.end_encroachment = inferred_float_width;
                            }
                            ret = placeAnchor(rc, stack, spacing, block, fiof, current_column_number_zerobased);
                        }
                    }
                    else
                    {
                        // text is longer than the available space --place it first, asking the area to extend itself.
                        // Note that inline containers etc. depend upon this height, so they will have to be very widely laid out.
                        ret = placeAnchor(rc, stack, spacing, block, fiof, current_column_number_zerobased);

                        // The float is pushed down to at least the line position plus an offset
                        // taken from line-height; e.g. line at 10000 with offset 12000 and float
                        // at 15000 moves the float down 7000 to 22000.
                        placeFloat(rc, stack, ref_area, block, flot, inferred_float_width, current_column_number_zerobased);
                        LineHeightProperty line_height = (LineHeightProperty) line.get((short)105);
                        int flot_offset = line_height.get(285).getMps(line);
                        int line_position = line.getCumulativeOffsetFromReferenceAreaV(null) + flot_offset;
                        int tmp = flot.getCumulativeOffsetFromReferenceAreaV(null);
                        if (tmp < line_position)
                        {
                            flot.offsetObject(0, line_position - tmp);
                        }
                    }
                }

                return ret;
            }

            /// <summary>
            /// Places the anchor as a word on the current line and marks it as placed.
            /// </summary>
            /// <param name="stack"><see cref="ibex4.collections.AreaStack">AreaStack</see> where anchor is placed</param>
            /// <param name="block"><see cref="ibex4.formattingobjects.FOBlock">FOBlock</see> where anchor is being placed</param>
            /// <param name="anchor">the anchor defining origin of float flow</param>
            /// <returns>the placed word</returns>
            private InlineLevelNode placeAnchor(RenderingContext rc, AreaStack stack, Spacing spacing, FOBlock block,
                                                FOFloatAnchor_InlineLevel anchor, int current_column_number_zerobased)
            {
                // The anchor is marked placed only after placeOneWord returns.
                InlineLevelNode ret = base.placeOneWord(rc, stack, block, anchor, current_column_number_zerobased);
                anchor.setIsPlaced(true);
                return ret;
            }
	}
}
